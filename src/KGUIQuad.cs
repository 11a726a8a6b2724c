using UnityEngine;


/// <summary>
/// Fiels : This class is used to create a quad mesh.
/// </summary>
public class KGUIQuad
{
	/// <summary>
	/// Field : Pivot type for the mesh being generated
	/// </summary>
	public KGuiPivotType kPivot;
	/// <summary>
	/// Field : Quad direction enumeration.
	/// </summary>
	public KGUIQuadDirection kQuadDir;
	/// <summary>
	/// Filed : Width of the quad in pixels.
	/// </summary>
	public float kQuadWidth = 32f;
	/// <summary>
	/// Field : Height of the quad in pixels.
	/// </summary>
	public float kQuadHeight = 32f;
	
	/// <summary>
	/// Method : Use this to create the mesh for quad with predefined pivot and direction. wasteful as i need to generate mesh for this alone.
	/// </summary>
	public Mesh CreateMesh()
	{
		Mesh mesh = new Mesh ();
		mesh.Clear();
		// Sizes are divided by 32, so the default 32-pixel quad is one unit on a side.
		float _width = kQuadWidth / 32f;
		float _heigh = kQuadHeight / 32f;
		
		Vector3[] vertices = getQuadVertices (_width, _heigh);
		if (vertices == null) {
			// An unknown direction returns null, so callers must check the result.
			return null;
		} else {
			mesh.vertices = vertices;
			// The vertices are read back from the mesh and shifted by the pivot offset before
			// being assigned again.
			Vector3[] verts = mesh.vertices;
			
			// The pivot offset is negative, so the chosen pivot point ends up at the origin. For
			// example, center on a 2x2 quad gives -1, -1.
			Vector2 size = getPivotTypeToValue (-(_width) *1f, -(_heigh)*1f);
			Vector3 offset = Vector3.zero;
			// The offset axes follow the same axes as the vertices that getQuadVertices builds for
			// each direction.
			if (kQuadDir == KGUIQuadDirection.X_POSITIVE) {
				offset = new Vector3 (0, size.y, size.x);
			} else if (kQuadDir == KGUIQuadDirection.X_NEGATIVE) {
				offset = new Vector3 (0, size.y, -size.x);
			} else if (kQuadDir == KGUIQuadDirection.Y_POSITIVE) {
				offset = new Vector3 (size.x, 0, size.y);
			} else if (kQuadDir == KGUIQuadDirection.Y_NEGATIVE) {
				offset = new Vector3 (size.x, 0, -size.y);
			} else if (kQuadDir == KGUIQuadDirection.Z_POSITIVE) {
				offset = new Vector3 (-size.x, size.y, 0);
			} else if (kQuadDir == KGUIQuadDirection.Z_NEGATIVE) {
				offset = new Vector3 (size.x, size.y, 0);
			}
			for (int i = 0; i < verts.Length; i++) {
				verts [i] += offset;
			}
			mesh.vertices = verts;
			mesh.RecalculateBounds();
			//create texures & backsides
			if ((kQuadDir == KGUIQuadDirection.X_POSITIVE) || (kQuadDir == KGUIQuadDirection.X_NEGATIVE)) {
				mesh.uv = new Vector2[] {
					new Vector2 (0, 1),
					new Vector2 (1, 0),
					new Vector2 (0, 0),
					new Vector2 (1, 1)
				};
			} else 
			{
				mesh.uv = new Vector2[] {
					new Vector2 (1, 0),
					new Vector2 (0, 1),
					new Vector2 (0, 0),
					new Vector2 (1, 1)
				};
			}	
			mesh.RecalculateBounds();

			// Normals must come after the vertices, because Unity requires the normals array
			// length to match the vertex count.
			CreateQuadNormal(mesh);

			mesh.RecalculateBounds();
			
			if ((kQuadDir == KGUIQuadDirection.X_POSITIVE) || (kQuadDir == KGUIQuadDirection.X_NEGATIVE)) {
				// Both triangle orders use vertex 2 (origin) and vertex 3 (far corner) as a shared
				// diagonal across the four vertices.
				mesh.triangles = new int[] { 1, 2, 0, 1, 0, 3 };
			} else {
				mesh.triangles = new int[] { 0, 2, 1, 3, 0, 1 };
			}
			mesh.RecalculateBounds ();
			return mesh;
		}		
	}
	
	/// <summary>
	/// Method : returns pivot type with given width,height
	/// </summary>
	/// <returns>The pivot type to value.</returns>
	/// <param name="width">Width.</param>
	/// <param name="height">Height.</param>
	private Vector2 getPivotTypeToValue(float width,float height)
	{
		switch(kPivot)
		{
			case KGuiPivotType.K_GUI_LEFT_BOTTOM:
				return new Vector2(0f,0f);
			case KGuiPivotType.K_GUI_LEFT_CENTER:
				// Only pivots on the left or bottom return zero for that axis. Center gives half
				// and right or top gives the full value.
				return new Vector2(0f,height/2f);
			case KGuiPivotType.K_GUI_LEFT_TOP:
				return new Vector2(0f,height);
			case KGuiPivotType.K_GUI_CENTER_BOTTOM:
				return new Vector2(width/2f,0f);
			case KGuiPivotType.K_GUI_CENTER:
				return new Vector2(width/2f,height/2f);
			case KGuiPivotType.K_GUI_CENTER_TOP:
				return new Vector2(width/2f,height);
			case KGuiPivotType.K_GUI_RIGHT_BOTTOM:
				return new Vector2(width,0f);
			case KGuiPivotType.K_GUI_RIGHT_CENTER:
				return new Vector2(width,height/2f);
			case KGuiPivotType.K_GUI_RIGHT_TOP:
				return new Vector2(width,height);
			default:
				return new Vector2(0f,0f);
		}
	}

	/// <summary>
	/// Method : Creates the normals of quad at given plane.
	/// </summary>
	/// <param name="mesh">Mesh.</param>
	private void CreateQuadNormal(Mesh mesh)
	{
		// Each of the four vertices points the same way, so a quad is flat-shaded along the
		// direction axis.
		if(kQuadDir == KGUIQuadDirection.X_POSITIVE)
		{//+X
			mesh.normals = new Vector3[]{Vector3.right, Vector3.right, Vector3.right, Vector3.right};
		}
		else if(kQuadDir == KGUIQuadDirection.X_NEGATIVE)
		{//-X
			mesh.normals = new Vector3[]{Vector3.left, Vector3.left, Vector3.left, Vector3.left};
		}
		else if(kQuadDir == KGUIQuadDirection.Y_POSITIVE)
		{//+Y
			mesh.normals = new Vector3[]{Vector3.up, Vector3.up, Vector3.up, Vector3.up};
		}
		else if(kQuadDir == KGUIQuadDirection.Y_NEGATIVE)
		{
			mesh.normals = new Vector3[]{Vector3.down, Vector3.down, Vector3.down, Vector3.down};
		}
		else if(kQuadDir == KGUIQuadDirection.Z_POSITIVE)
		{//+Z
			mesh.normals = new Vector3[]{Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward};
		}
		else if(kQuadDir == KGUIQuadDirection.Z_NEGATIVE)
		{//-Z
			mesh.normals = new Vector3[]{Vector3.back, Vector3.back, Vector3.back, Vector3.back};
		}
		mesh.RecalculateBounds();
	}
	
	/// <summary>
	/// Method : used to create quad with quad direction at given width and height.
	/// </summary>
	/// <returns>The quad vertices.</returns>
	/// <param name="widthpixels">Widthpixels.</param>
	/// <param name="heightpixels">Heightpixels.</param>
	private  Vector3[] getQuadVertices(float widthpixels,float heightpixels)
	{
		if(kQuadDir == KGUIQuadDirection.X_POSITIVE)
		{
			// The vertex order is: the height-only corner, the width-only corner, the origin, then
			// the far corner. UVs and triangles depend on this order.
			Vector3[] vertices = new Vector3[]{ new Vector3(0, (heightpixels)*1f, (widthpixels)*0f),
				new Vector3(0, (heightpixels)*0f, (widthpixels)*1f),
				new Vector3(0, (heightpixels)*0f, (widthpixels)*0f),
				new Vector3(0, (heightpixels)*1f, (widthpixels)*1f),
			};
			return vertices;
		}
		else if(kQuadDir == KGUIQuadDirection.X_NEGATIVE)
		{
			Vector3[] vertices = new Vector3[]{ new Vector3(0f, (heightpixels)*1f, -(widthpixels)*0f),
				new Vector3(0f, (heightpixels)*0f, -(widthpixels)*1f),
				new Vector3(0f, (heightpixels)*0f, -(widthpixels)*0f),
				new Vector3(0f, (heightpixels)*1f, -(widthpixels)*1f),
			};
			return vertices;
		}
		else if(kQuadDir == KGUIQuadDirection.Y_POSITIVE)
		{
			Vector3[] vertices = new Vector3[]{ new Vector3((widthpixels)*1f, 0f, (heightpixels)*0f),
				new Vector3((widthpixels)*0f, 0f, (heightpixels)*1f),
				new Vector3((widthpixels)*0f, 0f, (heightpixels)*0f),
				new Vector3((widthpixels)*1f, 0f, (heightpixels)*1f)
			};
			return vertices;
		}
		else if(kQuadDir == KGUIQuadDirection.Y_NEGATIVE)
		{
			Vector3[] vertices = new Vector3[]{ new Vector3((widthpixels)*1f, 0f, - (heightpixels)*0f),
				new Vector3((widthpixels)*0f, 0f, -(heightpixels)*1f),
				new Vector3((widthpixels)*0f, 0f, -(heightpixels)*0f),
				new Vector3((widthpixels)*1f, 0f, -(heightpixels)*1f)
			};
			return vertices;
		}
		else if(kQuadDir == KGUIQuadDirection.Z_POSITIVE)
		{
			Vector3[] vertices = new Vector3[]{ new Vector3(- (widthpixels)*1f,(heightpixels)*0f, 0f),
				new Vector3(- (widthpixels)*0f,(heightpixels)*1f, 0f),
				new Vector3(- (widthpixels)*0f,(heightpixels)*0f, 0f),
				new Vector3(- (widthpixels)*1f,(heightpixels)*1f, 0f)
			};
			return vertices;
		}
		else if(kQuadDir == KGUIQuadDirection.Z_NEGATIVE)
		{
			Vector3[] vertices = new Vector3[]{ new Vector3((widthpixels)*1f, (heightpixels)*0f, 0f),
				new Vector3((widthpixels)*0f, (heightpixels)*1f, 0f),
				new Vector3((widthpixels)*0f, (heightpixels)*0f, 0f),
				new Vector3((widthpixels)*1f, (heightpixels)*1f, 0f)
			};
			return vertices;
		}
		// Any direction not listed here returns null, and CreateMesh then returns null too.
		return null;
	}
}
