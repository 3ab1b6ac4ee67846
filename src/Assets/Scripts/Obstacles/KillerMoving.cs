using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//objects which kills player in moving lvl top down
public class KillerMoving : MonoBehaviour
{
    //vector for moving
    public Vector3 force;
   //coroutine for move
    private Coroutine move;
    //start position to reset after
    private Vector3 startPos;
    //reference to dead handler
    private DeadHandler dh;
    //start pos is set to transform at beginning
    void Start()
    {
        startPos = transform.position;
        // Subscribed in Start and removed in OnDestroy, so the static events never call into a
        // destroyed obstacle.
        DeadHandler.playerDied += reset;
        DeadHandler.resetScene += restart;

        dh = GameObject.Find("player").GetComponent<DeadHandler>();
    }

    private void OnDestroy()
    {
        DeadHandler.playerDied -= reset;
        DeadHandler.resetScene -= restart;
    }

    //tells dead handler player died
    private void OnTriggerEnter2D()
    {
        dh.playerDead();
    }

    //moves object based on enter force
    private IEnumerator addForce()
    {
        while (true)
        {
            //adds force
            transform.position += force;
            //wait special time to have a continiously moving
            yield return new WaitForSeconds(Time.deltaTime / 1.5f);
        }
    }
    //handles resseting postion to start position if player died
    private IEnumerator resetPostition()
    {
        
        // Compares only x and y because the Vector2 MoveTowards below sets z to 0, so a full
        // Vector3 compare would never match a start position whose z is not 0.
        while ((Vector2)transform.position != (Vector2)startPos)
        {
            //moves object towards start position
            transform.position = Vector2.MoveTowards(transform.position, startPos, 15 * Time.deltaTime) ;
            //wait special time to have a continiously moving
            yield return new WaitForSeconds(Time.deltaTime / 1.5f);
        }
    }
    //methode to tell scrpit to reseet postion
    private void reset()
    {
        StartCoroutine(resetPostition());
        //stops move to not fight over object postion
        StopCoroutine(move);
    }
    //tells script to start moving
    private void restart()
    {
        // Movement starts only on resetScene, not in Start; the handle is kept so reset can stop
        // this exact coroutine.
        move = StartCoroutine(addForce());
    }


}
