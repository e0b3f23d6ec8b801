/*
 * Keeps this object between 0 and 5 units to the left of targetPlayer on x. Whenever the gap
 * leaves that range, the object snaps to exactly 5 units behind the player and takes the player's
 * y and z.
 */
using UnityEngine;

public class NotBackMovingCollider : MonoBehaviour
{
    public float distance;
    private float collidersX;
    private float playersX;
    public Transform targetPlayer;

    // Update is called once per frame
    void Update()
    {

        RangeCheck();
    }

    void RangeCheck()
    {
        playersX = targetPlayer.position.x;
        collidersX = transform.position.x;
        distance = playersX - collidersX;

        // Example: player at x 12 and this object at x 6 gives a distance of 6, so the object
        // moves to x 7. If the player steps left of the object, the distance turns negative and
        // the object also snaps to x 7 behind the player.
        if (distance > 5 || distance < 0)
        {
            transform.position = new Vector3(targetPlayer.position.x - 5, targetPlayer.position.y, targetPlayer.position.z);
        }
    }


}
