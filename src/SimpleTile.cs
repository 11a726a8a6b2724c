/*
 * On Start, remaps the UVs of this object's mesh so it shows one cell of a texture grid: column
 * xPos of xCount and row yPos of yCount.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class SimpleTile : MonoBehaviour
{

		public int xPos;
		public int yPos;
		public int xCount;
		public int yCount;
 
		// Use this for initialization
		void Start ()
		{
				UpdateMesh ();
		}
		
		void UpdateMesh ()
		{  
                MeshFilter filter = GetComponent<MeshFilter>();
               
                Vector2[] uvs = new Vector2[filter.mesh.uv.Length];
               
                for (int i = 0; i < filter.mesh.uv.Length; i++)
                {
				Vector2 uv = filter.mesh.uv[i];
               
                        // Only components exactly 0 or 1 are remapped, and others pass through
                        // unchanged; for example, xPos 2 with xCount 4 maps u 0 to 0.5 and u 1 to
                        // 0.75.
                        if (uv.x == 0){
                                uv.x = (float)xPos / xCount;
                        }else if (uv.x == 1){
                                uv.x = (((float)xPos) + 1f) / (float)xCount;
                        }

                        if (uv.y == 0){
                                uv.y = (float)yPos / (float)yCount;
                        }else if (uv.y == 1){
                                uv.y = (((float)yPos) + 1f) / (float)yCount;
                        }
               
                        uvs[i] =  uv;
                }
               
                // mesh.uv returns a copy, so the whole array has to be assigned back for the
                // change to take effect.
                filter.mesh.uv = uvs;
        }
}
