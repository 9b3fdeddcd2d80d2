/*
 * Moves a plank up and down forever between its start height and yDestination, at a steady speed.
 */
using UnityEngine;
using DG.Tweening;

public class VerticalMovingPlank : MonoBehaviour {

    public float yDestination;

    public float duration;

	// Use this for initialization
	void Start () {
        // Duration is for one leg; the yoyo loop then plays it back the other way.
        transform.DOMoveY(yDestination, duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
	}

}
