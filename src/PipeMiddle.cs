/*
 * Scores a point when an object on layer 8 enters the pipe gap trigger, using Score if the Logic
 * object has one and SimpleScore otherwise.
 */
using UnityEngine;

public class PipeMiddle : MonoBehaviour
{
    Score score;
    SimpleScore simpleScore;

    void Start()
    {
        score = GameObject.FindGameObjectWithTag("Logic").GetComponent<Score>();
        simpleScore = GameObject.FindGameObjectWithTag("Logic").GetComponent<SimpleScore>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (score != null)
        {
            if (collision.gameObject.layer == 8)
            {
                score.AddScore(1);
            }
        }
        else if (simpleScore != null)
            if (collision.gameObject.layer == 8)
                simpleScore.AddScore(1);
    }
}
