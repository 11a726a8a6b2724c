/*
 * Wraps the object's Unity Camera, fetching it on first use and caching it, and gives the visible
 * area in world units from the orthographic size and screen pixels. If kAutoSizeFix is set, Init
 * rescales the orthographic size for the screen's aspect ratio. The editor gizmo draws the visible
 * area as a yellow box.
 */
using UnityEngine;

public sealed class KCamera : KBaseBehaviourComponent
{
    private float kOrthoSizeOnAwake = 1.0f;
    public bool kIsPortrait = true;
    public bool kAutoSizeFix = false;
    private Camera kInternalCamera;
    private Rect kCameraRect;
    public float kOrthoCameraSize
    {
        get
        {
            // Reduces to Screen.height / 64 whatever the width; a 1280-pixel-high screen gives 20.
            return (Screen.width) / ((float)Screen.width / (float)Screen.height * 2f * 32);
        }
    }
    public float kCameraWidthInWorldUnit
    {
        get
        {
            // World units per pixel: a size of 5 over 1000 pixel rows gives 0.01, so a
            // 1600-pixel-wide screen spans 16 units.
            float factor = kCamera.orthographicSize * 2 / kCamera.pixelHeight;
            return factor * Screen.width;
        }
    }
    public float kCameraHeightInWorldUnit
    {
        get
        {
            float factor = kCamera.orthographicSize * 2 / kCamera.pixelHeight;
            return factor * Screen.height;
        }
    }
    public Camera kCamera
    {
        get
        {
            // Unity's null check on the cached component, so the lookup is repeated if the cache
            // is empty or the Camera was destroyed.
            if (kInternalCamera == null)
            {
                kInternalCamera = GetComponent<Camera>();
            }
            return kInternalCamera;
        }
    }
    public override void Awake()
    {
        base.Awake();
    }
    public override void Start()
    {
    }
    public override void Init()
    {
        base.Init();
        // Reads the size the camera has when Init runs; the fix below scales from it, so a second
        // Init call scales an already scaled size again.
        kOrthoSizeOnAwake = kCamera.orthographicSize;
        if (kAutoSizeFix)
        {
            if (kIsPortrait)
            {
                // Portrait example: size 5 on a 1080x1920 screen gives 5 × 1.778 / 1.5 ≈ 5.93.
                float fixedsize = kOrthoSizeOnAwake * ((float)Screen.height / Screen.width) / 1.5f;
                kCamera.orthographicSize = fixedsize;
            }
            else
            {
                // Uses width over height instead, so size 5 on a 1920x1080 screen also becomes
                // about 5.93.
                float fixedsize = kOrthoSizeOnAwake * ((float)Screen.width / Screen.height) / 1.5f;
                kCamera.orthographicSize = fixedsize;
            }
        }
    }
    public override void Update()
    {
        base.Update();
    }
    public Camera GetCamera()
    {
        return kCamera;
    }

    void OnDrawGizmos()
    {
        OnDrawCamera();
    }

    void OnDrawCamera()
    {
        Gizmos.color = Color.yellow;
        // Centred on the camera and one unit deep, sized by the two world-unit properties.
        Gizmos.DrawWireCube(transform.position, new Vector3(kCameraWidthInWorldUnit, kCameraHeightInWorldUnit, 1));
    }
}
