using UnityEngine;

//kills player when hit by something
public class Killer : MonoBehaviour
{
    private DeadHandler dh;

    private void Start()
    {
        dh = GameObject.Find("player").GetComponent<DeadHandler>();
    }
    private void OnTriggerEnter2D()
    {
        //executes dead handler playerdead to reset player
        dh.playerDead();
    }
}
