using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//GoalTrigger
public class GoalTrigger : MonoBehaviour
{
    //fading visual effect 
    private SceneFade fade;
    //Manager script
    private Manager m;
    //time variable to go back to fixed update
    private float time;
    //SuccessText
    private GameObject text;
    //bool to prevent multitrigger
    [HideInInspector]
    public bool succes;
    //add manager
    private AdManager ad;
    //after this ids in gmae ad should pop up
    int[] adList = new int[]{10,17,22,26,30,34,38,42,46,50};
    //getting references for variables
    private void Start()
    {
        text = GameObject.Find("SuccessText");
        text.SetActive(false);
        time = Time.fixedDeltaTime;
        fade = FindObjectOfType<SceneFade>();
        m = GameObject.Find("GameManager").GetComponent<Manager>();
        ad = GetComponent<AdManager>();
        //initiates rewarded video ad
        if(existsInAdArray())
        ad.init();
    }
    //to check if scene should have a ad
    private bool existsInAdArray(){
        bool s = false;
        foreach(int i in adList){
             if(SceneManager.GetActiveScene().buildIndex == i){
                 s = true;
             }
        }
        return s;
    }
   //if its still active and collider with colider2d then it should disables all other functionalitys and load next lvl
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (succes == false)
        {
            //sets boool so it cant get executed more than once
            succes = true;
            //shows ad at this lvls
            if(existsInAdArray())
            {
                //if has purchased "disable ad" then it doesnt get invoked
                if(PlayerPrefs.GetInt("disableAds") == 0)
                    ad.show();
                StartCoroutine(LoadNext());
            }
            else
                StartCoroutine(LoadNext());
            
           
        }
    }
    //prevents that player collides again when already destroyed
    private void OnDestroy()
    {
        StopCoroutine(LoadNext());
    }
    //waits 0.2 seconds to fade out effects
    IEnumerator LoadNext()
    {
       
        text.SetActive(true);
        Time.timeScale = 0.05f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        yield return new WaitForSeconds(0.03f);
        text.SetActive(false);
        Time.timeScale = 1f;
        Time.fixedDeltaTime = time;
        //lets scene fade out
        fade.fadeOut();
        yield return new WaitForSeconds(1.1f);
        //new lvl
        m.nextLevel();
    }
    
}
