/*
 * Flies the bullet along its facing at a set speed; a trigger hit on Spring opens the parent pipe,
 * and any hit other than Middle destroys the bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private float speed = 20f;
    [SerializeField] private Rigidbody2D rb;

    void Start()
    {
        rb.velocity = transform.right * speed;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.name == "Spring")
        {
            var pipe = collision.gameObject.transform.parent;
            pipe.GetComponent<Animator>().SetTrigger("OpenPipe");
        }
        if (collision.name != "Middle")
            Destroy(gameObject);
    }
}
