/*
 * Shows a tip through the Animator's "show" bool and hides it again after 15 seconds with a
 * coroutine created in Start. Calling hide first clears the bool and stops that same coroutine
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowAndHideTipps : MonoBehaviour
{
    Animator anim;
    /// <summary>
    /// Shared by show and hide, so StopCoroutine targets the running auto-hide.
    /// </summary>
    IEnumerator autoHide;
    public bool hideOnStart;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        autoHide = hideTipp();
        if(hideOnStart == false)
            show();
    }


    public void show () {
        anim.SetBool("show", true);
        StartCoroutine(autoHide);
    }

    public void hide () {
        anim.SetBool("show", false);
        StopCoroutine(autoHide);
    }

    IEnumerator hideTipp () {
        yield return new WaitForSeconds(15f);
        anim.SetBool("show", false);
    }
}
