using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//swing script
public class JointPoint : MonoBehaviour
{
    //reference to distance joint to set swing specific things
    private DistanceJoint2D joint;
    //connection between two joints to visualize that player cant fall beyound one point
    private GameObject lineRenderer;
    //connected to joint, set to false
    private bool connected;
    //player refefence geteam by object name 
    private GameObject player;
    //player RB
    private Rigidbody2D rb;
    //movement handler
    private PlayerMovement pm;
    //startVarbiables for reset
    private float mass;
    /// <summary>
    /// Saved before any swing changes them, so disableRopeSwing can restore the player's own
    /// values.
    /// </summary>
    private float drag;
    private float playerSpeed;
    //tell player is currenty attachet to joint
    private bool triggered;
    //tells wheter input is processed or not
    private bool active = true;
    //mass,player speed and drag are adjested to fix a free falling idea
    private void Start()
    {
        //get Linerenderer from children of object
        lineRenderer = gameObject.GetComponentInChildren<LineRenderer>().gameObject;
        joint = gameObject.GetComponentInChildren<DistanceJoint2D>();
        //get references
        player = GameObject.Find("player");
        rb = player.GetComponent<Rigidbody2D>();
        //store varibles for defautl states to reset it
        pm = player.GetComponent<PlayerMovement>();
        playerSpeed = pm.speed;
        mass = rb.mass;
        drag = rb.drag;
        //connects and disables joint and rope at start
        joint.connectedBody = rb;
        // The body is linked only once here; swinging after that only toggles enabled.
        joint.enabled = false;
        // Each subscription is paired with a removal in OnDestroy, so the static events never
        // reach a destroyed point.
        PlayerMovement.multi += multiTouchChecker;
        PlayerMovement.colDel += collissionHandler;
        DeadHandler.playerDied += disableRopeSwing;
        lineRenderer.SetActive(false);

    }

    private void OnDestroy() {
        PlayerMovement.multi -= multiTouchChecker;
        PlayerMovement.colDel -= collissionHandler;
        DeadHandler.playerDied -= disableRopeSwing;
    }

    //resets joint to connect and disbales swing
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any collider leaving the trigger detaches the player, even in the middle of a swing.
        triggered = false;
        disableRopeSwing();
    }


    //invoked by update when triggered
    private void OnTriggerStay2D(Collider2D collision)
    {
        //multi toougg call is only executed in this scenarios (less performance cost)
        triggered = true;

    }
    
        //handles Different force application depending on collision direction
    public void collissionHandler()
    {   
        //only resets (unjoints) the joint when the player has slowed down from swinging faster then, she would maintain all speed of the swing.
        if(connected)
            disableRopeSwing();   
    }

    //multi input get processed here
    private void multiTouchChecker()
    {

        
        // Input counts only while the player is inside this point's trigger and not within the 0.3
        // s lockout from disableInput.
        if(triggered && active)
        {
            
        
        //one point can attach a player to multiple swings
        //checks if player is already attach to a point
        if (!connected)
        {
            //enables distance joint for swing
            joint.enabled = true;
            //sets active to false to give as one bool when input is getting processed to prevent multi input bugs
            StartCoroutine(disableInput(0.3f));
            // This flag picks the branch for the next input: the first press attaches and the
            // second releases with a boost.
            connected = true;
            //disables torque
            pm.torqueEnabled = false;
            //adjusts rb values to give footing
            rb.drag = 0.5f;
            // These swing values are undone with the saved mass, drag and speed in
            // disableRopeSwing.
            rb.mass = 15;
            pm.speed = 300;
            //activates view of swing
            lineRenderer.SetActive(true);
        }
        else
        {
            //if player is connected it will disconect them
            disableRopeSwing();
            //it does a jump
            rb.AddForce(rb.velocity * 70);
            //does the same as above
                StartCoroutine(disableInput(0.3f));


        }
        }
    }
    //resets distance joint and sets default values
    private void disableRopeSwing()
    {
        //set triggered to false to prevent re swing
        triggered = false;
        //disbales distancejoint
        joint.enabled = false;
        //sets connection to false
        connected = false;
        //enables torque so player can rotate in fligth
        pm.torqueEnabled = true;
        //resets default values 
        rb.drag = drag;
        rb.mass = mass;
        pm.speed = playerSpeed;
        //only shrinks line when line renderer is active otherwise it just disables
        if (lineRenderer.activeInHierarchy)
        {
            // The handler retracts the rope and turns itself off when it is done; a coroutine
            // can't start on an inactive object, so a rope that is already off just stays off.
            lineRenderer.GetComponent<LineRendererHandler>().disableRope();
        }
        else
        {
            lineRenderer.SetActive(false);
        }  
    }

    /// <summary>
    /// While active is false, multiTouchChecker ignores input; f is the lockout in seconds, 0.3 at
    /// every call here.
    /// </summary>
    private IEnumerator disableInput(float f)
    {
        active = false;
        yield return new WaitForSeconds(f);    
        active = true; 
    }
}
