/*
 * Flying mode for the single-player character: while alive, Space flaps upward, W spawns a bullet
 * and S shows the feet to start landing. After S, a three-second countdown runs, and once it
 * expires and landing is allowed, control passes to Movement, the help text changes and this
 * component disables itself.
 */
using UnityEngine;
using TMPro;

public class Controller : MonoBehaviour
{
    [SerializeField] private float flapStrenght = 10f;
    [SerializeField] private Transform spawnPoint;
    [SerializeField] private GameObject bullet;
    private Rigidbody2D rb;
    float timer = 3;
    bool isFly = true;
    Animator anim;
    [SerializeField] private TextMeshProUGUI movementText;
    [SerializeField] private Die isDead;
    [SerializeField] private bool canLand;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && isDead.isAlive)
        {
            rb.velocity = Vector2.up * flapStrenght;
        }

        if (Input.GetKeyDown(KeyCode.W) && isDead.isAlive)
        {
            Shoot();
        }
        if (Input.GetKeyDown(KeyCode.S) && isDead.isAlive)
        {
            anim.SetTrigger("ShowFoots");
            isFly = false;
        }

        if (!isFly)
        {
            timer -= Time.deltaTime;
        }

        // With canLand false the timer keeps falling below zero and nothing switches; it is reset
        // to 3 only on handover, so the next S starts a fresh countdown.
        if (timer < 0 && canLand)
        {
            GetComponent<Movement>().enabled = true;
            movementText.text = ("A/D - move \n\nSpacebar - jump");
            GetComponent<Controller>().enabled = false;
            isFly = true;
            timer = 3;
        }

    }

    private void Shoot()
    { 
        Instantiate(bullet, spawnPoint.position, transform.rotation);
    }
}
