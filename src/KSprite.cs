/*
 * Builds a quad mesh at Start and animates it as a sprite sheet. The UV space is treated as a
 * kTileX by kTileY grid. Each frame's UVs are the quad's original UVs scaled down to one cell and
 * shifted onto it. Update picks the cell from elapsed level time and kFps, and rewrites the UVs
 * only when the cell changes.
 */
using UnityEngine;

public class KSprite : MonoBehaviour
{
    public string kName = "KSprite01";
    public Material kSpriteMaterial;
    public float kSpriteWidth = 32.0f;
    public float kSpriteHeight = 32.0f;
    public float kTileX = 1;
    public float kTileY = 1;
    public float kFrameCount = 1;
    public float kFps = 25.0f;
    public KGuiPivotType kPivot;
    public KGUIQuadDirection kQuadDir;
    KGUIQuad kSpriteQuad;
    Renderer kRenderer;
    MeshFilter kMeshFilter;
    /// <summary>
    /// Keeps the quad's original UVs. The Start copy loop writes one entry per mesh UV, so the mesh
    /// must have at most four.
    /// </summary>
    Vector2 [] kMeshUV = new Vector2[4];
    // Use this for initialization
    void Start()
    {
        kRenderer = gameObject.AddComponent<MeshRenderer>();
        kMeshFilter = gameObject.AddComponent<MeshFilter>();
        if (kRenderer != null)
        {
            kRenderer.material = kSpriteMaterial;
        }
        kSpriteQuad = new KGUIQuad();
        if (kSpriteQuad != null)
        {
            kSpriteQuad.kQuadWidth = kSpriteWidth;
            kSpriteQuad.kQuadHeight = kSpriteHeight;
            kSpriteQuad.kPivot = kPivot;
            kSpriteQuad.kQuadDir = kQuadDir;
            Mesh m = kSpriteQuad.CreateMesh();
            m.name = kName;
            if (m != null)
            {
                kMeshFilter.mesh = m;
                int _leg = m.uv.Length;
                for (int i = 0; i < _leg; ++i)
                {
                    kMeshUV[i].x = kMeshFilter.mesh.uv[i].x;
                    kMeshUV[i].y = kMeshFilter.mesh.uv[i].y; 
                }
                // Shows frame 5 until the first Update, which always replaces it because
                // _lastIndex starts at -1.
                kMeshFilter.mesh.uv = GetUV(5);
                kMeshFilter.mesh.RecalculateBounds();
            }
        }
    }
    void OnDestroy()
    {
    }
    int _lastIndex = -1;
    // Update is called once per frame
    void Update()
    {
        if (kMeshFilter != null && kMeshFilter.mesh != null)
        {
            // Example: with kFps 25 and a 4 by 2 grid, 1.0 s after load gives 25 % 8 = 1.
            int _index = (int)(Time.timeSinceLevelLoad * kFps) % (int)(kTileX * kTileY);
            if (_index != _lastIndex)
            {
                kMeshFilter.mesh.uv = GetUV(_index);
                _lastIndex = _index;
            }
        }
    }
    /// <summary>
    /// Frames are counted left to right and then by row. Example: with a 4 by 2 grid, index 5 is
    /// column 1, row 1, so u starts at 0.25 and v starts at 1 - 0.5 - 0.5 = 0.
    /// </summary>
    Vector2[] GetUV(int index)
    {
        int _s = (int)(index % kTileX);
        int _v = (int)(index / kTileX);
        float _tileH = 1.0f / kTileY;
        float _uvXScale = (float)_s / kTileX;
        // Rows count from the top: row 0 starts at 1 - 1/kTileY, so the first frames come from the
        // top row of the texture.
        float _uvYScale = 1.0f - _tileH - _tileH * _v;
        Vector2[] uvTmp = new Vector2[4];
        for (int i = 0; i <uvTmp.Length; ++i)
        {
            // Each original UV in 0..1 is shrunk to the size of one cell and moved to that cell's
            // corner.
            uvTmp[i].x = _uvXScale + kMeshUV[i].x * (1.0f / kTileX);
            uvTmp[i].y = _uvYScale + kMeshUV[i].y * (1.0f / kTileY);
        }
        return uvTmp;
    }
}
