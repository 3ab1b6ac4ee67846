/*
 * Makes this UI element a square whose side equals the parent canvas width, and plays a fade
 * through the Animator's "fadeOut" trigger.
 */
using UnityEngine;

public class SceneFade : MonoBehaviour
{
    Animator anim;
    Vector2 canvasWidth;
    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        canvasWidth = GetComponentInParent<Canvas>().GetComponent<RectTransform>().sizeDelta;
        // A 1080 by 1920 canvas gives a 1080 by 1080 element.
        canvasWidth.y = canvasWidth.x;
        GetComponent<RectTransform>().sizeDelta = canvasWidth;
    }

    public void fadeOut() {
        anim.SetTrigger("fadeOut");
    }

    
}
