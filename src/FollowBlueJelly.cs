/*
 * Moves the camera smoothly upward after a followed target, and drags a background transform along
 * with it.
 */
using UnityEngine;

public class FollowBlueJelly : MonoBehaviour {

    public Transform background;

    public Transform target;

    public float distance;

    public float cameraFollowLimit = 8f;

    public float dampTime = 0.15f;

    public float yOffset = 2.0f;

    private Vector3 velocity = Vector3.zero;

	void start(){
        
	}

    // Update is called once per frame
    void Update()
    {
        // The camera follows only while the target is above zero; below that it stays where it
        // was.
        if (target.position.y > 0)
        {
            float dest = target.position.y + yOffset;

            // The height is clamped to the range 0 to cameraFollowLimit: a target at y 7 plus
            // offset 2 gives 9, so the camera aims for 8.
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(0, Mathf.Clamp(dest, 0, cameraFollowLimit), -10), ref velocity, dampTime);

            Vector3 backPos = transform.position;
            // The background keeps the camera's x and y but sits at depth 0, in front of the
            // camera's -10.
            backPos.z = 0;
            background.position = backPos;
            
        }
    }

}
