/*
 * Moves a character from joystick input while the level is in its game state and no animation
 * plays. Each frame it clamps height at zero, pushes the rigidbody downward unless grounded, picks
 * run or idle animation, and shoots on the Z key.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class Movement : MonoBehaviour {


    public CNAbstractController MovementJoystick;
    public bool IsGrounded = false;
    public Rigidbody rb;
    public int GroundSpeed = 5;
    public float Gravity = -20.0f;
    public float speed;

    public int force = 20;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (LevelManager.Instance.currentState == LevelManager.MainStates.Game && !AnimatorScript.instance.animate)
        {

            float horizontal = MovementJoystick.GetAxis("Horizontal");
            float vertical = MovementJoystick.GetAxis("Vertical");

            CheckForGround();
            if (IsGrounded != true)
            {

                rb = GetComponent<Rigidbody>();
                // With force 20 and Gravity -20 this pushes at 400 per second against the object's
                // up axis, scaled by frame time.
                rb.AddForce(this.transform.up * force * Gravity * Time.deltaTime);

            }

            if (AnimatorScript.instance.deathBool == true)
            {
                // Only vertical input selects running; horizontal-only input stays idle.
                if (vertical != 0)
                    AnimatorScript.instance.ArcherRunState();
                else
                    AnimatorScript.instance.ArcherIdleState();

            }


            if (Input.GetKeyDown(KeyCode.Z))
            {
                Raycasting.Instance.Shoot();
            }


            Vector3 moveDirection = new Vector3(horizontal, 0, vertical) * Time.deltaTime * speed;
            // Translate uses local space, so input follows the object's facing.
            transform.Translate(moveDirection);

        }
    }

    void CheckForGround()
    {
        // Positions below zero height snap back to zero; IsGrounded is left unchanged.
        if (this.transform.position.y < 0)
        {
            var newPosition = this.transform.position;
            newPosition.y = 0;
            this.transform.position = newPosition;
        }
    }
}
