using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Point 0 is the rope tip and point 1 follows the player. The tip flies out to this object's
/// position on enable and back to the player on retract.
/// </summary>
public class LineRendererHandler : MonoBehaviour
{
    //refence to line renderer
    private LineRenderer lr;
    //reference to player object
    private GameObject player;
    //refvence toVibrationManger
    private VibrationManager vibrations;
    //running throw, stopped when the rope is retracted
    private Coroutine throwing;

    /*feature: its getting thrown towards the collision postion with a speed -->static thrown object*/
    //find references
    private void Awake()
    {
        player = GameObject.Find("player");
        vibrations = GameObject.Find("GameManager").GetComponent<VibrationManager>();

        lr = GetComponent<LineRenderer>();
        lr.SetPosition(0,transform.position);
        //deactivates itselfe when player died
        DeadHandler.playerDied += deActivate;
    }

    /// <summary>
    /// Turning the object off also stops its running throw or retract coroutines.
    /// </summary>
    private void deActivate()
    {   
        //deactives when player dpeas
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        DeadHandler.playerDied -= deActivate;
    }

    private void Update()
    {
        //sets second endpoint to player postion
        lr.SetPosition(1, player.transform.position);
    }

    private void  OnEnable()        

    {
        //when rope is thrown the finalpostion, start pos and current position is same
        lr.SetPosition(1, player.transform.position);
        // Both ends start on the player, so the throw grows outward from the player.
        lr.SetPosition(0, player.transform.position);
        //throws rope out
        throwing = StartCoroutine(throwRope());
    }

    //coroutine to throw rope into wanted direction
    private IEnumerator throwRope()
    {
        //computes distance between start and end postion and waits till full size is reached
        while (lr.GetPosition(0) != transform.position)
        {
            //moves start vector until destionation is reached with 50 speed
            lr.SetPosition(0, Vector2.MoveTowards(lr.GetPosition(0), transform.position, 50 * Time.deltaTime));
            // The loop ends only when the tip lands exactly on the target, which MoveTowards does
            // once it is within one step. At a deltaTime of 0.02 each step is 50 * 0.02 = 1 unit.
            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }
        //if wanted vector is reached small vibration implies something happend
        vibrations.MediumImpact();
    }

    //retracts rope towards player
    private IEnumerator resetRope()
    {
        // Retracting stops within 1 unit of the player, not on it, because Update keeps moving
        // point 1 with the player.
        vibrations.MediumImpact();
        //computes distance between start and end postion and waits till start is close to end then disables rope
        while (Vector3.Distance(lr.GetPosition(0),lr.GetPosition(1)) > 1)
        {
            //moves rope towards player
            lr.SetPosition(0, Vector2.MoveTowards(lr.GetPosition(0), lr.GetPosition(1), 50 * Time.deltaTime));
            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }
        //disables rope when retracted
        gameObject.SetActive(false);
    }

    //gets invoked by swing
    public void disableRope()
    {
        // The throw is stopped first so the two coroutines never move point 0 at the same time.
        StopCoroutine(throwing);
        StartCoroutine(resetRope());
    }

}
