/*
 * Moves a 2D character with horizontal input, a jump and one extra air jump, and times how long it
 * survives. Touching an object tagged Deadly calls Dead, which keeps the best time, puts the
 * player back at its start and resets both clocks. Pressing E gives a timed shield that blocks
 * those deaths and speeds up the clock hand. This works until the clock reports that its speed has
 * reached the cap.
 */
using UnityEngine;
using TMPro;

public class Player : MonoBehaviour
{
    Rigidbody2D rigi;
    public float speed;
    public float jumpVelo;
    public float horiInput;
    public float verInput;
    public bool canJump;
    public bool canDoubleJump;
    /// <summary>
    /// Cleared once the clock's speed can no longer rise; Dead turns it back on.
    /// </summary>
    public bool canUnbeatble;

    float timer;
    float bestTime;

    Vector3 startPosi;
    TextMeshProUGUI tmpTime;
    TextMeshProUGUI tmpBest;

    ClockSecond clockSecond;
    DigitalClock digitalClock;
    SpriteRenderer spriteRenderer;

    public float unbeatbleTime;
    public float unbeTimer;

    void Awake()
    {
        rigi = GetComponent<Rigidbody2D>();
        startPosi = transform.position;
        canUnbeatble = true;
        tmpTime = GameObject.Find("SurviveTime").GetComponent<TextMeshProUGUI>();
        tmpBest = GameObject.Find("BestTimeNum").GetComponent<TextMeshProUGUI>();
        clockSecond = GameObject.Find("ClockSecond").GetComponent<ClockSecond>();
        digitalClock = GameObject.Find("DigitalClock").GetComponent<DigitalClock>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //Horizontal input
        horiInput = Input.GetAxis("Horizontal");

        //Jump Input
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (canJump)
            {
                // Keeps the horizontal velocity and replaces the vertical one, so the jump height
                // does not depend on how fast the player was falling.
                rigi.velocity = new Vector2(rigi.velocity.x, jumpVelo);
                canJump = false;
            }
            else if(canDoubleJump)
            {
                rigi.velocity = new Vector2(rigi.velocity.x, jumpVelo);
                canDoubleJump = false;
            }
        }

        timer += Time.deltaTime;
        // Counts down with no floor; any value at or below zero means the shield is off.
        unbeTimer -= Time.deltaTime;
        tmpTime.text = timer.ToString("f2");

        if(unbeTimer <= 0)
        {
            spriteRenderer.color = new Color(0,1,0);
        }

        //Esc exit game
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        //Press E to become unbeatble
        if(canUnbeatble && Input.GetKeyDown(KeyCode.E))
        {
            unbeTimer = unbeatbleTime;
            spriteRenderer.color = new Color(1, 1, 0);
            // Starting from speed 1, the first 14 presses return true. The 15th finds the speed at
            // 15 and disables E until Dead.
            canUnbeatble = clockSecond.IncreaseSecondSpeed();
        }

    }

    private void FixedUpdate()
    {
        // Because speed is multiplied by fixedDeltaTime, it must be large. With the default 0.02
        // step, a speed of 500 gives 10 units per second.
        rigi.velocity = new Vector2(horiInput * speed * Time.fixedDeltaTime, rigi.velocity.y);
    }

    void Dead()
    {
        if (bestTime < timer)
        {
            bestTime = timer;
            tmpBest.text = bestTime.ToString("f2");
        }
        timer = 0;
        tmpTime.text = timer.ToString("f2");
        rigi.velocity = Vector2.zero;
        transform.position = startPosi;
        // Rotation and speed are reset together, so after a death the hand restarts from identity
        // rotation at multiplier 1.
        clockSecond.ResetClock();
        digitalClock.ResetDigitalClock();
        clockSecond.ResetSecondSpeed();
        canUnbeatble = true;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any contact, including walls and hazards, restores both jumps.
        canJump = true;
        canDoubleJump = true;
        if (unbeTimer <= 0 && collision.gameObject.tag == "Deadly")
        {
            Dead();
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Only canJump is cleared, so after walking off a ledge the air jump is still available.
        canJump = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (unbeTimer <= 0 && collision.gameObject.tag == "Deadly")
        {
            Dead();
        }
    }
}
