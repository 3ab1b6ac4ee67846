using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//fades in black screen from right effect. 
public class FullScreenHelper : MonoBehaviour
{
    private GameObject player;
    private Rigidbody2D rb;
    private PlayerMovement pm;
    //save player gravity to later reset
    float  playerGravity;
    private Animator animator;
    //option to activate black screen when level startes but doesnt hides it again only by option of other objetc
    public bool fadeInatStart;
    //only when privacy page is read and start game is pressed it fades out may be called by button
    public bool privacy;
    // Start is called before the first frame update
    void Start()
    {
        //if player exixsts get reference to player and REgidbody and player movemennt and gravity
        if(player = GameObject.Find("player"))
        {
            pm = player.GetComponent<PlayerMovement>();
            StartCoroutine(stopPlayer());
        }
        
        animator = GetComponent<Animator>();
        //on start of scene fade in black screen if its regestered in inspector
        if (fadeInatStart)
        {
            StartCoroutine(fadeIn());
        }
        //starts function to hide visibaly black screen during first run
        if (privacy && PlayerPrefs.GetInt("gameStarted") == 0)
        {
            StartCoroutine(fadeIn());
            PlayerPrefs.SetInt("gameStarted", 1);
        }
        
        
    }

    //waits 2 seconds before fading back(DONT TOUCH TIMINGS!!!!)
    private IEnumerator fadeIn()
    {
        yield return new WaitForSeconds(2f);
        animator.SetBool("fadeIn", true);
        
    }
    //fading to black switches visibility of character
    private IEnumerator stopPlayer()
    {
        //disables player controlls
        pm.enabled = false;
        //waits until screen is fully black again
        yield return new WaitForSeconds(3f);
        //switches off gravity to let him pose in air
        rb = player.GetComponent<Rigidbody2D>();
        playerGravity = rb.gravityScale;
        rb.gravityScale = 0;
        rb.velocity = Vector3.zero;
    }
    //can be called by other script to begin animation
    public void show()
    {
        animator.SetBool("fadeIn", true);
        animator.SetBool("fadeOut", false);
    }
    //can be called by other script to begin animation
    public void hide()
    {
        animator.SetBool("fadeOut", true);
        animator.SetBool("fadeIn", false);
    }
    //resets and hides for <game start
    public void startGame()
    {
        
        rb.gravityScale = playerGravity;
        pm.enabled = true;
        hide();
        
    }
}
