/*
 * On Awake, moves this object to the world point that the camera tagged kGuiCameraTag maps from
 * viewport coordinates (kX, kY) at depth kDepth. Update does nothing.
 */
using UnityEngine;

public class KGUIViewportAlign : MonoBehaviour
{
    public float kX = 256;
    public float kY = 256;
    public float kDepth = 0;
    public string kGuiCameraTag = "GUICAMERA";
    Camera kGuiCamera = null;
    Vector3 kPosition = Vector3.zero;
    void Awake()
    {
        GameObject go = GameObject.FindWithTag(kGuiCameraTag);
        kGuiCamera = go.GetComponent<Camera>();
        if (kGuiCamera != null)
        {
            kPosition = kGuiCamera.ViewportToWorldPoint(new Vector3(kX, kY, kDepth));
            transform.position = kPosition;
        }

    }
    void Update()
    {

    }
}
