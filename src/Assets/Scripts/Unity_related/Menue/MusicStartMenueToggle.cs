using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicStartMenueToggle : MonoBehaviour
{
    //sound Icons 
    private GameObject on;
    private GameObject off;
    // Start is called before the first frame update
    void Start()
    {
        //finds both objects with icons
        on = GameObject.Find("on");
        off = GameObject.Find("off");
        //based on wheter muist is on or off it disables on or off icon
        toggleSoundIcon();
    }

    //disbales and enables icons based on mute status
    public void toggleSoundIcon()
    {
        //if mute is on its on, if not its off
        if (PlayerPrefs.GetInt("sound") == 1)
        {

            on.SetActive(true);
            off.SetActive(false);
        }
        else
        {
            on.SetActive(false);
            off.SetActive(true);
        }
    }
    public void toggleSound()
    {
        //if audiolistener is on music is ON if not its off
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            AudioListener.pause = true;
        }
        else
        {

            PlayerPrefs.SetInt("sound", 1);
            AudioListener.pause = false;
        }
        //disable icons based on sound
        toggleSoundIcon();
    }
}
