/*
 * Counts down whole seconds on a Text while PlayerMovement is enabled and reports a death to
 * DeadHandler at zero. Update starts the countdown coroutine once for each enabled period. While
 * movement is disabled it stops the coroutine, prepares a fresh enumerator and resets the time if
 * the player is dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    Text text;
    public float time;
    float timeLeft;
    DeadHandler dh;
    PlayerMovement pmovement;
    /// <summary>
    /// True means the coroutine must be started on the next frame in which movement is enabled.
    /// </summary>
    bool started = true;
    IEnumerator countdown;
    // Start is called before the first frame update
    void Start()
    {
        pmovement = FindObjectOfType<PlayerMovement>();
        dh = FindObjectOfType<DeadHandler>();
        timeLeft = time;
        text = gameObject.GetComponent<Text>();
        text.text = timeLeft + "s";
        countdown = countDown();
    }

    // Update is called once per frame
    void Update()
    {
        if(pmovement.isActiveAndEnabled == true) {
            text.text = timeLeft + "s";
            if(started == true) {
                StartCoroutine(countdown);
                started = false;
            }

            if(timeLeft <= 0) {
                dh.playerDead();
                // With time 30, thirty ticks bring timeLeft to 0, then playerDead runs and it
                // refills to 30 while the coroutine keeps ticking.
                timeLeft = time;
                started = false;
            }
        } else {
            started = true;
            StopCoroutine(countdown);
            // A fresh enumerator makes the next start wait a full second before its first tick.
            countdown = countDown();
            
            if(dh.dead == true)
                timeLeft = time;

        }
    }

    void OnDestroy () {
        StopCoroutine(countdown);
    }

    IEnumerator countDown () {
        while(true) {
            yield return new WaitForSeconds(1);
            timeLeft -=1;
        }
    }
}
