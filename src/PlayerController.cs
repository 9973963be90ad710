using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header("Movement")]
    public float BaseMoveSpeed = 2f;
    public float JumpVelocity = 5f;
    public float MaxFallVelocity = 45f;
    public int MaxJumps = 3;
    private Vector3 Velocity = Vector3.zero;
    private Vector3 baseVelocity = Vector3.zero;
    private float groundedGracePeriod = 0.5f;

    [Header("Objects")]
    public Transform Head;
    public bool IsGrounded;
    private CharacterController characterController;
    private GameObject currentFloor;
    private int currentJumps;
    private float groundedJumpTime;

    void Awake()
    {
        // Start with the controller
        characterController = GetComponent<CharacterController>();
    }

    void Update()
    {
        HandleHorizontalMovement();
        // Grounding runs before jumping, so a jump overwrites the Velocity.y zeroed on landing.
        // Gravity runs after, so it applies on the jump frame too.
        CheckIfGrounded();
        HandleJumping();
        HandleVerticalMovement();
        HandlePlatformBehavior();

        // Move the character
        characterController.Move((Velocity + baseVelocity) * Time.deltaTime);

        // This rotates the character in the same direction as his velocity
        Vector3 nonVertical = new Vector3(Velocity.x, 0, Velocity.z).normalized;
        // With no horizontal input, the last facing is kept.
        if (nonVertical.sqrMagnitude != 0)
            transform.rotation = Quaternion.LookRotation(nonVertical, Vector3.up);

        // Limit the fall velocity
        float velY = Mathf.Max(Velocity.y, -MaxFallVelocity);

        // Reset velocity
        Velocity = Vector3.zero;
        // Only vertical velocity carries between frames, capped at -MaxFallVelocity. Horizontal
        // velocity is rebuilt from input each frame.
        Velocity.y = velY;
    }

    private void HandleHorizontalMovement()
    {
        // Read inputs
        float inputX = Input.GetAxisRaw("Horizontal");
        float inputY = Input.GetAxisRaw("Vertical");
        Vector2 direction = new Vector2(inputX, inputY).normalized;

        // Calculate the forward axis relative to the camera
        Vector3 camForward = Camera.main.transform.forward;
        // Flattened so camera pitch doesn't shrink movement speed.
        camForward.y = 0;
        camForward.Normalize();

        // Move forward/backwards relative to the camera
        Vector3 forwardMove = direction.y * camForward;
        Velocity += forwardMove * BaseMoveSpeed;

        // Calculate perpendicular axis for left/right movment
        Vector3 perpDir = -Vector3.Cross(camForward, Vector3.up);
        Velocity += perpDir * BaseMoveSpeed * direction.x;
    }

    private void HandleVerticalMovement()
    {
        Velocity += Physics.gravity * Time.deltaTime;
        // Not actually slowing down, instead just moving the character down a bit before collision correction
        if (Velocity.y > 0 && Physics.OverlapBox(Head.position, Vector3.one * 0.5f).Length > 2)
            Velocity.y = 0;
    }

    private void CheckIfGrounded()
    {
        // When moving upwards floors are missed, so ignore the first half second
        if (Time.time - groundedJumpTime < groundedGracePeriod)
            return;

        // Shoot out raycast to check if grounded
        if (Physics.Raycast(transform.position, Vector3.down, out RaycastHit hit, 1.1f))
        {
            IsGrounded = true;
            currentFloor = hit.transform.gameObject;
            Velocity.y = 0;
            currentJumps = 0;
        }
        else
        {
            IsGrounded = false;
            currentFloor = null;
        }
    }

    private void HandleJumping()
    {
        // The ground jump counts toward MaxJumps. The count resets only when the ray finds a
        // floor.
        if (Input.GetKeyDown(KeyCode.Space) && currentJumps < MaxJumps)
        {
            Velocity.y = JumpVelocity;
            currentJumps++;
            if (IsGrounded)
                groundedJumpTime = Time.time;
        }
    }

    private void HandlePlatformBehavior()
    {
        
        if (currentFloor != null)
        {
            if (currentFloor.TryGetComponent(out VelocityReader reader))
            {
                // Kept apart from Velocity so riding a platform never rotates the player or
                // carries over as player velocity.
                baseVelocity = reader.GetVelocity();
            }
            else
            {
                baseVelocity = Vector3.zero;
            }
        }
        else
        {
            baseVelocity = Vector3.zero;
        }
    }
}
