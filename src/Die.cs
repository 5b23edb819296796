/*
 * Tracks whether the single-player character is alive. Going above y 35 or below -25, or hitting a
 * Pipe or Trap tagged object, flips the sprite, shows game over and clears isAlive. Controller and
 * Movement check isAlive before taking input.
 */
using UnityEngine;

public class Die : MonoBehaviour
{
    private Transform character;
    RestartLevel restartLevel;
    public bool isAlive = true;

    void Start()
    {
        character = GameObject.FindGameObjectWithTag("Character").transform;
        restartLevel = GameObject.FindGameObjectWithTag("Logic").GetComponent<RestartLevel>();
    }

    private void Update()
    {
        if (character.transform.position.y > 35f || character.transform.position.y < -25)
        {
            Dead();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Pipe"))
        {
            Dead();
        }
        if (collision.gameObject.CompareTag("Trap"))
        {
            Dead();
        }
    }

    void Dead()
    {
        Flip();
        restartLevel.ShowGameOver();
        isAlive = false;
    }

    private void Flip()
    {
        Vector3 currentScale = gameObject.transform.localScale;
        // Sets y scale to -1 outright instead of negating it, so repeated calls leave it flipped.
        currentScale.y = -1;
        gameObject.transform.localScale = currentScale;
    }
}
