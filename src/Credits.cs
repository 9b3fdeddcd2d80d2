/*
 * Opens external links on request and returns to Home from a button or the Escape key.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Credits : MonoBehaviour {

    public void LoadWebpage(string url){
        Application.OpenURL(url);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){
            LoadHome();
        }
    }

    public void LoadHome(){
        SceneManager.LoadScene("Home");
    }
}
