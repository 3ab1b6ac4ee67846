/*
 * Links a UI Toggle to the "sound" PlayerPrefs key. toggleSounds stores 1 or 0 and resumes or
 * pauses all audio through AudioListener.pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundToggle : MonoBehaviour
{
    Toggle t;
    // Start is called before the first frame update
    void Start()
    {
        t = GetComponent<Toggle>();
        
        // GetInt returns 0 for a missing key, so sound shows as off until it is first set.
        if(PlayerPrefs.GetInt("sound") == 1)
            t.isOn = true;
        else
            t.isOn = false;
    }

    public void toggleSounds()
    {
        if(t.isOn == true) {
            PlayerPrefs.SetInt("sound", 1);
            AudioListener.pause = false;
        }
        else {
            PlayerPrefs.SetInt("sound", 0);
            AudioListener.pause = true;
            
        }        
    }

}
