using UnityEngine;

/// <summary>
/// Third person: the body turns to the way it goes, taken from the heading of the third-person camera,
/// and is pushed that way. Controls calls it while the FPS camera is off.
/// </summary>
public class TPSControl : MonoBehaviour
{
    private Controls _controls;
    private Vector3 _desiredMove;

    private void Awake()
    {
        _controls = GetComponent<Controls>();
    }

    /// <summary>
    /// Takes the move from the input, relative to the camera's heading, and turns the body to face it.
    /// </summary>
    public void DesiredMove(Vector2 input, float targetSpeed)
    {
        Transform cam = _controls.cameras.TPS.transform;
        Vector3 forward = Vector3.ProjectOnPlane(cam.forward, Vector3.up).normalized;
        Vector3 right = Vector3.ProjectOnPlane(cam.right, Vector3.up).normalized;
        _desiredMove = (forward * input.y + right * input.x).normalized * targetSpeed;
        if (input != Vector2.zero) { transform.rotation = Quaternion.LookRotation(_desiredMove); }
    }

    /// <summary>
    /// Pushes the body along the desired move while grounded; with no input, drag brings it to a stop.
    /// </summary>
    public void AddForceRigidbody(Vector2 input, float slopeMultiplier, float targetSpeed)
    {
        Rigidbody body = _controls.others.rigidBody;
        body.drag = (_controls.ground.isGrounded && input == Vector2.zero) ? 5f : 0f;
        if (!_controls.ground.isGrounded || input == Vector2.zero) return;

        Vector3 normal = _controls.ground.groundNormal;
        body.AddForce(Vector3.ProjectOnPlane(_desiredMove, normal) * slopeMultiplier - Vector3.ProjectOnPlane(body.velocity, normal), ForceMode.VelocityChange);
    }
}
