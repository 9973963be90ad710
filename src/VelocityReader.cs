using UnityEngine;

public class VelocityReader : MonoBehaviour
{
    private Vector3 oldPos;
    private Vector3 velocity;

    /// <summary>
    /// Seeded here so the first Update measures real movement, not a jump from the origin.
    /// </summary>
    void Start()
    {
        // Set the start position
        oldPos = transform.position;
    }

    void Update()
    {
        Vector3 newPos = transform.position;

        // Get the difference since last frame in postion
        Vector3 posDiff = newPos - oldPos;
        oldPos = transform.position;

        // Calculate velocity using that difference divided by the time elapsed
        velocity = posDiff / Time.deltaTime;
    }

    public Vector3 GetVelocity()
    {
        return velocity;
    }
}
