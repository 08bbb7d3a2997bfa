using UnityEngine;

/// <summary>
/// First person: the mouse turns the body and tilts the head camera, the input pushes the body along
/// the view, and the jump. Controls calls it while the FPS camera is on.
/// </summary>
public class FPSControl : MonoBehaviour
{
    /// <summary>
    /// Never null, since Controls initialises it even while first person is off.
    /// </summary>
    public MouseLook mouseLookat = new MouseLook();

    private Controls _controls;

    private void Awake()
    {
        _controls = GetComponent<Controls>();
    }

    public void RotateView()
    {
        mouseLookat.LookRotation(transform, _controls.cameras.FPS.transform);
    }

    /// <summary>
    /// Pushes the body along the camera's forward and right, kept on the ground's plane, up to the
    /// target speed. Only on the ground, unless air control is on.
    /// </summary>
    public void DesiredMove(Vector2 input, float slopeMultiplier, float targetSpeed)
    {
        if (input == Vector2.zero || !(_controls.ground.isGrounded || _controls.jump.aircontrol)) return;

        Transform cam = _controls.cameras.FPS.transform;
        Vector3 normal = _controls.ground.groundNormal;
        Vector3 desiredMove = Vector3.ProjectOnPlane(cam.forward * input.y + cam.right * input.x, normal).normalized;
        Rigidbody body = _controls.others.rigidBody;
        // Changes the velocity along the ground to the desired one, and keeps the rest (a jump).
        body.AddForce(desiredMove * targetSpeed * slopeMultiplier - Vector3.ProjectOnPlane(body.velocity, normal), ForceMode.VelocityChange);
    }

    /// <summary>
    /// Jumps with jump.jumpPower when grounded and asked. On the ground, with no input, drag brings
    /// the body to a stop.
    /// </summary>
    public void JumpAction(Vector2 input)
    {
        Rigidbody body = _controls.others.rigidBody;
        if (!_controls.ground.isGrounded)
        {
            body.drag = 0f;
            return;
        }
        body.drag = (input == Vector2.zero && !_controls.jump.jumping) ? 5f : 0f;
        if (_controls.jump.jump)
        {
            body.drag = 0f;
            body.AddForce(Vector3.up * _controls.jump.jumpPower, ForceMode.Impulse);
            _controls.jump.jumping = true;
        }
    }
}
