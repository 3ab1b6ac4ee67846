/*
 * Swaps between the menu and game canvases, which Start finds by name. Whichever one is shown is
 * hidden and the other is activated.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    GameObject menue;
    GameObject game;
    // Start is called before the first frame update
    void Start()
    {
       menue = GameObject.Find("MenueCanvas");
       game = GameObject.Find("GameCanvas");
    }


    public void toggleMenue () {
        // activeInHierarchy is also false when a parent is inactive, so that case opens the menu.
        if(menue.activeInHierarchy == true) {
            menue.SetActive(false);
            game.SetActive(true);
        } else {
            menue.SetActive(true);
            game.SetActive(false);
        }
    }
}
