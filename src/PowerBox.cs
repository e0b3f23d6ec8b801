/*
 * Handles the player colliding with this box. If the first contact normal has a y of at least 0.5,
 * the box spawns Milk when the player is small, or Alcohol when the player is big or powered. It
 * then removes this component, so the box gives its item only once.
 */
using UnityEngine;

public class PowerBox : MonoBehaviour {

    public GameObject Milk;
    public GameObject Alcohol;
    public GameObject SpawnLocation;


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Cleared after the first contact point, so only the first contact in the list can
            // trigger a spawn.
            bool done = true;
            foreach (ContactPoint2D contact in collision.contacts)
            {


                if (contact.normal.y >= 0.5f && done == true)    //se alguem colide em cima da caixa
                {
                    if (Player.playerStatus == 0)
                    {
                        Instantiate(Milk, SpawnLocation.transform.position, Quaternion.identity);
                    }else if(Player.playerStatus >= 1)
                    {
                        Instantiate(Alcohol, SpawnLocation.transform.position, Quaternion.identity);
                    }
                    // Destroys only this script, not the GameObject, so the box stays in the scene
                    // as an inert object.
                    Destroy(this);
                }

                done = false;
            }

            done = true;

        }
    }


}
