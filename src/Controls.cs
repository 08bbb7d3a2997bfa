/*
 * Drives a rigidbody character from keyboard and mouse input, switching between a first-person and
 * a third-person camera and passing movement to FPSControl or TPSControl to match. Update handles
 * per-frame input: camera keys, the jump press and FPS view rotation. FixedUpdate runs the physics
 * step in a fixed order: ground probe, input and target speed, the active controller's move calls,
 * the headroom check, then clearing the jump request. Awake builds the state holders and Start
 * wires the cameras, so both must run before the first Update. The Movement, Jump and Ground
 * objects are public state for the controller scripts to read.
 */
using UnityEngine;

public class Controls : MonoBehaviour
{
    /// <summary>
    /// Scales the capsule radius for the headroom probe. With radius 0.5, the probe starts 0.25
    /// above the body, uses a 0.25 sphere and travels 0.25.
    /// </summary>
    private const float k_Half = 0.5f;

    public ComponentOthers others;

    public Cameras cameras;
    public Movement movement;
    public Jump jump;
    public Ground ground;

    private class Script{
        public FPSControl FPSCtrl;
        public TPSCamera TPSCam;
        public TPSControl TPSCtrl;
    }

    private Script _scripts;

    public class ComponentOthers{
        public Rigidbody rigidBody;
        public CapsuleCollider capsCollider;
    }

    public class Cameras
    {
        private Camera _fps;
        private Camera _tps;

        /// <summary>
        /// Starts with the first-person camera off, so the third-person view is the one shown until
        /// a switch.
        /// </summary>
        public Cameras(Camera tps, Camera fps)
        {
            _tps = tps;
            _fps = fps;
            _fps.enabled = false;
        }

        public Camera FPS { get { return _fps; } }
        public Camera TPS { get { return _tps; } }
    }

    public class Movement
    {
        public bool isWalking;
        public bool crouch;
        public bool crouching;

        public float currentTargetSpeed;
        public float speedmove = 6;
    }

    public class Ground
    {
        public Vector3 groundNormal;
        public bool previouslyGrounded;
        public bool isGrounded;

        public float originGroundCheckDistance;
        public float groundCheckDistance = 0.1f;
    }

    public class Jump
    {
        public bool jump;
        public bool jumping;
        public bool aircontrol;
        public float gravityMultiplier = 2;
        public float jumpPower = 3;

    }

    /// <summary>
    /// Speed factor by slope angle in degrees: 1 at 0°, falling to 0 at 90°.
    /// </summary>
    public AnimationCurve SlopeCurveModifier = new AnimationCurve(new Keyframe(-90.0f, 1.0f), new Keyframe(0.0f, 1.0f), new Keyframe(90.0f, 0.0f));

    private void Awake()
    {
        _scripts = new Script();

        _scripts.FPSCtrl = GetComponent<FPSControl>();
        _scripts.TPSCtrl = GetComponent<TPSControl>();

        others = new ComponentOthers();
        others.rigidBody = GetComponent<Rigidbody>();
        others.capsCollider = GetComponent<CapsuleCollider>();
        // Freezes physics rotation so collisions cannot tip the capsule over.
        others.rigidBody.constraints = RigidbodyConstraints.FreezeRotation;

        movement = new Movement();
        jump = new Jump();
        ground = new Ground();

        // Keeps the starting probe distance (0.1 by default) so it can be restored if the check
        // distance is changed.
        ground.originGroundCheckDistance = ground.groundCheckDistance;
    }

    private void Start()
    {
        // Needs an active object named exactly "Cameras(Clone)"; the third-person camera and its
        // TPSCamera are taken from its children.
        Transform parent = GameObject.Find("Cameras(Clone)").transform;
        _scripts.TPSCam = parent.GetComponentInChildren<TPSCamera>();

        Camera tps = parent.GetComponentInChildren<Camera>();
        // The first-person camera is the first Camera found under this character.
        Camera fps = this.transform.GetComponentInChildren<Camera>();

        cameras = new Cameras(tps, fps);

        _EnabledFPS(false);
    }

    private void Update()
    {
        ChangeCamera();

        //detecting jump event 
        if (Input.GetButtonDown("Jump") && !jump.jump)
            jump.jump = true;

        if (cameras.FPS.enabled){
            _scripts.FPSCtrl.RotateView();
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            Debug.Log("next");
        }
    }

    private void FixedUpdate()
    {
        CheckGroundStatus();
        Vector2 input = GetInput();

        // Holding LeftShift means running; anything else counts as walking.
        movement.isWalking = !Input.GetKey(KeyCode.LeftShift);

        // Exactly one controller receives movement each step, chosen by which camera is enabled.
        if (cameras.FPS.enabled){
            _scripts.FPSCtrl.DesiredMove(input, SlopeMultiplier(), movement.currentTargetSpeed);
            _scripts.FPSCtrl.JumpAction(input);
        }else{
            _scripts.TPSCtrl.DesiredMove(input, movement.currentTargetSpeed);
            _scripts.TPSCtrl.AddForceRigidbody(input, SlopeMultiplier(), movement.currentTargetSpeed);
        }

        PreventStandingInLowHeadroom();

        // The jump request is latched in Update because GetButtonDown is true for only one
        // rendered frame and could fall between physics steps. It is cleared here after the
        // controllers have had one step to act on it, so one press gives at most one jump attempt.
        jump.jump = false;
    }

    private void PreventStandingInLowHeadroom()
    {
        // prevent standing up in crouch-only zones
        if (!movement.crouching){
            // Probes upward from half a radius above the body. Any hit forces crouching on, and
            // nothing in this method turns it off again.
            Ray crouchRay = new Ray(others.rigidBody.position + 
                Vector3.up * others.capsCollider.radius * k_Half, Vector3.up);
            float crouchRayLength = others.capsCollider.radius * k_Half;

            if (Physics.SphereCast(crouchRay, others.capsCollider.radius * k_Half, crouchRayLength)){
                movement.crouching = true;
            }
        }
    }

    private void ChangeCamera()
    {
        // Each key acts only when its view is not already active, so repeated presses do not
        // re-run the setup.
        if (Input.GetKeyDown(KeyCode.Alpha1) && !cameras.FPS.enabled){
            _EnabledFPS(true);
            _EnabledTPS(false);

        }else if (Input.GetKeyDown(KeyCode.Alpha2) && !cameras.TPS.enabled){
            _EnabledFPS(false);
            _EnabledTPS(true);
        }
    }


    private void _RecalibrateHead()
    {
        cameras.FPS.transform.rotation = Quaternion.Euler(new Vector3(10, _scripts.FPSCtrl.transform.GetChild(0).rotation.y, 0));
    }

    private void _EnabledFPS(bool value)
    {
        cameras.FPS.enabled = value;
        cameras.FPS.GetComponent<AudioListener>().enabled = value;
        // Re-initialises mouse look against this body and the camera on every call, including when
        // disabling.
        _scripts.FPSCtrl.mouseLookat.Init(transform, cameras.FPS.transform);
        _scripts.FPSCtrl.enabled = value;
    }

    private void _EnabledTPS(bool value)
    {
        cameras.TPS.enabled = value;
        // Deactivates the whole camera object, not just the Camera component, and tells TPSCamera
        // whether to handle rotation.
        cameras.TPS.gameObject.SetActive(value);
        cameras.TPS.GetComponent<AudioListener>().enabled = value;
        _scripts.TPSCam.modeTPS = value;
        _scripts.TPSCtrl.enabled = value;
    }


    private void UpdateDesiredTargetSpeed(Vector2 input)
    {
        // With no input, the previous target speed is kept.
        if (input == Vector2.zero) return;

        movement.isWalking = !Input.GetKey(KeyCode.LeftShift);
        if (movement.isWalking){
            // Walking moves at half speed: speedmove 6 gives 3, while running gives 6.
            movement.currentTargetSpeed = movement.speedmove / 2;
        }else{
            movement.currentTargetSpeed = movement.speedmove;
        }
    }

    private Vector2 GetInput()
    {
        Vector2 input = new Vector2{
            x = Input.GetAxis("Horizontal"),
            y = Input.GetAxis("Vertical"),
        };
        // Target speed is updated as a side effect of reading input.
        UpdateDesiredTargetSpeed(input);
        return input;
    }

    private void CheckGroundStatus()
    {
        // Remembering last step's state lets the landing test below detect the change from air to
        // ground.
        ground.previouslyGrounded = ground.isGrounded;
        RaycastHit hitInfo;

        // Casts a sphere of capsule radius down from the transform. Its reach is half a radius
        // plus the check distance, which is 0.35 for radius 0.5 and distance 0.1.
        if (Physics.SphereCast(transform.position, others.capsCollider.radius, 
            Vector3.down, out hitInfo, others.capsCollider.radius / 2f + ground.groundCheckDistance)){
            ground.isGrounded = true;
            ground.groundNormal = hitInfo.normal;
        }else{
            ground.isGrounded = false;
            // When airborne the normal is treated as straight up, so SlopeMultiplier yields the
            // flat-ground factor.
            ground.groundNormal = Vector3.up;
        }
        // Landing after a jump ends the jumping state.
        if (!ground.previouslyGrounded && ground.isGrounded && jump.jumping){
            jump.jumping = false;
        }
    }

    private float SlopeMultiplier()
    {
        // Vector3.Angle is unsigned (0 to 180). A flat floor gives 0 and a factor of 1, and a
        // vertical wall gives 90 and a factor of 0.
        float angle = Vector3.Angle(ground.groundNormal, Vector3.up);
        return SlopeCurveModifier.Evaluate(angle);
    }

}
