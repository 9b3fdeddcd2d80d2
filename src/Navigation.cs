/*
 * Loads a named scene, and when leaving the chapter selection it first changes that screen's
 * background.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Navigation : MonoBehaviour {

    public void LoadScene (string sceneName){
        if (SceneManager.GetActiveScene().name == "SelectChapter"){
            // Fix.instance must exist in the SelectChapter scene, or this call fails before the
            // load.
            Fix.instance.ChangeBg();
        }
        SceneManager.LoadScene(sceneName);
    }
}
