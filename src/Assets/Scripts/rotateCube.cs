/*
 * Spins the object by a small fixed rotation every physics step. A single-finger swipe longer than
 * 7% of the screen height adds torque to its Rigidbody.
 */
using UnityEngine;

public class rotateCube : MonoBehaviour
{
    private Vector3 fp;
    private Vector3 lp;
    private Vector3 rot = new Vector3();
    private float dragDistance;
    private Rigidbody rig;

    Vector3 standardRotation;

    // Start is called before the first frame update
    void Start()
    {
        standardRotation = new Vector3 (0.04f,0.04f,0.04f);
        rig = gameObject.GetComponent<Rigidbody>();
        // Integer arithmetic: a 1920-pixel-high screen gives 134 pixels.
        dragDistance = Screen.height * 7 / 100; //dragDistance is 7% height of the screen
    }

    void FixedUpdate() {
       transform.Rotate(standardRotation);


    }

    // Update is called once per frame
    void Update()
    {
        // Only one-finger input counts; two or more touches are ignored.
        if(Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Began)
            {
                fp = touch.position;
                lp = touch.position;
            }

            // fp stays at the touch-down point, so each Moved frame adds torque from the whole
            // displacement so far.
            if(touch.phase == TouchPhase.Moved)
            {
                lp = touch.position;
                touchRotation();
            }

            if(touch.phase == TouchPhase.Ended)
            {
                lp = touch.position;
                touchRotation();
            }
        }



    }

    void touchRotation(){
        // Either axis beyond the threshold counts as a drag.
        if(Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance) {
            //It's a drag
            rot = lp - fp;
            // A vertical swipe turns the object about x; a horizontal one turns it about y,
            // negated.
            rig.AddTorque(rot.y,rot.x*-1,0);
        }
    }
}
