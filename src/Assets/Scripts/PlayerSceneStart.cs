/*
 * Holds the player still at scene start. Start makes the body kinematic and, unless
 * dontDisablePlayerMovement is set, disables PlayerMovement. After 1.5 seconds a coroutine calls
 * DeadHandler.resetScene if it has listeners, restores physics, adds the player as a camera rails
 * target and re-enables movement.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class PlayerSceneStart : MonoBehaviour
{

    Rigidbody2D rb;
    float mass;
    PlayerMovement pm;
    ProCamera2DRails rails;
    public bool dontDisablePlayerMovement;

    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        pm = gameObject.GetComponent<PlayerMovement>();
        rails = GameObject.Find("rail").GetComponent<ProCamera2DRails>();
        rb.isKinematic = true;
       
        if(!dontDisablePlayerMovement)
            pm.enabled = false;

        StartCoroutine(startGame());
    }

    

    IEnumerator startGame () {
        yield return new WaitForSeconds(1.5f);
        if(DeadHandler.resetScene != null)
            DeadHandler.resetScene();

        rb.isKinematic = false;
        rails.AddRailsTarget(transform, 1, 1);
        if(!dontDisablePlayerMovement)
            pm.enabled = true;
    }

    

   
}
