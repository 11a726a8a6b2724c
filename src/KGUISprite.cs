/*
 * Builds a quad mesh at startup and animates it as a sprite sheet by swapping its UVs. Start adds
 * a renderer and a mesh filter, builds the quad from the size, pivot and direction settings, saves
 * its base UVs and shows frame 5. Update then picks a frame from the time since level load and
 * kFps, and rewrites the UVs only when the frame changes. GetUV shrinks the base UVs to one tile
 * of a kTileX by kTileY grid and shifts them to the chosen tile.
 */
using UnityEngine;

public class KGUISprite : KGUIElement
{	
	
	
	/* Calvarix SDK Properties */
	public Material kSpriteMaterial;
	public KGuiPivotType kPivot;
	public KGUIQuadDirection kQuadDir;
	
	/* Internal Properties */
	private KGUIQuad kSpriteQuad;
	private Renderer kRenderer;
	private MeshFilter kMeshFilter;
	
	/* Sprite Properties */
	public float kSpriteWidth = 32f, kSpriteHeight = 32f;
	public float kTileX = 1f, kTileY = 1f;
	public float kFrameCount = 1f;
	public float kFps = 25f;
	/// <summary>
	/// Holds four base UVs, so the copy in Start needs a mesh with no more than four UVs.
	/// </summary>
	private Vector2[] kMeshUV = new Vector2[4];
	
	
	void Start(){
	
		kRenderer = gameObject.AddComponent<MeshRenderer>();
            kMeshFilter = gameObject.AddComponent<MeshFilter>();
		
		if(kRenderer != null){
	                kRenderer.material = kSpriteMaterial;
            	}
		
		kSpriteQuad = new KGUIQuad();
		
		if(kSpriteQuad != null){
			
	                kSpriteQuad.kQuadWidth = kSpriteWidth;
			kSpriteQuad.kQuadHeight = kSpriteHeight;
			kSpriteQuad.kPivot = kPivot;
			kSpriteQuad.kQuadDir = kQuadDir;
			
	                Mesh meshStore = kSpriteQuad.CreateMesh();
			meshStore.name = kName;
		
        	if(meshStore != null){
				
                	kMeshFilter.mesh = meshStore;
			 	
				// Saves the generated UVs before they are overwritten, so every frame is computed
				// from the untouched quad.
				int n = meshStore.uv.Length;
	                	for (var i = 0; i < n; i++) {
                    			kMeshUV[i].x = kMeshFilter.mesh.uv[i].x;
                    			kMeshUV[i].y = kMeshFilter.mesh.uv[i].y;
                		}
				
	                	// Frame 5 stays on screen until the first Update replaces it.
	                	kMeshFilter.mesh.uv =  GetUV(5);
				kMeshFilter.mesh.RecalculateBounds();
			}
		}

	}
	
	void OnDestroy(){
	
	}
	
	void Update(){
	
		// For example, a 2x2 grid at 25 fps after 0.5 s gives (int)12.5 = 12, and 12 % 4 = 0.
		if(kMeshFilter != null && kMeshFilter.mesh != null){
                	// Calculate index
                	int index = (int)(Time.timeSinceLevelLoad * kFps) % (int)(kTileX*kTileY);
                
                	// repeat when exhausting all frames
                	if(index != _lastIndex)
				{
                    			kMeshFilter.mesh.uv =  GetUV(index);
					// Stored so the UVs are reassigned only when the frame changes.
					_lastIndex = index;
				}
		}
	}
	
    	/// <summary>
    	/// A computed frame is never negative, so -1 makes the first Update always write UVs.
    	/// </summary>
    	private int _lastIndex = -1;
    
	private Vector2[] GetUV(int index){
                
		// Split into horizontal and vertical index
		var uIndex = (int)(index % kTileX);
		// Frames are laid out row by row; with kTileX 4, frame 6 is column 2 of row 1.
		var vIndex = (int)(index / kTileX);

		// Build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		float v = 1.0f/kTileY;
		// Rows are counted from the top; with kTileY 4, v is 0.25 and row 1 starts at 1 - 0.25 -
		// 0.25 = 0.5.
		var offset = new Vector2((float)uIndex/kTileX, 1.0f - v - v*vIndex);

		// resize to 1/size
		var newUvs = new Vector2[4];
		for(int i=0;i < newUvs.Length;i++){
			// Scales each base UV by the tile size and adds the tile's offset.
			newUvs[i].x = offset.x + kMeshUV[i].x*(1.0f/kTileX);
			newUvs[i].y = offset.y + kMeshUV[i].y*(1.0f/kTileY);
		}
	
       		return newUvs;

	}
}
