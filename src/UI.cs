/*
 * Handles the back key by scene: Home closes the app and LevelComplete returns to Home, while in
 * any other scene it does nothing.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour {

	private static Dictionary<string, int> entries;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            HandleBackButton();

    }

    private void HandleBackButton()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        switch (sceneName)
        {
            case "Home":
                Application.Quit();
                break;

            case "LevelComplete":
                SceneManager.LoadScene("Home");
                break;
        }
    }
}
