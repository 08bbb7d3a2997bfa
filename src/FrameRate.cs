/*
 * Shows frame time and frame rate in the first child's Text. Both are smoothed by moving the
 * average a tenth of the way toward each frame's delta.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameRate : MonoBehaviour
{
    private float deltaTime = 0f;
    // Update is called once per frame
    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float miliSec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        transform.GetChild(0).GetComponent<Text>().text = string.Format("{0:0.0} ms ({1:0.} fps)", miliSec, fps);
    }
}
