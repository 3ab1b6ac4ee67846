using UnityEngine;

public class PlayerAudio : MonoBehaviour
{
    public AudioSource jump;

    // Start is called before the first frame update
    void Start()
    {
        jump = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }


    void OnCollisionEnter2D(Collision2D collision) {

     
    }
}
