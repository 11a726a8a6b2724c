/*
 * Combines pooling with a state machine and legacy Animation helpers. Init creates a
 * TalreLorEntityFSM, subscribes OnStateChaged to its change event, registers each
 * TalreLorEntityState on this same GameObject, calls its OnCreate, and then enters kInitState.
 * Update ticks the current state each frame, so Init must have run before the first Update. The
 * animation wrappers forward to kAnimationComponent and do nothing, or return a fallback, when it
 * is null.
 */
using UnityEngine;

public abstract class KPooledStateGameEntity : KPooledGameEntity {
    /// <summary>
    /// Created by Init and null until then, so ChangeState and Update need Init to have run first.
    /// </summary>
    TalreLorEntityFSM kEntityStateMachine;
    public TalreLorEntityState kInitState;
    /// <summary>
    /// Shared target of the animation wrappers; null turns them into no-ops.
    /// </summary>
    protected Animation kAnimationComponent;
    
    public abstract void OnStateChaged(TalreLorEntityState state);

    protected KPooledStateGameEntity() { 
        
    }
    
    public virtual void Awake() {
        base.Awake();
    }
    
    public virtual void Start() { 
        base.Start();
    }

    public virtual void Update() { 
        kEntityStateMachine.OnUpdate();
    }

    public override void Init() {
        kEntityStateMachine = new TalreLorEntityFSM(this);
        kEntityStateMachine.kOnStateChange += OnStateChaged;

        // GetComponents looks only at this GameObject, not its children.
        TalreLorEntityState[] states = GetComponents<TalreLorEntityState>();
        foreach(TalreLorEntityState state in states) {
            if (state != null) {
                // The machine keys states by kName and keeps the first one for a repeated name,
                // but OnCreate is still called on every state found.
                kEntityStateMachine.AddState(state);
                state.OnCreate(this);
            }
        }
            
        // Entered only after every state is registered and created, so the initial OnStart runs
        // with the full set in place.
        if (kInitState != null) {
            kEntityStateMachine.ChangeState(kInitState);
        }
    }
    
    public void ChangeState(string name) {
        kEntityStateMachine.ChangeState(name);
    }
    
    public void ChangeState(TalreLorEntityState state) {
        kEntityStateMachine.ChangeState(state);
    }

    public void Play(string name) {
        if (kAnimationComponent != null) {
            kAnimationComponent.Play(name);
        }
    }

    public void CrossFade(string name) {
        if (kAnimationComponent != null) {
            kAnimationComponent.CrossFade(name);
        }
    }

    public void CrossFadeQueued(string name) {
        if (kAnimationComponent != null) {
            kAnimationComponent.CrossFadeQueued(name);
        }
    }
	
    public void CrossFade(string name, float fadelength) {
        if (kAnimationComponent != null) {
            kAnimationComponent.CrossFade(name, fadelength);
        }
    }

    public void CrossFadeQueued(string name, float fadelength) {
        if (kAnimationComponent != null) {
            kAnimationComponent.CrossFadeQueued(name, fadelength);
        }
    }

    public void CrossFade(string name, float fadelength, PlayMode mode) {
        if (kAnimationComponent != null) {
            kAnimationComponent.CrossFade(name, fadelength, mode);
        }
    }

    public void CrossFadeQueued(string name, float fadelength, QueueMode queue) {
        if (kAnimationComponent != null) {
            kAnimationComponent.CrossFadeQueued(name, fadelength, queue);
        }
    }

    /// <summary>
    /// name must be a clip on the component; with no component the length is 0.
    /// </summary>
    public float GetLengthOfTheAnimation(string name) {
        if (kAnimationComponent != null) {
            AnimationState animstate = kAnimationComponent[name];
            return animstate.length;
        }
        
        return 0.0f;
    }

    public void SetSpeed(string name, float speed) {
        if (kAnimationComponent != null) {
            AnimationState animstate = kAnimationComponent[name];
            animstate.speed = speed;
        }
    }
    
    /// <summary>
    /// With no component this returns 1, the normal playback speed.
    /// </summary>
    public float GetSpeed(string name) {
        if (kAnimationComponent != null) {
            AnimationState animstate = kAnimationComponent[name];
            return animstate.speed;
        }
        
        return 1.0f;
    }

    public AnimationState GetAnimationState(string name) {
        if (kAnimationComponent != null) {
            AnimationState animstate = kAnimationComponent[name];
            return animstate;
        }
        
        return null;
    }
} 
