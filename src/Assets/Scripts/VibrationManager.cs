/*
 * Keeps a single VibrationManager across scenes and routes haptics through NiceVibrations. Each
 * call fires only while vibrate is true. vibrate mirrors the PlayerPrefs "vibration" key, which
 * toggleVibration rereads.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class VibrationManager : MonoBehaviour
{
    static VibrationManager instance;
    public bool vibrate = true;

    // Start is called before the first frame update
    void Start()
    {
       // The first manager to reach Start becomes the lasting instance; any later copy, for
       // example from reloading a scene, destroys itself.
       if(instance == null) {
           // First run defaults vibration to on before the flag is read.
           if(PlayerPrefs.HasKey("vibration")==false)
               PlayerPrefs.SetInt("vibration", 1);

            toggleVibration();
            instance = this;
            GameObject.DontDestroyOnLoad(gameObject);
       } else {
           Destroy(gameObject);
       }
    }

    public void Selection () {
        if(vibrate == true) {
            MMVibrationManager.Haptic(HapticTypes.Selection);
        }
    }

    public void Success () {
        if(vibrate == true) {
            MMVibrationManager.Haptic(HapticTypes.Success);
        }
    }

    public void Warning () {
        if(vibrate == true) {
            MMVibrationManager.Haptic(HapticTypes.Warning);
        }
    }

    public void Failure () {
        if(vibrate == true) {
            MMVibrationManager.Haptic(HapticTypes.Failure);
        }
    }

    public void LightImpact () {
        if(vibrate == true) {
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
        }
    }

    public void MediumImpact () {
        if(vibrate == true) {
            MMVibrationManager.Haptic(HapticTypes.MediumImpact);
        }
    }

    public void HeavyImpact () {
        if(vibrate == true)
            MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
    }

    /// <summary>
    /// Does not flip the flag; it resyncs vibrate from the stored preference, so call it after that
    /// preference changes.
    /// </summary>
    public void toggleVibration () {
        if(PlayerPrefs.GetInt("vibration") == 1)
            vibrate = true;
        else
            vibrate = false;
        
    }

}
