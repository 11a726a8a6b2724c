using UnityEngine;

[AddComponentMenu("Briridex/Brick")]
public class Brick : Platform {

	public ParticleSystem particles;
	public BoxCollider myCollider;
    public MeshRenderer myRenderer;

    public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
    {
	  //there is no direction because we don't want fueled action when we touch the brick
	  if(collider.direction == RC_Direction.NONE){
         // Breaking only hides the brick and disables its collider; the object stays in the scene.
         particles.Play();
	     myCollider.enabled = false;
	     myRenderer.enabled = false;
	  }
    }
}
