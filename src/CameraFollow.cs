/*
 * Moves the camera toward the object tagged Player once per physics step, then clamps the result
 * into a box. The left edge of the box is fixed at minCameraPos.x until the
 * backWardsMovingCollider transform moves past that x. After that, the left edge follows the
 * collider, so the camera never scrolls back behind it. The lower vertical bound is minCameraPos.y
 * only while the player is below y -1, and 1 otherwise.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	/// <summary>
	/// Holds the SmoothDamp speed for each axis between steps; it must persist, or the smoothing
	/// starts again from rest on every step.
	/// </summary>
	Vector2 velocity;

	public float smoothTimeY;
	public float smoothTimeX;

	public GameObject player;
	public PlayerController2D playerController;
	public bool bounds;

	public Vector3 minCameraPos;
	public Vector3 maxCameraPos;

    public Transform backWardsMovingCollider;


	// Use this for initialization
	void Start () {
	
		player = GameObject.FindGameObjectWithTag ("Player");
		playerController = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController2D> ();

	}

	void FixedUpdate () {
		float posX = Mathf.SmoothDamp (transform.position.x, player.transform.position.x, ref velocity.x, smoothTimeX);
		float posY = Mathf.SmoothDamp (transform.position.y, player.transform.position.y, ref velocity.y, smoothTimeY);


        
        // Offsets the smoothed target by +0.5 on x and -0.1 on y, and keeps the current z; the
        // clamps below then act on this offset position.
        transform.position = new Vector3 (posX + 0.5f, posY - 0.1f, transform.position.z);

        // The collider has not yet passed the level start, so the starting screen bounds apply.
        if (minCameraPos.x > backWardsMovingCollider.position.x)
        {
            if (player.transform.position.y < -1)
            {

                transform.position = new Vector3(Mathf.Clamp(transform.position.x, minCameraPos.x, maxCameraPos.x), Mathf.Clamp(transform.position.y, minCameraPos.y, maxCameraPos.y), Mathf.Clamp(transform.position.z, minCameraPos.z, maxCameraPos.z)); //camera locked to starting screen

            }
            else
            {

                //if player is high camera y doesnt take him into account
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, minCameraPos.x, maxCameraPos.x), Mathf.Clamp(transform.position.y, 1, maxCameraPos.y), Mathf.Clamp(transform.position.z, minCameraPos.z, maxCameraPos.z)); //camera locked to starting screen
            }
        }else
        {
            if (player.transform.position.y < -1)
            {

                // The left bound becomes the collider's x plus 2.8; for example, a collider at x
                // 10 keeps the camera at x 12.8 or more, while maxCameraPos.x still caps the right
                // side.
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, backWardsMovingCollider.position.x + 2.8f, maxCameraPos.x), Mathf.Clamp(transform.position.y, minCameraPos.y, maxCameraPos.y), Mathf.Clamp(transform.position.z, minCameraPos.z, maxCameraPos.z));

            }else
            {

                //if player is high camera y doesnt take him into account
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, backWardsMovingCollider.position.x + 2.8f, maxCameraPos.x), Mathf.Clamp(transform.position.y, 1, maxCameraPos.y), Mathf.Clamp(transform.position.z, minCameraPos.z, maxCameraPos.z));
            }
        }
	}

}
