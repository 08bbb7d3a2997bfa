using UnityEngine;

/// <summary>
/// Turns a character around Y and its camera around X from the mouse, with the pitch clamped.
/// </summary>
[System.Serializable]
public class MouseLook
{
    public float xSensitivity = 2f;
    public float ySensitivity = 2f;
    /// <summary>
    /// Pitch limits in degrees from the starting view, negative looking up.
    /// </summary>
    public float minimumX = -80f, maximumX = 80f;

    private Quaternion _characterRot, _cameraRot;
    private float _yaw, _pitch;

    /// <summary>
    /// Keeps the starting rotations, from which the mouse then turns.
    /// </summary>
    public void Init(Transform character, Transform camera)
    {
        _characterRot = character.localRotation;
        _cameraRot = camera.localRotation;
        _yaw = 0f;
        _pitch = 0f;
    }

    public void LookRotation(Transform character, Transform camera)
    {
        _yaw += Input.GetAxis("Mouse X") * xSensitivity;
        _pitch = Mathf.Clamp(_pitch - Input.GetAxis("Mouse Y") * ySensitivity, minimumX, maximumX);
        character.localRotation = _characterRot * Quaternion.Euler(0f, _yaw, 0f);
        camera.localRotation = _cameraRot * Quaternion.Euler(_pitch, 0f, 0f);
    }
}
