/*
 * Turns the player's gravity to -2.2 while a collider is inside this trigger and restores the
 * scale read in Start on exit, making no change while PlayerMovement is in wall mode.
 */
using UnityEngine;

public class ReverseGravity : MonoBehaviour
{
    float gravity;
    GameObject player;
    Rigidbody2D rb;
    PlayerMovement pm;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
        gravity = player.GetComponent<Rigidbody2D>().gravityScale;
        rb = player.GetComponent<Rigidbody2D>();
        pm = player.GetComponent<PlayerMovement>();
    }
    void OnTriggerEnter2D(Collider2D collision) {
        if(!pm.axisChanged)
            rb.gravityScale = -2.2f;
    }

    /// <summary>
    /// Stay sets the value again on each physics step, so the gravity flips back if wall mode ends
    /// while the player is still inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision) {
        if(!pm.axisChanged)
            rb.gravityScale = -2.2f;
    }

    void OnTriggerExit2D(Collider2D collision) {
        if(!pm.axisChanged)
            rb.gravityScale = gravity;
    }
}
