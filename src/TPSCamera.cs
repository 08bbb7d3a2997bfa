/*
 * A third-person camera rig that follows a target and turns with the mouse. This object is the rig
 * and turns around Y, its child pivot tilts around X, and the camera sits under the pivot.
 * FixedUpdate moves the rig toward the target and searches again for the tagged object with Entity
 * Id 1 whenever the target is missing or inactive. Update applies mouse rotation only while
 * modeTPS is set, which the character controller toggles. Cursor locking follows hideCursor and is
 * released when the component is disabled.
 */
using UnityEngine;

public class TPSCamera : MonoBehaviour
{
    public bool hideCursor;
    public bool modeTPS = true;

    [SerializeField] private float _smoothTurn = .1f;
    /// <summary>
    /// Pitch limits in degrees: the pivot can tilt from -45 (the min is negated) up to 75.
    /// </summary>
    [SerializeField] private float _pivotRotXMas = 75f, _pivotRotXMin = 45f;
    [SerializeField] private float _speedFollow = 1f;
    [Range (0, 10)][SerializeField] private float _speedTurnCam = 1.5f;

    private Transform _camera;
    private Transform _pivot;
    private Vector3 _pivotVec;
    private Quaternion _pivotQuat;
    private float _pivotRotX;
    private Quaternion _rigQuat;
    private float _rigRotY;
    Transform _target;
    private bool _reinit;

    private void Awake()
    {
        _camera = GetComponentInChildren<Camera>().transform;
        // The pivot is the camera's direct parent.
        _pivot = _camera.parent;
        Cursor.lockState = hideCursor ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !hideCursor;

        // The pivot's starting Y and Z angles are kept and reused with every new pitch.
        _pivotVec = _pivot.rotation.eulerAngles;
        _pivotQuat = _pivot.transform.localRotation;
        _rigQuat = transform.localRotation;
	}

	// Use this for initialization
	void Start () {
        
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
        foreach(GameObject o in objs)
        {
            if (o.GetComponent<Entity>().Id == 1)
            {
                // Follow speed is derived from the target's move speed, so a speed of 5 gives 2.
                _speedFollow = o.GetComponent<Entity>().stats.SpeedMove / 2.5f;
                _target = o.transform;
                break;
            }
        }

    }

    public void InitCam(Transform player){
        _speedFollow = player.GetComponent<Entity>().stats.SpeedMove / 2.5f;
        _target = player;
        // Also aligns the rig's yaw with the player's facing.
        _rigRotY = _target.transform.rotation.eulerAngles.y;
    }

    private void OnDisable()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    private void Reinit(){
        // Runs once per entry into third-person mode: yaw snaps to the target's facing and pitch
        // resets to level. Update clears the flag whenever the mode is off.
        if (!_reinit){
            _rigRotY = _target.transform.rotation.eulerAngles.y;
            _pivotRotX = 0;
            _reinit = true;
        }
    }

    private void Update(){
        if (modeTPS){
            Reinit();
            HandleRotationMovement();
            // Releasing the left mouse button re-locks and hides the cursor.
            if (hideCursor && Input.GetMouseButtonUp(0)){
                Cursor.lockState = hideCursor ? CursorLockMode.Locked : CursorLockMode.None;
                Cursor.visible = !hideCursor;
            }
        }else{
            _reinit = false;
        } 
    }

    private void FixedUpdate()
    {
        //if our target (player) don't exist no more we find him
        if (_target == null || !_target.gameObject.activeSelf)
        {
            // Takes the first tagged object whose Entity Id is 1; every tagged object must carry
            // an Entity.
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject o in objs)
            {
                if (o.GetComponent<Entity>().Id == 1)
                {
                    _target = o.transform;
                    break;
                }
            }
        }

        FollowTarget(Time.deltaTime);
    }

    private void FollowTarget(float deltaTime){
        if (_target == null) return;
        // Called from FixedUpdate, where Time.deltaTime is the fixed step. At 0.02 s and speed 2,
        // the rig closes 4% of the remaining gap each step, so it eases in rather than snapping.
        transform.position = Vector3.Lerp(transform.position, _target.position, Time.deltaTime * _speedFollow);
    }

    private void HandleRotationMovement(){
        // Skips rotation while the game is paused through a timeScale of 0.
        if (Time.timeScale < float.Epsilon) return;

        var horizontal = Input.GetAxis("Mouse X");
        var vertical = Input.GetAxis("Mouse Y");

        // Yaw accumulates without bounds, while pitch is clamped.
        _rigRotY += horizontal * _speedTurnCam;
        _rigQuat = Quaternion.Euler(0, _rigRotY, 0);

        _pivotRotX -= vertical * _speedTurnCam;
        _pivotRotX = Mathf.Clamp(_pivotRotX, -_pivotRotXMin, _pivotRotXMas);
        _pivotQuat = Quaternion.Euler(_pivotRotX, _pivotVec.y, _pivotVec.z);

        // A positive _smoothTurn eases toward the target rotations; zero or less applies them at
        // once.
        if (_smoothTurn > 0){
            _pivot.localRotation = Quaternion.Slerp(_pivot.localRotation, _pivotQuat, _smoothTurn * Time.deltaTime);
            transform.localRotation = Quaternion.Slerp(transform.localRotation, _rigQuat, _smoothTurn * Time.deltaTime);
        }else{
            _pivot.localRotation = _pivotQuat;
            transform.localRotation = _rigQuat;
        }
    }
}
