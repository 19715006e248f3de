/*
 * Moves a player object that bounces automatically. On start it announces itself through the
 * Messenger, finds the InputDirector and jumps. Each Update fires the weapon on input, sets the
 * horizontal speed from the input axis, applies gravity and moves by both speeds. Landing on a
 * tagged platform while falling starts a new jump whose height depends on the tag.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    float horizontalSpeed;
    public float verticalSpeed;

    public GameObject weapon;

    InputDirector inputDirector;

    // kinematic values
    public float strafeSpeed = 10;

    /// <summary>
    /// Gravity is in units per second squared; falling speed is capped at terminalVelocity.
    /// </summary>
    float gravity = -50;
    float terminalVelocity = -100;

    // jump values
    float jumpHeight = 20;
    float jump2Height = 10;
    float jump3Height = 5;

    // Use this for initialization
    void Start()
    {
        Messenger<GameObject>.Broadcast("Set Player Object", this.gameObject);

        inputDirector = GameObject.Find("Input Director").GetComponent<InputDirector>();

        Jump(jumpHeight);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateFire();

        UpdateHorizontalMovement();

        UpdateVerticalSpeed();

        Move();
    }

    void UpdateFire()
    {
        if (Input.GetButtonDown("Fire"))
        {
            weapon.SendMessage("Fire");
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                weapon.SendMessage("Fire");
            }
        }

    }

    void UpdateHorizontalMovement()
    {
        // An axis value of 1 gives strafeSpeed, 10 units per second.
        horizontalSpeed = inputDirector.GetAxis("Horizontal") * strafeSpeed;
    }

    void UpdateVerticalSpeed()
    {

        verticalSpeed += gravity * Time.deltaTime;


        if (verticalSpeed <= terminalVelocity)
        {
            verticalSpeed = terminalVelocity;
        }
    }

    void Move()
    {
        transform.Translate(new Vector3(horizontalSpeed * Time.deltaTime, verticalSpeed * Time.deltaTime, 0));
    }

    /// <summary>
    /// v = sqrt(2 * h * g) is the launch speed that rises exactly h under this gravity. For
    /// example, h 20 gives sqrt(2000), about 44.7.
    /// </summary>
    void Jump(float theJumpHeight)
    {
        verticalSpeed = Mathf.Sqrt(2 * theJumpHeight * -gravity);
    }

    void OnTriggerStay(Collider other)
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Bounces only while falling, so passing up through a platform does not trigger a jump.
        if (verticalSpeed < 0)
        {
            if (other.gameObject.CompareTag("Platform"))
            {
                Jump(jumpHeight);
            }
            else if (other.gameObject.CompareTag("Platform 2"))
            {
                Jump(jump2Height);
            }
            else if (other.gameObject.CompareTag("Platform 3"))
            {
                Jump(jump3Height);
            }
        }
    }
}
