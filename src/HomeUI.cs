/*
 * Runs the home menu: it seeds default preferences, starts background music when enabled, and
 * routes buttons to the other scenes or out of the app.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;




public class HomeUI : MonoBehaviour {

    void Awake() {
        // Awake runs before any Start, so these defaults exist before Start below, or later the
        // settings screen, reads them.
        if (!PlayerPrefs.HasKey("Sound"))
            PlayerPrefs.SetString("Sound", "on");
        if (!PlayerPrefs.HasKey("Music"))
            PlayerPrefs.SetString("Music", "on");
        if (!PlayerPrefs.HasKey("Language"))
            PlayerPrefs.SetString("Language", "English");
    }

    void Start(){
       // This compares against "on" exactly, so any other stored value leaves the music silent.
       if(PlayerPrefs.GetString("Music") == "on"){
            BackgroundMusic.instance.PlayMusic();
        }
    }

    public void LoadSettings(){
        SceneManager.LoadScene("Settings");
    }

    public void LoadRate(){
        // Opens the store page through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanrinia.game");
    }

    public void LoadCredits(){
        SceneManager.LoadScene("Credits");
    }

    public void LoadSelectChapter(){
        SceneManager.LoadScene("SelectChapter");
    }
	
	void Update () {
        // On the home screen, Escape closes the app instead of going back.
        if(Input.GetKeyDown(KeyCode.Escape)){
            QuitGame();
        }
    }

    public void QuitGame(){
        Application.Quit();
    }
}
