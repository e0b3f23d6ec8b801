using UnityEngine;

/// <summary>
/// Teleports the player to destination while they are inside this trigger, on a FingersSpread pose
/// change or a LeftControl press.
/// </summary>
public class Stairs : MonoBehaviour {

    public GameObject myo;

    private GameObject player;
    public Transform destination;

    private bool canTravel = false;
    public Texture gestureFingersSpread;
    public GUISkin skin;

    private AudioSource source;

    Thalmic.Myo.Pose _lastPose = Thalmic.Myo.Pose.Unknown;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo>();

        // Check if the pose has changed since last update.
        // The ThalmicMyo component of a Myo GameObject has a pose property that is set to the
        // currently detected pose (e.g. Pose.Fist for the user making a fist). If no pose is currently
        // detected, pose will be set to Pose.Rest. If pose detection is unavailable, e.g. because Myo
        // is not on a user's arm, pose will be set to Pose.Unknown.
        if (thalmicMyo.pose != _lastPose)
        {
            // Reacting only to a pose change means holding FingersSpread teleports once.
            _lastPose = thalmicMyo.pose;

            if (canTravel && thalmicMyo.pose == Thalmic.Myo.Pose.FingersSpread)
            {
                source.Play();
                // Assigning a Vector2 to position sets z to 0.
                player.transform.position = new Vector2(destination.position.x, destination.position.y);
                
            }

            
        }

        if (canTravel && Input.GetKeyDown(KeyCode.LeftControl))
        {
            source.Play();
            player.transform.position = new Vector2(destination.position.x, destination.position.y);
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            // canTravel also gates the on-screen prompt drawn in OnGUI.
            canTravel = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            canTravel = false;
        }
    }

    void OnGUI()
    {
        GUI.skin = skin;

        if (canTravel)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 100, 50, 50), gestureFingersSpread);
            GUI.Label(new Rect(Screen.width / 2 + 10, Screen.height / 2 - 90, 300, 50), "to travel", "StairsInfo");
        }
    }
}
