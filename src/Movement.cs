/*
 * Ground mode for the single-player character: horizontal input moves it, Space jumps when
 * grounded, and the sprite flips to face the direction of travel. Start parents the main camera to
 * the character so the view follows it. With canFly set, S starts a three-second countdown that
 * hands control to Controller, swaps the help text and disables this component, the reverse of
 * Controller's landing.
 */
using TMPro;
using UnityEngine;

public class Movement : MonoBehaviour
{
    private Rigidbody2D rb;
    private float dirX;
    private CircleCollider2D coll;
    private SpriteRenderer spriteRenderer;
    private bool facingRight;
    [SerializeField] private LayerMask jumpableGround;
    private float strenghtJump = 25f;
    private float speed = 10f;
    private Animator anim;
    [SerializeField] private Die isDead;
    [SerializeField] private bool canFly;
    [SerializeField] private TextMeshProUGUI movementText;
    public bool isFly;
    float timer = 3;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<CircleCollider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();

        GameObject.FindGameObjectWithTag("MainCamera").transform.SetParent(gameObject.transform);
    }

    void Update()
    {
        // Read in Update but applied in FixedUpdate, so physics uses the latest frame's input.
        dirX = Input.GetAxisRaw("Horizontal");
        if (Input.GetKeyDown(KeyCode.Space) && IsGrounded() && isDead.isAlive)
        {
            rb.velocity = Vector2.up * strenghtJump;
        }

        if (Input.GetKeyDown(KeyCode.S) && isDead.isAlive && canFly)
        {
            anim.SetTrigger("HideFoots");
            isFly = true;
        }

        if (isFly)
        {
            timer -= Time.deltaTime;
        }

        if (timer < 0)
        {
            GetComponent<Controller>().enabled = true;
            movementText.text = ("Spacebar - fly \n\nW - shoot");
            GetComponent<Movement>().enabled = false;
            isFly = false;
            timer = 3;
        }
    }

    private void FixedUpdate()
    {
        if (isDead.isAlive)
        {
            if (dirX > 0f && facingRight)
            {
                Flip();
            }
            else if (dirX < 0f && !facingRight)
            {
                Flip();
            }
            // Keeps the current vertical velocity so jumps and gravity are not overwritten.
            rb.velocity = new Vector2(dirX * speed, rb.velocity.y);
        }
    }

    private bool IsGrounded()
    {
        // Casts a radius-2 circle 0.3 units down from the collider centre against jumpableGround;
        // any hit counts as grounded.
        return Physics2D.CircleCast(coll.bounds.center, 2f, Vector2.down, 0.3f, jumpableGround);
    }
    private void Flip()
    {
        facingRight = !facingRight;
        Vector3 currentScale = gameObject.transform.localScale;
        currentScale.x *= -1;
        gameObject.transform.localScale = currentScale;
    }
}
