using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
//Menue script handles events by buttons in menue
public class MenueScript : MonoBehaviour
{
    //manager script
    private Manager gm;
    //visial fade
    private SceneFade[] fade;
    //vibration
    private VibrationManager vibrations;
    // Start is called before the first frame update
    void Start()
    {
        //finds objects
        gm = GameObject.Find("GameManager").GetComponent<Manager>();
        fade = FindObjectsOfType<SceneFade>();
        vibrations = GameObject.Find("GameManager").GetComponent<VibrationManager>();


    }
    //starts vibration on pess
    public void select()
    {
        vibrations.Selection();
    }
    //pause method get invoked by button
    public void pause()
    {
        gm.pause();
    }
    //load start begins coroutine
    public void loadStart()
    {
        StartCoroutine(LoadStart());
        //make sure Time is normal again after pausing/unpausing
        Time.timeScale = 1f;
        
    }
    //loads nexr level
    public void nextLevel()
    {
        StartCoroutine(LoadNext());
        Time.timeScale = 1f;
    }
    //start Game at the end of tutorial
    public void startGame()
    {
        StartCoroutine(StartGame());
        Time.timeScale = 1f;
    }
    //reload current level when player pressed button
    public void reload()
    { 
        gm.startGame();
        Time.timeScale = 1f;
    }
    //resets savegame if player presses resert button in menue
    public void resetSaveGame()
    {
        gm.resetSaveGame();

    }
    //starts corotutine to load info
    public void loadInfo()
    {
        StartCoroutine(loadInfos());
    }

    //loads next level with timing
    IEnumerator LoadNext()
    {
        fadeOut();
        yield return new WaitForSeconds(1.1f);
        //GMsript
        gm.nextLevel();
        }
    IEnumerator LoadStart()
    {
        vibrations.Selection();
        yield return new WaitForSeconds(0.2f);
        fadeOut();
        yield return new WaitForSeconds(1.1f);
        gm.loadStart();
    }

    IEnumerator loadInfos()
    {
        vibrations.Selection();
        yield return new WaitForSeconds(0.2f);
        fadeOut();
        yield return new WaitForSeconds(1.1f);
        gm.loadInfos();
    }

    //starts Game
    IEnumerator StartGame()
    {
        vibrations.Selection();
        yield return new WaitForSeconds(0.2f);
        fadeOut();
        yield return new WaitForSeconds(1.1f);
        gm.startGame();
    }

    //fades out by traversing array and starting each corotuine invokation for each part (anayway only one fade)
    private void fadeOut()
    {
        for (int i = 0; i < fade.Length; i++)
        {
            fade[i].fadeOut();
        }
    }
}
