/*
 * Plays short sound effects by type through one AudioSource on the same object, unless sound was
 * off when it woke.
 */
using UnityEngine;

public class SfxPlayer : MonoBehaviour {

    public static SfxPlayer instance;

    public enum FxType{
        SHOOT,
        WIN,
        COLLECTSTAR,
    }

    public AudioClip shoot;
    public AudioClip win;
    public AudioClip collectStar;
    AudioSource source;
    string soundStatus;

    void Awake(){
        // The last SfxPlayer to wake becomes the one LevelManager and LevelComplete call.
        instance = this;
        source = GetComponent<AudioSource>();
        // The preference is read once here and not read again.
        soundStatus = PlayerPrefs.GetString("Sound");
    }

    public void PlayFx(FxType sound){

        // Only the exact value "off" mutes; a missing or other value still plays.
        if(soundStatus == "off"){
            return;
        }

        switch (sound)
        {
            case FxType.SHOOT:
                // PlayOneShot lets sounds overlap instead of cutting off the one already playing.
                source.PlayOneShot(shoot);
                break;
            case FxType.WIN:
                source.PlayOneShot(win);
                break;
            case FxType.COLLECTSTAR:
                source.PlayOneShot(collectStar);
                break;
            default:
                break;
        }
    }
}
