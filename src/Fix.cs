/*
 * Holds a scene-wide instance that swaps a background sprite when asked.
 */
using UnityEngine;

public class Fix : MonoBehaviour {

    public static Fix instance;

    public SpriteRenderer bg;

    public Sprite sp;

    void Awake(){
        // Whichever instance wakes last is the one Navigation reaches.
        instance = this;
    }

    public void ChangeBg(){
        bg.sprite = sp;
    }
}
