using UnityEngine;

/// <summary>
/// Reads Myo tilt and accelerometer or the keyboard each frame, sets moveHorizontal and horizontal
/// velocity, and queues jumps for FixedUpdate.
/// </summary>
public class PlayerController2D : MonoBehaviour {


    public GameObject myo;

    public int moveSpeed;
    public int jumpHeight;

    public GameObject playerGraphics;


    public Transform groundPoint; //igual a um box collider
    public float radius;
    public LayerMask groundMask; //quais layers podem ser consideradas o ground
    public bool isGrounded;

    public AudioClip jumpAudioClip;

    private bool wantsToJump;
    private bool jumpReleased; //to prevent jumping continously while still in air

    private Rigidbody2D rb2D;
    public float moveHorizontal;


    private Vector3 movingRightScale;
    private Vector3 movingLeftScale;


    // Holds the last detected pose.
    Thalmic.Myo.Pose _lastPose = Thalmic.Myo.Pose.Unknown;



    // Use this for initialization
    void Start () {
        rb2D = GetComponent<Rigidbody2D>();

    }


    // Update is called once per frame
    void Update () {


        ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo>();



        //REQURIED FOR ANIMATION
        //set scale for player depending if player is big or small
        if (Player.playerStatus != 1)
        {
            movingRightScale = new Vector3(0.7f, 0.7f, 1);
            movingLeftScale = new Vector3(-0.7f, 0.7f, 1);
        }else
        {
            movingRightScale = new Vector3(1, 1, 1);
            movingLeftScale = new Vector3(-1, 1, 1);
        }


        //REQURIED FOR MYO MOVEMENT
        //gets myo horizontal rotation (used instead for movement instead of accelerometer :(
        float horizontalRotation = myo.transform.rotation.eulerAngles.x;

        //if myo is rotated right or with keyboard
        if ((horizontalRotation > 20 && horizontalRotation < 180) || Input.GetAxisRaw("Horizontal") == 1)
        {
            //move right
            moveHorizontal = 1;
            transform.localScale = movingRightScale;
            playerGraphics.GetComponent<Animator>().SetBool("isMoving", true);
        }

        //if myo is rotated left or with keyboard
        else if ((horizontalRotation > 180 && horizontalRotation < 345) || Input.GetAxisRaw("Horizontal") == -1)
        {
            //move left
            moveHorizontal = -1;
            transform.localScale = movingLeftScale;
            playerGraphics.GetComponent<Animator>().SetBool("isMoving", true);
        }

        //if myo is straight or no keyboard is pressed
        else
        {
            playerGraphics.GetComponent<Animator>().SetBool("isMoving", false);
            moveHorizontal = 0;
        }

        //actual player movement
        Vector2 newMoveVelocity = new Vector2(moveHorizontal * moveSpeed, rb2D.velocity.y);


        rb2D.velocity = newMoveVelocity;



        //myo jump
        if (thalmicMyo.isPaired)
        {
            // A Myo jump fires when accelerometer x drops below 0.2 and needs jumpReleased, which
            // only a reading above 0.2 sets again, so one arm motion gives one jump. jumpReleased
            // starts false, so the first Myo jump needs a reading above 0.2 first.
            if (Input.GetKeyDown(KeyCode.Space) || thalmicMyo.accelerometer.x < 0.2f)
            {

                if (isGrounded && jumpReleased)
                {

                    wantsToJump = true;
                    jumpReleased = false;
                }

            }
        }

        //jump with keyboard
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded == true)
        {

            // The keyboard path ignores jumpReleased; GetKeyDown already fires once per press.
            wantsToJump = true;

        }

        if (thalmicMyo.accelerometer.x > 0.2)
        {
            jumpReleased = true;
        }
    }


    void FixedUpdate()
    {
        ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo>();

        // isGrounded is refreshed only here, so Update decides jumps from the last physics step's
        // value.
        isGrounded = Physics2D.OverlapCircle(groundPoint.position, radius, groundMask); //overlap quando encontra no ponto em questao os layers definidos no layerMask

        // Jumps are queued in Update and applied here so a press between physics steps is not
        // lost.
        if (wantsToJump)
        {
            // jumpHeight is a force, not a height; with the default force mode the resulting
            // velocity change scales with the physics step and body mass.
            rb2D.AddForce(new Vector2(0, 1) * jumpHeight); //forcefully move player in Y axis
            AudioSource source = GetComponent<AudioSource>();
            source.volume = 0.4f;
            source.clip = jumpAudioClip;
            source.Play();
            wantsToJump = false;
        }


    }

    void OnDrawGizmos()
    { //so vê pra visualizar, nao faz parte do game

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(groundPoint.position, radius);
    }


    //just to debug myo values!
    void OnGUI()
    {
        ThalmicMyo thalmicMyo = myo.GetComponent<ThalmicMyo>();

        GUI.Label(new Rect(10, 10, 300, 30), "rotation x : " + myo.transform.rotation.eulerAngles.x); 
        GUI.Label(new Rect(10, 40, 300, 30), "rotation y : " + myo.transform.rotation.eulerAngles.y);
        GUI.Label(new Rect(10, 70, 300, 30), "rotation z : " + myo.transform.rotation.eulerAngles.z);

        GUI.Label(new Rect(10, 100, 300, 30), "accel x : " + thalmicMyo.accelerometer.x);
        GUI.Label(new Rect(10, 130, 300, 30), "accel y : " + thalmicMyo.accelerometer.y);
        GUI.Label(new Rect(10, 160, 300, 30), "accel z : " + thalmicMyo.accelerometer.z);

        GUI.Label(new Rect(10, 190, 300, 30), "gyroscope x : " + thalmicMyo.gyroscope.x);
        GUI.Label(new Rect(10, 220, 300, 30), "gyroscope y : " + thalmicMyo.gyroscope.y);
        GUI.Label(new Rect(10, 250, 300, 30), "gyroscope z : " + thalmicMyo.gyroscope.z);

        GUI.Label(new Rect(10, 300, 300, 30), "Direction : " + thalmicMyo.xDirection);

    }



}
