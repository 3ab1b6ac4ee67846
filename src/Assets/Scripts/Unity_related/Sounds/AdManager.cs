using UnityEngine;
using UnityEngine.Advertisements;


// manages in game ads
public class AdManager : MonoBehaviour
{
    //ad ids for ios and android, this project cant use ads on Ios
    public string androidId;
    public string IosId;
    
    //initialises rewarded video ad
    public void init()
    {
        Advertisement.Initialize(androidId);
            
    }
    //shows up an add if it is ready
    public void show()
    {
        if(Advertisement.IsReady())
        Advertisement.Show();
    }
}
