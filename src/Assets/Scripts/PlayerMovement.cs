/*
 * Drives the player body from touch input. Update turns the touch count and the side of the screen
 * touched into an axis of -1, 0 or 1 and a force vector, and FixedUpdate applies that force, plus
 * torque, on every physics step. On collision it fires the static collision delegate, then scales
 * camera shake, particle emission and a vibration level by the impact strength. Other scripts
 * switch it into wall mode through changeAxis and vertRight and turn torqueEnabled off meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class PlayerMovement : MonoBehaviour
{
    [HideInInspector]
    public float axi;
    public float speed = 3.5f;
    private ProCamera2DShake shake;
    private Rigidbody2D rb;
    private bool rightVert;
    private Vector2 pforce;
    private ParticleSystem particle;
    private float colForce;
    [HideInInspector]
    public bool torqueEnabled;
    [SerializeField]
    public bool axisChanged;
    public delegate void CollissionDelegate();
    public static CollissionDelegate colDel;
    public delegate void MultiTouch();
    public static MultiTouch multi;
    private VibrationManager vibrations;
    private float lastCollission;
    private ParticleSystem.EmissionModule emission;
    float halfScreenWidth;

    // Start is called before the first frame update
    void Start()
    {
        vibrations = GameObject.Find("GameManager").GetComponent<VibrationManager>();
        StartCoroutine(firstVibration());
        shake = GameObject.Find("GameCamera").GetComponent<ProCamera2DShake>();
        rb = GetComponent<Rigidbody2D>();
        particle = GameObject.Find("playerParticle").GetComponent<ParticleSystem>();
        emission = particle.emission;
        // Screen.width is an int, so this is integer division and odd widths round down, for
        // example 1081 gives 540.
        halfScreenWidth = Screen.width/2;
        torqueEnabled = true;

    }

    IEnumerator firstVibration () {
        yield return new WaitForSeconds(1.2f);
        vibrations.MediumImpact();
    }

    void FixedUpdate() {

        rb.AddForce(pforce);
        if(torqueEnabled == true) {
            // Torque is axi times -5, so a left-half touch (axi -1) gives +5, which turns the body
            // counter-clockwise in 2D physics.
            rb.AddTorque(axi*-5);
        }
           
    }

    void processInput (Touch touch) {
        // A touch at x 300 on a 1080-wide screen is below 540 and gives axi -1.
        if(touch.position.x < halfScreenWidth) {
           axi = -1;
        } else {
            axi = 1;
        }
    }

 


    // Update is called once per frame
    void Update()
    {
        
        int numberOfTouches = Input.touchCount;

        if(numberOfTouches == 1)
        {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Began) {
                vibrations.Selection();
                processInput (touch);
            } else if (touch.phase == TouchPhase.Moved) {
                processInput (touch);
            }
            
        }
        // Only lifting every finger clears the axis; with two or more touches axi keeps its last
        // value.
        if(numberOfTouches == 0){
           axi = 0;
        }


        if(axisChanged == true) {
            if(rightVert == true) {
                // In wall mode the axis drives vertical force, for example axi -1 gives (0, 3.5)
                // at the default speed. The side set by vertRight decides which axi value is
                // swapped for a fixed diagonal push, and that push is applied on every physics
                // step while it stays set.
                pforce = new Vector2(0f, axi*-speed);

                if(axi == 1f)
                    pforce = new Vector2(1000f, 900f);

            } else {
                    pforce = new Vector2(0f, axi*speed);

                    if(axi == -1f)
                        pforce = new Vector2(-1000f, 900f);
                }   
        } else {
            pforce = new Vector2(axi*speed, 0);
        }

        // Two or more touches override any force chosen above, giving a fixed diagonal push in
        // wall mode and no force otherwise.
        if(numberOfTouches > 1) {
            if(multi != null)
                multi();

            if(axisChanged == true) {

                if(rightVert == true) {
                    pforce = new Vector2(1000f, 900f);
                } else {
                    pforce = new Vector2(-1000, 900f);
                } 
            } else {
                pforce = Vector2.zero;
            }

        }
    }

    void OnCollisionEnter2D(Collision2D collision) {

        if(colDel != null)
            colDel();

        // A hit on the finish object only vibrates, and it does not update the 0.3 second
        // cooldown.
        if (collision.collider.name == "finishTrigger") {
            vibrations.Success();
        } 
        else if(lastCollission+0.3 < Time.time) {
                lastCollission = Time.time;
                // With a relative velocity of 10 and an own speed of 10, colForce is 2.0, so the
                // shake y is -0.1, the emission rate is 40 and the vibration is light.
                colForce = collision.relativeVelocity.magnitude * rb.velocity.magnitude*0.02f;
                shake.Shake(0.2f, new Vector2(10, -colForce/20), 1, 1f, 90);
                
                emission.rateOverTime = colForce*20;
                particle.Play();
                // The clamp comes after the shake and emission, so those use the unclamped value,
                // and it only caps the vibration tier at heavy.
                if(colForce > 5)
                    colForce = 5;
                if(colForce >= 5)
                    vibrations.HeavyImpact();
                else if(colForce > 3)
                    vibrations.MediumImpact();
                else if(colForce > 0.5)
                    vibrations.LightImpact();
            }
    }

    public void changeAxis (bool b) {
        axisChanged = b;
    }

    public void vertRight (bool b) {
        rightVert = b;
    }
}
