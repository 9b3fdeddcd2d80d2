/*
 * Runs a single level: it records the level's identity in LevelLink, counts stars picked up, and
 * on completion saves the best result, opens the next level and loads the completion scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public static LevelManager instance;

    public int LevelName;

    public string level;

    public string nextLevel;

    private int starCount = 0;

    void Awake()
    {
        instance = this;
        starCount = 0;
        // These are copied on Awake so the completion scene's replay and next buttons, and the
        // HUD, can read them after this scene is gone.
        LevelLink.instance.LastPlayedLevel = level;
        LevelLink.instance.NextLevel = nextLevel;
        LevelLink.instance.LevelName = LevelName;
        iTween.CameraFadeAdd();
        // The view fades in from a fade overlay over half a second.
        iTween.CameraFadeFrom(0.5f, 1);
    }

    public void CompleteLevel()
    {
        // Stored before the scene change so the completion screen can show this run's stars.
        LevelLink.instance.StarsCollected = starCount;
        // Only a better run replaces the stored count, so a replay keeps the best.
        if(starCount > LevelLink.instance.GetLevelData(LevelName)){
            // For example, two stars on level 5 over a stored one are saved; one star over a
            // stored three leaves the save unchanged.
            LevelLink.instance.SaveLevelData(LevelName, starCount);
        }

        // The final level has no next level to open.
        int nextLevelStars = LevelName < LevelLink.instance.levelData.Length ? LevelLink.instance.GetLevelData(LevelName + 1) : 0;

        // A stored 9 means the next level is still locked, so it opens with zero stars; a level
        // already opened keeps its stars.
        if(nextLevelStars == 9){
            LevelLink.instance.SaveLevelData(LevelName + 1, 0);
        }

        SceneManager.LoadScene("LevelComplete");
    }

    void LoadLevelCompleteScene(){
        
    }

    public void CollectStar(){
        // Each pickup plays the sound, raises the count by one and updates the HUD tally.
        SfxPlayer.instance.PlayFx(SfxPlayer.FxType.COLLECTSTAR);
        starCount += 1;
        InGameHud.instance.UpdateStarCount(starCount);
    }
}
