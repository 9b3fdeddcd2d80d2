/*
 * A button loads the first chapter's scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadChapter : MonoBehaviour {

	
    public void LoadCh1(){
        SceneManager.LoadScene("Chapter1");
    }
}
