using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
    //Singleton 
    public static Manager instance;
    //initialise app
    private void Awake()
    {   //if its first load game sets settigns to become active in next scene, loads following data with PlayerPrefs
        if (instance == null)
        {
            //wanted framerate is 60
            Application.targetFrameRate = 60;
            //sets to vibrate on default
            if (!PlayerPrefs.HasKey("vibration"))
            {
                PlayerPrefs.SetInt("vibration", 1);
            }
            instance = this;
            //position is always 0
            instance.transform.position = Vector3.zero;
            //launches creation of gameManger and continues instsance for futher sets
            DontDestroyOnLoad(gameObject);
        }
        //if gamemanger already exists it gets disabled
        else
            Destroy(gameObject);
    }
    //pauses or resumes
    public void pause()
    {
        //if pause scene isnt loaded its gets loaded, otherwise the pause scene will get unloaded
        if (isActive("Pause") == false)
        {
            Time.timeScale = 0;
            //Load Additive= pausescene is loaded on top of current scene
            SceneManager.LoadScene("Pause", LoadSceneMode.Additive);
        }
        else
        {
            SceneManager.UnloadSceneAsync("Pause");
            
            Time.timeScale = 1f;
            
        }
            

       
    }
    //checks if given scene is acitvated
    private bool isActive(string s)
    {
        //loops through all active scenes
        //if Name of scene is equal to work it returns true
        bool b = false;
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == s)
            {
                b = true;
            }
        }
        return b;

    }
    //loads next levle with buildindex, even if its not in right order it will always load correct lvl
    public void nextLevel()
    {
        PlayerPrefs.SetInt("lastLevel", SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadScene( PlayerPrefs.GetInt("lastLevel")+ 1);
    }
    //loads game where player left off, if its first time it will load first lvl
    public void startGame()
    {
        
        SceneManager.LoadScene(PlayerPrefs.GetInt("lastLevel")+ 1);
    }
    //scene where player first can choose Start
    public void loadStart()
    {
        SceneManager.LoadScene("StartScene");
    }
    //Loads scene with Game Explanation/ Story
    public void loadInfos()
    {
        SceneManager.LoadScene("Infos");
    }
    //Resets last lvl from player pref to first level
    public void resetSaveGame()
    {
        PlayerPrefs.SetInt("lastLevel", 0);
    }

}
