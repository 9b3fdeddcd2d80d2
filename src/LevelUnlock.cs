/*
 * Fills a level-select page: for each level in its range it reads the stored stars, sets the
 * button's star or locked artwork, and shows the page's total stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlock : MonoBehaviour {

    public int startLevel = 1;

    public int endLevel = 16;

    public Text starsCollectedText;

    public Sprite threeStar;

    public Sprite twoStar;

    public Sprite oneStar;

    public Sprite noStar;

    public Sprite locked;

    /// <summary>
    /// The buttons cover only this page's range, in level order.
    /// </summary>
    public Button[] levelButtons;

    /// <summary>
    /// This offset maps level numbers to button slots and must equal startLevel minus 1 so the
    /// first level lands on slot 0; for example, startLevel 17 with 16 gives level 17 slot 0.
    /// </summary>
    public int completedLevels = 16;
    private int starsCollected;
    // Use this for initialization
    void Start () {

        for (int i = startLevel; i <= endLevel; i++)
        {
            int stars = LevelLink.instance.GetLevelData(i);
            // Locked levels, stored as 9, add nothing to the total.
            if(stars != 9){
                starsCollected += stars;
            }

            switch (stars){
                case 0:
                    levelButtons[i - 1 - completedLevels].image.overrideSprite = noStar;
                    break;
                case 1:
                    levelButtons[i - 1 - completedLevels].image.overrideSprite = oneStar;
                    break;
                case 2:
                    levelButtons[i - 1 - completedLevels].image.overrideSprite = twoStar;
                    break;
                case 3:
                    levelButtons[i - 1 - completedLevels].image.overrideSprite = threeStar;
                    break;
                case 9:
                    // A locked level gets the lock sprite, cannot be pressed, and hides its first
                    // child.
                    levelButtons[i - 1 - completedLevels].image.overrideSprite = locked;
                    levelButtons[i - 1 - completedLevels].interactable = false;
                    levelButtons[i - 1 - completedLevels].transform.GetChild(0).gameObject.SetActive(false);
                    break;
            }
        }

        // The total is shown over a fixed 48.
        starsCollectedText.text = starsCollected.ToString() + "/48";
    }
	

}
