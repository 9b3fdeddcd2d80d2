/*
 * Decides at scene start whether a chapter button stays usable, by summing stored stars over a
 * level range and checking whether the range's last level is still locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterUnlock : MonoBehaviour {

    public int startLevel = 1;
    public int endLevel = 16;
    public Button chapterButton;
    public int requiredStars = 40;
    public GameObject notice;
    private int totalStarsCollected;

    // Use this for initialization
    void Start()
    {
        totalStarsCollected = 0;

        for (int i = startLevel; i <= endLevel; i++)
        {
            int stars = LevelLink.instance.GetLevelData(i);
            // A stored 9 marks a locked level, so it adds no stars.
            if(stars != 9){
                totalStarsCollected += stars;
                }
        }

        // Both conditions must hold: 35 stars against 40 required with level 16 still at 9
        // disables the button, but once level 16 is unlocked the button stays usable whatever the
        // total.
        if(totalStarsCollected < requiredStars && LevelLink.instance.GetLevelData(endLevel) == 9){
        chapterButton.interactable = false;
            notice.SetActive(true);
        }
    }

}
