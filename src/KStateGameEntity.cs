/*
 * Drives an entity through a TalreLorEntityFSM and wraps a legacy Animation component. Init
 * creates the machine, subscribes the abstract OnStateChaged to its change event, and registers
 * every TalreLorEntityState found on this object or its children, calling OnCreate on each. Start
 * then enters kInitState, and Update ticks the current state each frame. Init therefore has to run
 * before Start, for example through kIsInitOnAwake, because Start and Update use the machine it
 * creates. The animation helpers forward to kAnimationComponent and do nothing, or return
 * fallbacks, when it is null.
 */
using UnityEngine;

public abstract class KStateGameEntity : TalreLorEntity {
    /// <summary>
    /// Created in Init. Start, Update and ChangeState all use it, so Init has to come before Start.
    /// </summary>
    TalreLorEntityFSM kEntityStateMachine;
    public TalreLorEntityState kInitState;
    protected Animation kAnimationComponent;
    
    public abstract void OnStateChaged(TalreLorEntityState state);

    protected KStateGameEntity() { 
        
    }
    
    public virtual void Awake() {
        base.Awake();
    }
    
    public virtual void Start() { 
        base.Start();
        
        // The initial state is entered at Start. By then each object's Awake, and any Init run
        // from it, has finished.
        if (kInitState != null) {
            kEntityStateMachine.ChangeState(kInitState);
        }
    }

    public virtual void Update() { 
        kEntityStateMachine.OnUpdate();
    }

    /// <summary>
    /// Unlike the pooled variant, this does not enter kInitState; Start does.
    /// </summary>
    public override void Init() {
        kEntityStateMachine = new TalreLorEntityFSM(this);
        kEntityStateMachine.kOnStateChange += OnStateChaged;
         
        // Searches this object and its active children, so states may sit on child GameObjects.
        TalreLorEntityState[] states = GetGameEntityStates();
        foreach(TalreLorEntityState state in states) {
            if (state != null) {
                kEntityStateMachine.AddState(state);
                state.OnCreate(this);
            }
        }
    }
    
    public void ChangeState(string name) {
        kEntityStateMachine.ChangeState(name);
    }
    
    public void ChangeState(TalreLorEntityState state) {
        kEntityStateMachine.ChangeState(state);
    }

    /// <summary>
    /// Passing true gives the state that was active before the last change, or null if there has
    /// been only one change.
    /// </summary>
    public TalreLorEntityState GetState(bool isprevious = false) {
        return kEntityStateMachine.GetState(isprevious);
    }

    /// <summary>
    /// Searches child components directly, not the machine. It returns the first matching component
    /// whether or not it was registered.
    /// </summary>
    public T GetState<T>() where T:TalreLorEntityState {
        return GetComponentInChildren<T>();
    }

    protected TalreLorEntityState[] GetGameEntityStates() {
        return GetComponentsInChildren<TalreLorEntityState>();
    }

    public void Play(string name) {
        if (kAnimationComponent != null) {
            kAnimationComponent.Play(name);
        }
    }

    /// <summary>
    /// Stops every animation on the component.
    /// </summary>
    public void Stop() {
        if (kAnimationComponent != null) {
            kAnimationComponent.Stop();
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
    /// name must be a clip on the component; the result is 0 when there is no component.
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

    /// <summary>
    /// Adds an event at frame / fps seconds into the named clip; for example, frame 15 at the
    /// default 30 fps fires 0.5 s in. Each call appends another event, so repeating it makes the
    /// function fire more than once.
    /// </summary>
    public void AddEvent(string name, string functionname, int frame, float fps = 30f) {
        if (kAnimationComponent != null) {
            AnimationEvent animationevent = new AnimationEvent();
            // RequireReceiver makes Unity log an error when no component on the object has a
            // method called functionname.
            animationevent.messageOptions = SendMessageOptions.RequireReceiver;
            animationevent.time = frame / fps;
            animationevent.functionName = functionname;

            kAnimationComponent.GetClip(name).AddEvent(animationevent);
        }
    }

    /// <summary>
    /// Same timing as the first overload, with parameter passed as the event's int argument.
    /// </summary>
    public void AddEvent(string name, string functionname, int frame, int parameter, float fps = 30f) {
        if (kAnimationComponent != null) {
            AnimationEvent animationevent = new AnimationEvent();
            animationevent.messageOptions = SendMessageOptions.RequireReceiver;
            animationevent.time = frame / fps;
            animationevent.functionName = functionname;
            animationevent.intParameter = parameter;

            kAnimationComponent.GetClip(name).AddEvent(animationevent);
        }
    }

    /// <summary>
    /// Same timing as the first overload, with parameter passed as the event's string argument.
    /// </summary>
    public void AddEvent(string name, string functionname, int frame, string parameter, float fps = 30f) {
        if (kAnimationComponent != null) {
            AnimationEvent animationevent = new AnimationEvent();
            animationevent.messageOptions = SendMessageOptions.RequireReceiver;
            animationevent.time = frame / fps;
            animationevent.functionName = functionname;
            animationevent.stringParameter = parameter;
            
            kAnimationComponent.GetClip(name).AddEvent(animationevent);
        }
    }
} 
