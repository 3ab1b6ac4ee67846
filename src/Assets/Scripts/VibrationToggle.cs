/*
 * Links a UI Toggle to the "vibration" PlayerPrefs key. Start shows it on only for a stored 1, and
 * toggleVibrations writes 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrationToggle : MonoBehaviour
{
    Toggle t;
    // Start is called before the first frame update
    void Start()
    {
        t = GetComponent<Toggle>();
        if(PlayerPrefs.GetInt("vibration")==1)
            t.isOn = true;
        else
            t.isOn = false;
    }

    public void toggleVibrations()
    {
        if(t.isOn == true)
            PlayerPrefs.SetInt("vibration", 1);
        else
            PlayerPrefs.SetInt("vibration", 0);

        // The manager is looked up by name on every call, after the new value has been stored.
        GameObject.Find("GameManager").GetComponent<VibrationManager>().toggleVibration();       
    }

}
