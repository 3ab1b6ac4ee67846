using UnityEngine;


//sizing for devicewidth for social media, title to match device with and makes sure element can always be seen
public class LRsizing : MonoBehaviour
{
    //width of device-->sufficient on phones with large width
    float devWidth;
    //find reference to parents with Canvas component
    //finds sizeDelta of canvas to resize innboc
    //divides width by 2 for half width inn text
    //applyes width to rectangel
    void Start()
    {
        devWidth = GetComponentInParent<Canvas>().GetComponent<RectTransform>().sizeDelta.x/2;
        GetComponent<RectTransform>().sizeDelta = new Vector2(devWidth, 0);
    }
}
