/*
 * Concrete base behaviour for entities. Awake first gathers child GameObjects when kIsChilds is
 * set, then calls Init if kIsInitOnAwake is set. Destroy removes the GameObject through Unity's
 * Object.Destroy. The timed form waits in a coroutine before calling the virtual Destroy, so
 * subclasses decide what destroying means. Unity physics and visibility messages arrive through
 * empty virtual hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class TalreLorEntity : KBaseEntity {
    /// <summary>
    /// Filled by InitGameEntity. It includes this object itself, since GetComponentsInChildren also
    /// returns the root's own Transform.
    /// </summary>
    GameObject[] kChildGameObjects;
    
    protected TalreLorEntity() { 
        
    }
    
    public virtual void Awake() {
        base.Awake();

        InitGameEntity ();
        if (kIsInitOnAwake) {
            Init();
        }
    }

    public virtual void Start() { 
        
    }
    
    public virtual void Update() { 
        
    }

    public override void Init() {
    }
    
    public override void Destroy() {
        // Resolves to UnityEngine.Object.Destroy because neither Destroy overload here takes a
        // GameObject.
        Destroy(gameObject);
    }
    
    public override void Destroy(float dt) {
        StartCoroutine(DestroyCoroutine(dt));
    }

    public override void SetActive(bool state, bool recursively = false) {
        // The recursive form does nothing unless children were gathered on Awake. It touches the
        // children only when the root's state actually changes.
        if (recursively) {
            if (kChildGameObjects != null) {
                if (gameObject.active != state) {
                    gameObject.active = state;
                    for (int i = 0; i < kChildGameObjects.Length; i++) {
                        kChildGameObjects[i].active = state;
                    }
                }
            }
        } else {
            gameObject.active = state;
        }
    }

    void InitGameEntity() {
        if (kIsChilds) {
            // GetComponentsInChildren skips inactive children, so objects inactive at Awake are
            // not recorded.
            Transform[] transforms  = gameObject.GetComponentsInChildren<Transform>();

            kChildGameObjects = null;
            if (transforms.Length > 0) {
                kChildGameObjects = new GameObject[transforms.Length];

                if (kChildGameObjects.Length == transforms.Length) {
                    for (int i = 0; i < transforms.Length; i++) {
                        kChildGameObjects[i] = transforms[i].gameObject;
                    }
                }
                else {
                    kChildGameObjects = null;
                }
            }
        }
    }

    /// <summary>
    /// Adds each frame's deltaTime until dt is reached; dt 0.5 at 60 fps takes about 30 frames.
    /// With dt at or below zero, Destroy runs before the first yield.
    /// </summary>
    protected IEnumerator DestroyCoroutine(float dt) {
        float kTime = 0;
        
        while(kTime < dt) {
            kTime += Time.deltaTime;
            yield return null;
        }
        
        kTime = 0;
        Destroy();
        yield return null;
    }

    public virtual void OnTriggerEnter(Collider collider) {

    }

    public virtual void OnTriggerExit(Collider collider) {

    }

    public virtual void OnCollisionEnter(Collision collision) {

    }

    public virtual void OnCollisionExit(Collision collision) {

    }

    public virtual void OnBecameVisible() {

    }

    public virtual void OnBecameInvisible() {

    }
} 
