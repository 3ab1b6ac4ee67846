/*
 * Puts the player into wall mode while inside this trigger. Entering lowers gravity to 0.5, sets
 * PlayerMovement's axis flag, turns off torque, and stands the player upright with rotation
 * frozen. Exiting restores the gravity read in Start and those settings.
 */
using UnityEngine;

public class VerticalPlattform : MonoBehaviour
{
    GameObject player;
    float gravity;
    Rigidbody2D rb;
    PlayerMovement pm;
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
        rb = player.GetComponent<Rigidbody2D>();
        pm = player.GetComponent<PlayerMovement>();
        gravity = player.GetComponent<Rigidbody2D>().gravityScale;
    }

    void OnTriggerEnter2D(Collider2D collision) {
        
        
       
        rb.gravityScale = 0.5f;
        pm.changeAxis(true);
        pm.torqueEnabled = false;
        player.transform.eulerAngles = Vector3.zero;
        rb.freezeRotation = true;
    }

    void OnCollisionEnter2D(Collision2D collision) {
        // A first contact point left of the platform's x gives false, and one equal to it or to
        // the right gives true.
        if(collision.contacts[0].point.x < gameObject.transform.position.x)
            pm.vertRight(false);
        else
            pm.vertRight(true);
    }

    void OnTriggerExit2D(Collider2D collision) {
        rb.gravityScale = gravity;
        pm.changeAxis(false);
        pm.torqueEnabled = true;
        rb.freezeRotation = false;
    }
}
