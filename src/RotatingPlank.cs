/*
 * Spins a plank by setting its Rigidbody2D angular velocity once at start.
 */
using UnityEngine;

public class RotatingPlank : MonoBehaviour {

    private Rigidbody2D rb2d;

    public float plankAngularVelocity = 0.2f;
	
	void Start () {
        rb2d = GetComponent<Rigidbody2D>();
        // Rigidbody2D angular velocity is in degrees per second, so the default 0.2 turns very
        // slowly.
        rb2d.angularVelocity = plankAngularVelocity;
	}
}
