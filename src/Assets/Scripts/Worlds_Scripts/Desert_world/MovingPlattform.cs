using UnityEngine;

public class MovingPlattform : MonoBehaviour
{
    //array with destinations
   public Transform[] target;
   //float how fast it should move
    public float moveSpeed = 1.7f;
   //position Vector2 
    private Vector2 pos;
    //rb
    private Rigidbody2D rb;
    private  PlayerMovement pm;
    
    //current destination
    private int current;
    //value to set rotation
    private float angl;
    private Rigidbody2D playerRB;
    // Start is called before the first frame update
    void Start()
    {
        //gets component
        rb = GetComponent<Rigidbody2D>();
        pos = transform.position;
    }

    private void FixedUpdate()
    {
        rb.MovePosition(pos);
    }
    // Update is called once per frame
    void Update()
    {
        //when platform hasnt reached destination continue moving
        if (Vector2.Distance(transform.position, target[current].position) > 1f)
        {
            pos = transform.position + (target[current].position - transform.position).normalized * moveSpeed * Time.deltaTime;
        }
        else
        {
            //if reached switches to next postion
            current = current + 1;
        }
        //when all targets were geached begin from 0 again
        if(current == target.Length)
        {
            current = 0;
        }

    }





}
