/*
 * Shows the finished level's number, reveals the stars earned one at a time with a sound, and
 * offers next, replay and screenshot-share actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {

    public Transform[] stars;

	void Start () {

        levelName.text = "Level " + LevelLink.instance.LevelName;

        // The coroutine is started by name, with the star count that LevelManager stored before
        // loading this scene.
        StartCoroutine("DisplayStars", LevelLink.instance.StarsCollected);
	}

    IEnumerator DisplayStars(int starsCollected){
        // The waits use scaled time: half a second before the first star, then 0.3 seconds between
        // stars.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < starsCollected; i++){
            SfxPlayer.instance.PlayFx(SfxPlayer.FxType.COLLECTSTAR);
            
            // Stars are revealed in array order, so the array needs at least as many entries as
            // stars collected.
            stars[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }


    }

    public void LoadNext(){
        LevelLink.instance.LoadNextLevel();
    }

    public void LoadLastPlayed(){
        LevelLink.instance.LoadLastPlayedLevel();
    }
    
    public void ShareScreenshot(){
        StuckPixel.SPAndroidShare.ShareScreenshot("Gummy Boy and Jelly Girl", "I'm loving this game!!", false);
    }

    public Text levelName;

}
