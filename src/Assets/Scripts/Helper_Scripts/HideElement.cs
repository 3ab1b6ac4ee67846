using UnityEngine;
using UnityEngine.SceneManagement;

//hides Element in specific scene
public class HideElement : MonoBehaviour
{
    //id of Scene 
    public int hideSceneWithId;
    void Awake()
    {
        if(SceneManager.GetActiveScene().buildIndex == hideSceneWithId)
        {
            //hides Gameobject if Scene Id is equal hideSceneWithId
            gameObject.SetActive(false);
        }     
    }
}
