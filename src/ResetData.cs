/*
 * Deletes the stored level progress; LevelLink's Awake writes a default save only when it finds
 * the key missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetData : MonoBehaviour {

    public void DeleteLevelData(){
        ES2.Delete("LevelData");
    }
}
