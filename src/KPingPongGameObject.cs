/*
 * Bobs the object vertically around where it started, with x and z fixed at their start values.
 */
using UnityEngine;

public class KPingPongGameObject : MonoBehaviour
{

    private Transform kTransform;
    public float kPingPangValue = 1.0f;

    public float kSpeed = 1.0f;

    private float kTime = 0.1f;

    private Vector3 kStartPosition = Vector3.zero;

    private Vector3 kPingPongPosition = Vector3.zero;


    #region unityBehaviour

    void Start()
    {
        kTransform = transform;
        kStartPosition = kTransform.position;
        kTime = 0.0f;
    }

    void Update()
    {
        kTime += kSpeed * Time.deltaTime;
        // PingPong over 2 × kPingPangValue, shifted so the offset swings from +value to -value.
        // With value 1 and speed 1, the offset is +1 at 0 s, 0 at 1 s, -1 at 2 s and +1 again at 4
        // s.
        kPingPongPosition.y = kPingPangValue - Mathf.PingPong(kTime, 2.0f * kPingPangValue);
        kTransform.position = (kStartPosition + kPingPongPosition);
    }

    #endregion

}
