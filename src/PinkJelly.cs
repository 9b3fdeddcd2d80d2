/*
 * Finishes the level when the object tagged BlueJelly enters this trigger.
 */
using UnityEngine;

public class PinkJelly : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("BlueJelly")){
            LevelManager.instance.CompleteLevel();
        }
    }
	
}
