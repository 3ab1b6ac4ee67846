using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WorldName : MonoBehaviour
{
    Text t;
    // Start is called before the first frame update
    void Awake()
    {
        t = gameObject.GetComponent<Text>();
        t.text = Dictionary.get["level"] + " " + SceneManager.GetActiveScene().buildIndex;
    }
}
