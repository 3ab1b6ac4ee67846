using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//toggles ads off or on when the player holds four fingers on the screen
public class DisableAds : MonoBehaviour
{
    private int counter;
    private IEnumerator disable;
    private VibrationManager vibration;
    private bool courutineStopped = false;
    // Start is called before the first frame update
    void Start()
    {
        //counter will be counting as long a the player is touching
        disable = disableCounter();
        vibration = GameObject.Find("GameManager").GetComponent<VibrationManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount >= 4)
        {
            if (Input.GetTouch(3).phase == TouchPhase.Began)
            {
                //if player touches screen start counter
                StartCoroutine(disable);
                courutineStopped = false;
            }
        }
        else
        {
            //if player releases counter resets
            counter = 0;
           
            if (!courutineStopped)
            {
                StopCoroutine(disable);
                disable = disableCounter();
                courutineStopped = true;
            }
        }
        
    }

    IEnumerator disableCounter()
    {
        while (counter < 4)
        {
            //counting how long player is touching before toggling ads
            yield return new WaitForSeconds(1);
            counter++;
        }
        if(PlayerPrefs.GetInt("disableAds") == 0)
        {
            PlayerPrefs.SetInt("disableAds", 1);
            vibration.Success();
            Debug.Log(1);
        }
        else
        {
            PlayerPrefs.SetInt("disableAds", 0);
            vibration.Failure();
            Debug.Log(0);
        }
    }
}
