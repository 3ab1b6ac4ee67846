using UnityEngine;
using UnityEngine.SceneManagement;

public class GetLevelInfos : MonoBehaviour
{
    //Id for Scene to get Build Id in Inspector
    public int levelId;
    //name for Scene to get Scene name in Inspector
    public string levelName;

    // Start is called before the first frame update
    void Start()
    {
        levelId = SceneManager.GetActiveScene().buildIndex;
        levelName = SceneManager.GetActiveScene().name;
    }

   
   
}
