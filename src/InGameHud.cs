/*
 * Drives the in-level HUD: it shows the level number and star tally, and pauses, resumes, restarts
 * or leaves the level.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class InGameHud : MonoBehaviour {

    /// <summary>
    /// LevelManager reaches the HUD through this instance to update the star tally.
    /// </summary>
    public static InGameHud instance;

    public GameObject pauseGroup;

    public GameObject pausePanel;

    public Text starCount;

    public Text levelName;


    void Awake()
    {
        instance = this;
    }

    void Start(){

        // LevelManager's Awake sets LevelName, so it is already set when this Start runs.
        levelName.text = "L " + LevelLink.instance.LevelName;
    }

	public void PauseGame(){
        // A time scale of zero stops physics and scaled timers while the pause panel is shown.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
        pauseGroup.SetActive(false);
        
    }

    public void ResumeGame(){
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        pauseGroup.SetActive(true);
    }

    public void ReloadGame(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);   
    }

    public void UpdateStarCount(int stars){
        // Shows the tally out of three, for example "2/3".
        starCount.text = stars.ToString() + "/3";
    }

    public void LoadHome(){
        SceneManager.LoadScene("Home");
    }

    void OnDestroy(){
        // This restores normal time when the HUD goes away, for example when restarting or going
        // home while paused, so the next scene does not start frozen.
        Time.timeScale = 1;
    }
}
