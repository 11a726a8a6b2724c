/*
 * Abstract timing base for scalers; Start picks the first phase, and subclasses do the per-frame
 * work in Update.
 */
using UnityEngine;

public abstract class KEntityScaler : MonoBehaviour {
	public float kDuration = 1;
	public float kWaitTime = 1;	
	public float kMinimumLength = 1;
	public float kMaximumLength = 1;
	public float kStartTime     = 0;
	public bool kIsLoop = false;

	protected float kLength = 1;
	protected float kTime = 1;
	protected float t = 0;
	protected bool IsWait = false;
	
	public virtual void Awake() {

	}
	
	public virtual void Start() {
		t = 0;
		// A positive kStartTime begins with a wait of that length; otherwise kDuration starts at
		// once.
		if (kStartTime > 0) {
			this.kTime = kStartTime;
			this.IsWait = true;
		} else {
			this.kTime = kDuration;
			this.IsWait = false;
		}
	}
	
	public virtual void Update() {

	}
}
