/*
 * Holds level progress for the whole game: it keeps one persistent instance across scene loads,
 * creates a default save on first run, and keeps per-level star counts under the key "LevelData".
 * Values are 0 to 3 stars, or 9 for a locked level. It also carries the current level number, next
 * and last scene names, and stars from the level scene to the completion scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelLink : MonoBehaviour {

    public static LevelLink instance;

    public int[] levelData;

    private int[] loadedLevelData;

    public int LevelName { get; set; }
    public string NextLevel { get; set; }

    public string LastPlayedLevel { get; set; }

    public int StarsCollected { get; set; }


    void Awake(){
        Debug.Log("Awake");
        // The first instance survives scene loads; any later copy is destroyed so one set of
        // properties is shared.
        if(instance == null){
            DontDestroyOnLoad(gameObject);
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
        //create file
        if(!ES2.Exists("LevelData")){
            // On first run only level 1 starts open with 0 stars; every other entry is set to 9,
            // locked.
            for (int i = 0; i < levelData.Length; i++){
                if(i == 0){
                    levelData[i] = 0;
                }else{
                    levelData[i] = 9;
                }
            }
            ES2.Save(levelData, "LevelData");
            loadedLevelData = ES2.LoadArray<int>("LevelData");
            }else
            {
                loadedLevelData = ES2.LoadArray<int>("LevelData");
            }
    }

    public void LoadNextLevel(){
        SceneManager.LoadScene(NextLevel);
    }

    public void LoadLastPlayedLevel()
    {
        SceneManager.LoadScene(LastPlayedLevel);
    }

    public void SaveLevelData(int level, int stars){
        Debug.Log(loadedLevelData);
        // Levels are numbered from 1 and the array from 0, so level 5 is stored at index 4.
        int index = level - 1;
        // Read the save as it stands on disk, so a reset since Awake is not written over.
        loadedLevelData = ES2.LoadArray<int>("LevelData");
        //update the data
        loadedLevelData[index] = stars;
        //save it back
        ES2.Save(loadedLevelData, "LevelData");
    }

    public int GetLevelData(int level){
        int index = level - 1;
        // Each call reads the stored array again, so it reflects the latest save rather than the
        // array cached in Awake.
        int[] loadedLevelData = ES2.LoadArray<int>("LevelData");
        return loadedLevelData[index];
    }

}
