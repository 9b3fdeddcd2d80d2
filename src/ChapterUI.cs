/*
 * Buttons call LoadLevel with a scene name, and Escape returns to the Home scene from any state.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class ChapterUI : MonoBehaviour {


    public void LoadLevel(string levelName){
        SceneManager.LoadScene(levelName);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Home");
        }
    }
}
