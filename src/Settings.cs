/*
 * Lets the player switch sound effects and music on or off, storing each choice as "on" or "off"
 * in PlayerPrefs, and returns to Home on Escape.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

    public Toggle musicToggle;
    public Toggle soundToggle;

    void Start(){
        
        // The toggles start out matching the stored preferences; any value other than "on" shows
        // as off.
        if(PlayerPrefs.GetString("Sound") == "on"){
            soundToggle.isOn = true;
        }else{
            soundToggle.isOn = false;
        }


        if(PlayerPrefs.GetString("Music") == "on"){
            musicToggle.isOn = true;
        }else{
            musicToggle.isOn = false;
        }


    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){
            GoToMenu();
        }
    }

    public void GoToMenu(){
        SceneManager.LoadScene("Home");
    }

    public void ToggleSound(){
        // The toggle's state is read after it has changed, so the stored value follows what the
        // player now sees.
        if(soundToggle.isOn){
            PlayerPrefs.SetString("Sound", "on");
        }else{
            // SfxPlayer reads this value only in its Awake, so the change reaches sound effects
            // the next time a SfxPlayer wakes.
            PlayerPrefs.SetString("Sound", "off");         
        }
    }

    public void ToggleMusic(){
        if(musicToggle.isOn){
            PlayerPrefs.SetString("Music", "on");
            // Music, unlike sound effects, is started or stopped straight away.
            BackgroundMusic.instance.PlayMusic();
        }else{
            PlayerPrefs.SetString("Music", "off"); 
            BackgroundMusic.instance.StopMusic();
         }
    }
}
