/*
 * Reads the arrow keys and Space every frame into the inherited x, y and jump fields.
 */
using UnityEngine;

public class SimpleCharacterInput : RaycastCharacterInput
{
		public float xFactor = 1f;
		
		void Update()
		{
                // Every field is cleared first, so a released key reads as zero or false this
                // frame.
                jumpButtonHeld = false;
                jumpButtonDown = false;

                y = 0;
				x = 0;
				
				// Right wins when both right and left are held, and up likewise wins over down.
				if (Input.GetKey("right"))
				{
                x = xFactor;
				}
				else if (Input.GetKey("left"))
				{
                x = -(xFactor);
				}
				
				if (Input.GetKey("up"))
				{
					y = 1;
				}
				else if (Input.GetKey("down"))
				{
					y = -1;
				}

				if (Input.GetKey(KeyCode.Space))
				{
					jumpButtonHeld = true;

               		// jumpButtonDown is true only on the frame Space goes down, while
               		// jumpButtonHeld stays true for as long as it is held.
               		if (Input.GetKeyDown(KeyCode.Space))
                    {
                         jumpButtonDown = true;
                	}
                    else
                    {
                   		 jumpButtonDown = false;
                	}
                }
                else
                {
                  	jumpButtonDown = false;
                }
		}
}
