/*
 * Player character whose velocity comes from an attached RaycastCharacterController, or zero when
 * none is attached; on wake it runs the base setup, then finds its animation and controller.
 */
using UnityEngine;

public class KSimpleSpy : KBasePlayer {
	protected RaycastCharacterController kCharcaterController;
	
	public override Vector3 kVelocity {
		get {
			if(kCharcaterController != null) { 
				return kCharcaterController.Velocity;
			}
			
			return Vector3.zero;
		}
	}
	
	public override void Awake() {
        // In Unity, -1 lets the platform use its default frame rate.
        Application.targetFrameRate = -1;
		
		base.Awake();
		 
		kAnimationComponent = GetComponentInChildren<Animation>();
		kCharcaterController = GetComponent<RaycastCharacterController>();
	}
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update() {
		base.Update();
	}
	
	public override void OnStateChaged (TalreLorEntityState state) {
		
	}
}
