using UnityEngine;

public class LifeUpBox : MonoBehaviour {

	public GameObject Pizza;
	public GameObject SpawnLocation;


	/// <summary>
	/// The extra life is released only when the first contact point's normal points mostly upward
	/// (y at least 0.5).
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision) // when the player hits to the box from down
	{
		if (collision.gameObject.CompareTag ("Player")) {
			bool bottomCheck = true;
			foreach (ContactPoint2D p in collision.contacts) {
				if (p.normal.y >= .5 && bottomCheck ) { 
					Instantiate (Pizza, SpawnLocation.transform.position, Quaternion.identity); // spawn the extra life
					// Removes only this component, not the box, so later hits do nothing while the
					// box stays in the level.
					Destroy (this); // make it so you can only get extra life once per box
				}
				bottomCheck = false;
			}
			bottomCheck = true;
		}

	}
}
