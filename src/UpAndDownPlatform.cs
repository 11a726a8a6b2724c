using UnityEngine;

[AddComponentMenu("Platform/UpAndDown")]
public class UpAndDownPlatform : Platform
{
		public float	maxHeight;
		public float	minHeight;
		public float	speed;
 
		protected override void DoStart ()
		{
			// A negative speed starts the platform moving down. speed is then kept as a magnitude
			// so DoUpdate can flip the direction.
			if (speed < 0) {
			    velocity = new Vector3 (0, speed, 0);
				speed = speed * -1;
			}
			else {
				velocity = new Vector3 (0, speed, 0);
			}
		}
		
		protected override void DoUpdate ()
		{
				// At either bound the position is clamped to that bound and the direction is set
				// away from it.
				if (myTransform.position.y >= maxHeight) {
						myTransform.position = new Vector3 (myTransform.position.x, maxHeight, myTransform.position.z);
						velocity = new Vector3(0,speed*-1.0f,0);
				}
				else if (myTransform.position.y <=  minHeight) {
						myTransform.position = new Vector3 (myTransform.position.x, minHeight, myTransform.position.z);
						velocity = new Vector3(0,speed,0);
				}
				
		}
		
		public override Transform ParentOnStand(RaycastCharacterController character)
		{
			//anything standing on top becomes a child of this platform.  Only affects colliders
			//that pass their DoAction call to this platform.
			return myTransform;
		}
}
