using UnityEngine;

public class CameraController : MonoBehaviour
{
    [Header("Player Distance")]
    public float TargetDistance = 4f;
    public float TargetHeight = 2f;
    public float MaxMoveSpeed = 2f;
    private PlayerController pc;

    void Start()
    {
        // Find the player controller
        pc = GameObject.FindObjectOfType<PlayerController>();
    }

    /// <summary>
    /// The goal is rebuilt from the player's current facing every frame, so turning swings the
    /// camera around.
    /// </summary>
    void Update()
    {
        // Move towards a goal position behind the player
        // Start with the players position minus forward distance
        Vector3 currentDesiredPosition = pc.transform.position - pc.transform.forward * TargetDistance;
        // Then counteract the downward rotation with a vertical offset
        currentDesiredPosition.y += TargetHeight;

        // Move towards the goal position
        // The speed is proportional to the distance to the goal position
        float cameraJumpFactor = Mathf.Clamp01(Vector3.Distance(currentDesiredPosition, transform.position) / 2);
        // Speed scales with distance up to 2 units, then stays at MaxMoveSpeed. At 1 unit away
        // with the default of 2, the camera moves 1 unit per second.
        transform.position = Vector3.MoveTowards(transform.position, currentDesiredPosition, MaxMoveSpeed * cameraJumpFactor * Time.deltaTime);

        // Look towards the player
        transform.LookAt(pc.transform.position);
    }
}
