using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves a plank forever between its start position and xDestination on x, at a steady speed.
/// </summary>
public class HorizontalMovingPlank : MonoBehaviour {

    public float xDestination;

    public float duration;
    
	void Start () {
        // Duration is for one leg; the yoyo loop then plays it back the other way.
        transform.DOMoveX(xDestination, duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
	}
}
