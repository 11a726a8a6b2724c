using UnityEngine;

public sealed class KHomingMissile : KAmmunition {

		private Transform kTarget;
	
		public override void OnCreate ()
		{
		}
		
		public override void OnStart ()
		{
			// Homes on the shooter's cat, the target of the turrets that launch it.
			KBotCat cat = FindObjectOfType(typeof(KBotCat)) as KBotCat;
			if(cat != null) {
				SetTarget(cat.kTransform);
			}
		}
		
		public override void OnMove ()
		{
			// Translate is local, so velocity follows the turned heading.
			kTransform.Translate(kVelocity * Time.deltaTime);
			Vector3 tt_ToDirct= kTarget.position - kTransform.position;
			Quaternion to = Quaternion.LookRotation( tt_ToDirct);
			// Turns a fraction 1.1 × deltaTime toward the target each frame.
			kTransform.rotation = Quaternion.Slerp(kTransform.rotation, to, Time.deltaTime * 1.1f);
		}
		
		public void SetTarget(Transform target)
		{
			kTarget = target;
		}
}
