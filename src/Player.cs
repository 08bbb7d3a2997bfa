using UnityEngine;

/// <summary>
/// Class handling the player. Animations controls, appearance, movements, etc...
/// </summary>
public class Player : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Getters
    [SerializeField] private float _jump;
    public float Jump { get { return _jump; } set { _jump = value; } }

    private Renderer[] _appearance;
    #endregion
    #region Calls_Functions
    /// <summary>
    /// Call this function for activate/deactivate (player/entity) scripts for controls.
    /// </summary>
    public void OnControl()
    {
        bool active = false;
        // Only the entity with id 1 is driven by the user. Every other spawned body has its
        // cameras, listeners and controls turned off, which leaves a single active AudioListener.
        if (GetComponent<Entity>().Id == 1) { active = true; }
        foreach (Camera cam in GetComponentsInChildren<Camera>()) { cam.enabled = active; }
        foreach (AudioListener listener in GetComponentsInChildren<AudioListener>()) { listener.enabled = active; }
        GetComponentInChildren<Controls>().enabled = active;
        GetComponentInChildren<FPSControl>().enabled = active;
        GetComponentInChildren<TPSControl>().enabled = active;
    }
    #endregion
}
