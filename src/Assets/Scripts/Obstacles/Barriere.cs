using UnityEngine;

public class Barriere : MonoBehaviour
{
    //max force to stop and break
    public float barriereForce;
    //sprite and colliding
    private SpriteRenderer render;
    private BoxCollider2D colli;
   //registers reset to make renderer visible and colli active again
    private void Awake()
    {
        DeadHandler.resetScene += reset;
    }

    private void OnDestroy()
    {
        DeadHandler.resetScene -= reset;
    }
    //on start referencec are renderer and collider are made
    void Start()
    {
        colli = GetComponent<BoxCollider2D>();
        render = GetComponent<SpriteRenderer>();
    }
    //resets for new try
    private void reset()
    {
        render.enabled = true;
        colli. enabled = true;
    }
    //physical collisions
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //if player hits it with enough force
        if (collision.gameObject.name == "player")
        {
            //converts to velocityvector
            if(collision.relativeVelocity.magnitude > barriereForce)
            {
                //disables and will continue where it is without collison
                render.enabled = false;
                colli.enabled = false;
                Debug.Log("break");
            }
        }
    }
}
