using UnityEngine;

/// <summary>
/// Unity still calls the empty Start and Update while this is attached.
/// </summary>
public class InGameUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
