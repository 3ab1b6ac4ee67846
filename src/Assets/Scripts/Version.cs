using UnityEngine;
using UnityEngine.UI;

public class Version : MonoBehaviour
{
    public Text t;
    // Start is called before the first frame update
    void Start()
    {
        t.text = "ver. " + Application.version;
    }
}
