using UnityEngine;

/// <summary>
/// Holds no data or behaviour yet.
/// </summary>
public class NPC
{
    // Use this for initialization
    void Start()
    {

    }
}
