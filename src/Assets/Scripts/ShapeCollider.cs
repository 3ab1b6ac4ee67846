/*
 * While anything touches this object, the player's drag and gravity switch to the Inspector values
 * and its torque is disabled. Leaving the contact restores the values read at Start.
 */
using UnityEngine;

public class ShapeCollider : MonoBehaviour
{
    Rigidbody2D rb;
    float linear;
    float angular;
    PlayerMovement pm;
    float oldGravity;
    [Range(0f, 3f)]
    public float newDrag;
    [Range(2f, 10f)]
    public float newGravity;

    // Start is called before the first frame update
    void Start()
    {
        rb = GameObject.Find("player").GetComponent<Rigidbody2D>();
        pm = GameObject.Find("player").GetComponent<PlayerMovement>();
        // Read once at Start, so exit restores these values, not any changed later elsewhere.
        linear = rb.drag;
        oldGravity = rb.gravityScale;
    }

    void OnCollisionEnter2D(Collision2D collision) {
        rb.drag = newDrag;
        // With more than one contact, the first exit restores everything even while others still
        // touch.
        pm.torqueEnabled = false;
        rb.gravityScale = newGravity;
    }

    void OnCollisionExit2D(Collision2D collision) {
        rb.drag = linear;
        pm.torqueEnabled = true;
        rb.gravityScale = oldGravity;
    }
}
