using UnityEngine;

//opens link with URL
public class Link : MonoBehaviour
{
    //URL string to open in browser
    public string url;

    public void OpenUrl(){
     //opens url
     Application.OpenURL(url);
   }
}
