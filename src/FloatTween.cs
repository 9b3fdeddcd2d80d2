using UnityEngine;
using DG.Tweening;

public class FloatTween : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // World y 1.1 is an absolute target. The object moves there over 2 seconds and back,
        // forever.
        transform.DOMoveY(1.1f, 2.0f).SetLoops(-1, LoopType.Yoyo);
	}
}
