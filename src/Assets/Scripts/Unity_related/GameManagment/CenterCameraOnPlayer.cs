using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

//centers camera over player to scroll slow
public class CenterCameraOnPlayer : MonoBehaviour
{
    //player transform to get player postion
    private Transform player;
    //camera reference
    private ProCamera2D cam;
    //Values which follow speed is at begin
    private float vert;
    /// <summary>
    /// Holds the smoothness set on the camera, which the coroutines ease back toward.
    /// </summary>
    private float hor;
    //finds components and sets position
    private void Awake()
    {
        //if scene is MenueStart there is no player game object
        if (GameObject.Find("player"))
        {
            //gets reference to player object
            player = GameObject.Find("player").transform;
            //camera follows player
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
        }
        
    }
    //begins coroutines to smoothly approche player
    void Start()
    {
        //gets component
        cam = GetComponent<ProCamera2D>();
        //sets values for following
        hor = cam.HorizontalFollowSmoothness;
        vert = cam.VerticalFollowSmoothness;
        // Starts at 0.5 so the camera settles slowly, then drops 0.01 every 0.1 s. From 0.5 to a
        // stored 0.2 takes about 31 steps, roughly 3 s. If the stored value is above 0.5, it stays
        // at 0.5.
        cam.HorizontalFollowSmoothness = 0.5f;
        cam.VerticalFollowSmoothness = 0.5f;
        //coroutines for vert and horizontal movement
        //if only one movement only that one will get used
        StartCoroutine(smoothStartHor());
        StartCoroutine(smoothStartVert());
    }

    private IEnumerator smoothStartHor()
    {
        //lowers smoothness to regular value 
        while (cam.HorizontalFollowSmoothness >= hor)
        {
            
            yield return new WaitForSeconds(0.1f);
            // Steps once more after reaching the stored value, so it ends about 0.01 below it.
            cam.HorizontalFollowSmoothness -= 0.01f;
        }
    }

    private IEnumerator smoothStartVert()
    {
        //lowers smoothness to regular value 
        while (cam.VerticalFollowSmoothness >= vert)
        {
            
            yield return new WaitForSeconds(0.1f);
            // Same easing as the horizontal axis, run on its own so each axis stops at its own
            // value.
            cam.VerticalFollowSmoothness -= 0.01f;
        }
        
    }
}
