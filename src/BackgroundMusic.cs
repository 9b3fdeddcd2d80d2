using UnityEngine;

/// <summary>
/// Persistent singleton that plays the music on its object's AudioSource across scenes.
/// </summary>
public class BackgroundMusic : MonoBehaviour {

    public static BackgroundMusic instance;

    private AudioSource source;

    void Awake(){
        if(instance == null){
            DontDestroyOnLoad(gameObject);
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
        source = GetComponent<AudioSource>();
    }

    public void PlayMusic(){
        // Home calls this on every visit, so music already playing goes on.
        if(!source.isPlaying){
            source.Play();
        }
    }

    public void StopMusic(){
        source.Stop();
    }
}
