/*
 * Handles the player colliding with this box. When the first contact normal has a y of at least
 * 0.5, the box spawns a coin and adds 25 points, up to timesToTake times. After that, the next
 * such hit removes this component.
 */
using UnityEngine;

public class SimpleItemBox : MonoBehaviour {

    public GameObject Coin;
    public GameObject SpawnLocation;
    public int timesToTake;
    private int timesTaken = 0;


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            bool done = true;
            foreach (ContactPoint2D contact in collision.contacts)
            {


                if (contact.normal.y >= 0.5f && done == true)    //se alguem colide em cima da caixa
                {
                    // Example: with timesToTake at 3, three qualifying hits give 75 points, and
                    // the fourth hit only destroys this script, leaving the box in place.
                    if (timesTaken < timesToTake)
                    {
                        Instantiate(Coin, SpawnLocation.transform.position, Quaternion.identity);
                        ScoreManager.AddPoints(25);
                        timesTaken++;
                    }else
                    {
                        Destroy(this);
                    }
                  
                }

                done = false;
            }

            done = true;

        }
    }


}
