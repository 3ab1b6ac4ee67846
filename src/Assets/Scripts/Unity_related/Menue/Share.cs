using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


//share funvtion when ingame
public class Share : MonoBehaviour
{
    //active when share button is pressed to give an image 
    public GameObject hideOnPhoto;
    //active when share button is pressed to load an image
    public GameObject showOnlyOnPicture;
    //refence to Gameobeject with tag HideOnPhoto
    private GameObject c;
    //reference to object which shows image in unity
    public Image bild;
    // Start is called before the first frame update
    void Start()
    {
        //disables giving an img
        showOnlyOnPicture.SetActive(false);
        //tries finding object
        if(GameObject.Find("HideOnPhoto"))
            //if exists it assigns
            c = GameObject.Find("HideOnPhoto");
    }
    //shows up when share button is pressed
    public void share()
    {
        StartCoroutine(TakeSSAndShare());
    }
    //coroutine for giving back an image
    private IEnumerator TakeSSAndShare()
    {
        //disbales hide elements
        showElements(false);
        //makes sure elements are disbaled before continuing    
        yield return new WaitForEndOfFrame();
        //reads the current screen into a texture
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();
        //save png image
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        //destroys texture
        Destroy(ss);
        
        //opens other apps to share the image
        //text that is sent with the imgae and with the store link
        new NativeShare().AddFile(filePath).SetSubject(Dictionary.get["subject"]).SetText(Dictionary.get["description"] + " https://play.google.com/store/apps/details?id=com.example.platformer").Share();
        //enables hide elements aggain
        showElements(true);
    } 
    //shows and hides elements based on inmput
    private void showElements(bool b)
    {   
        //when img true only files which are hidden in scene are deactivated
        hideOnPhoto.SetActive(b);
        //files which are used to transport content are enabled when img = false
        showOnlyOnPicture.SetActive(!b);
        //makes sure nothing is over the screen when activating img
        bild.enabled = b;
        //extra for special things which should be hidden but cant have hide on photo tag
        if(c)
        c.SetActive(b);
    }
}
