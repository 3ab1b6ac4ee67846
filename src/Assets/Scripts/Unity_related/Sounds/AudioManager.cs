using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
//AudioManager
public class AudioManager : MonoBehaviour
{
    //singleton
    public static AudioManager instance;
    //different Sound Effect Array
    
    [Space(10)]
    public Sound[] sounds;
    //music Array
    [Space(10)]
    public Sound[] music;
    //find isntance awake will always be called first
    void Awake()
    {
        // The first launch defaults sound to on.
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        //Audiolistener turns sound on and off based on key
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            // AudioListener.pause affects all audio in the game, so any value other than 1 mutes
            // everything.
            AudioListener.pause = false;
        }
        else
            AudioListener.pause = true;

        //if no instance is in scene instance is set to this 
        if (instance == null)
        {
            // The first instance wins; later copies are destroyed, so sources are added and music
            // started only once.
            instance = this;
            //wont destroy on load because singleton
            DontDestroyOnLoad(gameObject);
           //add source to every object in Sounds Array
            foreach (Sound s in sounds)
            {
                // Each Sound gets its own AudioSource on this object, so effects and music can
                // play over one another.
                s.source = gameObject.AddComponent<AudioSource>();
                s.source.clip = s.clip;
                s.source.volume = s.volume;
                s.source.pitch = s.pitch;
               
            }
            //same as above for music
            foreach (Sound s in music)
            {
                s.source = gameObject.AddComponent<AudioSource>();
                s.source.clip = s.clip;
                s.source.volume = s.volume;
                s.source.pitch = s.pitch;

            }
            //starts playing music with a loop
            StartCoroutine(loop(PlayerPrefs.GetInt("currentSong")));
        }
        else
            Destroy(gameObject);
    }

   /// <summary>
   /// start is the saved song index; one past the end wraps to 0. An empty music array never enters
   /// the loop.
   /// </summary>
   private IEnumerator loop(int start)
    {
        int i = start;
        //resets index to 0 if bigger than array length
        if (music.Length <= i)
        {
            i = 0;
        }
        //loops through Array
        while (i<music.Length)
        {
            //saves current song
            PlayerPrefs.SetInt("currentSong", i);
            //plays current song
            music[i].source.Play();
            //waits length of song
            yield return new WaitForSeconds(music[i].clip.length);
            //stops song
            music[i].source.Stop();

            // Wrapping to 0 keeps the playlist looping as long as the object exists.
            i++;
            //if end of array then restes to 0th index
            if(music.Length <= i)
            {
                i = 0;
            }

        }
    }

    //play sound effects
    public void Play(string name)
    {
        //Search for given name in Volume Array
        Sound s = Array.Find(sounds, sound => sound.name == name);
        //error if Sound withg given name doesnt exist
        if (s == null) 
        {
            // An unknown name logs and returns rather than throwing, so a typo only goes silent.
            Debug.LogError("Sound: " + name + " could not be Found!");
            return;
        }  
     //if file with name was found it gets played
        s.source.Play();
    }
    //when quites saves index +1 to continue playing next song 
    private void OnDestroy()
    {
        // Saves the next index so the next launch starts on the following song; loop wraps a value
        // past the end to 0.
        PlayerPrefs.SetInt("currentSong", PlayerPrefs.GetInt("currentSong") + 1);
    }
}
