/*
 * Defines the base for scene entities. It holds a serializable box bound with pivot-relative edge
 * helpers, a set of collider flags, and an abstract MonoBehaviour that caches its Transform and
 * exposes position, rotation and scale through it. Activation goes through kActive, which stores
 * the flag and then calls the abstract SetActive, using the recursive form when kIsChilds is set.
 * Subclasses must supply Init, both Destroy overloads and SetActive. CreateCollider turns a bound
 * into a trigger BoxCollider backed by a kinematic Rigidbody.
 */
using System;
using UnityEngine;

/// <summary>
/// Box size and center offset in the entity's local units. Sizes start at 1, so a new bound is a
/// unit cube centered on the pivot.
/// </summary>
[System.Serializable]
public class KBaseEntityBound {
    public float kOffsetX;
    public float kOffsetY;
    public float kOffsetZ;

    public float kWidth;
    public float kHeight;
    public float kDepth;

    public KBaseEntityBound() { 
        kWidth = 1;
        kHeight = 1;
        kDepth = 1;
    }

    /// <summary>
    /// Signed offset from the pivot to the top edge; height 2 with offset 0.5 gives 1 + 0.5 = 1.5.
    /// </summary>
    public float Dy1() {
        return kHeight / 2 + kOffsetY;
    }

    /// <summary>
    /// Signed offset from the pivot to the bottom edge; height 2 with offset 0.5 gives -0.5.
    /// </summary>
    public float Dy2() {
        return kOffsetY - kHeight / 2;
    }
}

[System.Serializable]
public class KBaseEntityCollider {
    public bool kIsTrigger;
    public bool kIsRigidbody;
    public bool kUseGravity;
    public bool kIsKinematic;

    public KBaseEntityCollider(){ 
    }
}


public abstract class KBaseEntity: MonoBehaviour {
    /// <summary>
    /// Filled on the first read of kTransform. Assigning kTransform redirects all the position,
    /// rotation and scale wrappers to another Transform.
    /// </summary>
    Transform _kTransform;
    Transform _kParent;
    public KBaseEntityBound kBoundOfEntity = new KBaseEntityBound();
    /// <summary>
    /// When true, kActive asks SetActive for the recursive form, and TalreLorEntity collects child
    /// objects during Awake.
    /// </summary>
    public bool kIsChilds = false;
    public bool kIsInitOnAwake = false;
    /// <summary>
    /// Last value given to kActive. Reads return this, not the GameObject's live active state.
    /// </summary>
    bool _kActive;
    
    protected KBaseEntity(){ 
    }
    
    public Transform kTransform {
        get { 
            if (_kTransform == null){
                _kTransform = transform;
            }
            return _kTransform;
        }
        set { 
            _kTransform = value;
        }
    }
    
    public Transform kParent {
        get { 
            // The parent is cached on the first read, so a later reparenting is not seen here
            // unless kParent is assigned.
            if (_kParent == null){
                _kParent = kTransform.parent;
            }
            return _kParent;
        }
        set { 
            _kParent = value;
        }
    }
    
    public Vector3 kPosition {
        get { 
            return kTransform.position;
        }
        set { 
            kTransform.position = value;
        }
    }

    public Vector3 kLocalPosition {
        get { 
            return kTransform.localPosition;
        }
        set { 
            kTransform.localPosition = value;
        }
    }
    
    public Quaternion kRotation {
        get { 
            return kTransform.rotation;
        }
        set { 
            kTransform.rotation = value;
        }
    }
    
    public Quaternion kLocalRotation {
        get { 
            return kTransform.localRotation;
        }
        set { 
            kTransform.localRotation = value;
        }
    }
    
    public Vector3 kRotationInAngles {
        get { 
            return kTransform.eulerAngles;
        }
        set { 
            kTransform.eulerAngles = value;
        }
    }

    public Vector3 kLocalRotationInAngles {
        get { 
            return kTransform.localEulerAngles;
        }
        set { 
            kTransform.localEulerAngles = value;
        }
    }
    
    public Vector3 kScale {
        get { 
            return kTransform.localScale;
        }
        set { 
            kTransform.localScale = value;
        }
    }

    public bool kActive {
        get { 
            return _kActive;
        }
        // Stores the value before calling SetActive, so the getter reports what was requested even
        // when SetActive leaves the object unchanged.
        set {
            _kActive = value;

            if (kIsChilds) {
                SetActive(_kActive, true);
            }
            else
            {
                SetActive(_kActive);
            }
        }
    }
    
    public virtual void Awake() { 
        
    }
    
    public virtual void Start() { 
        
    }
    
    /// <summary>
    /// The as-cast yields null instead of throwing when the clone is not a KBaseEntity.
    /// </summary>
    public static KBaseEntity Instantiate(KBaseEntity entity) {
        return (UnityEngine.Object.Instantiate(entity) as KBaseEntity);
    }
    
    /// <summary>
    /// Angles are Euler degrees, turned into a rotation with Quaternion.Euler before cloning.
    /// </summary>
    public static KBaseEntity Instantiate(KBaseEntity entity, Vector3 position, Vector3 angles) {
        return (UnityEngine.Object.Instantiate((UnityEngine.Object)entity, position, Quaternion.Euler(angles)) as KBaseEntity);
    }
    
    public static KBaseEntity Instantiate(KBaseEntity entity, Vector3 position, Quaternion rotation) {
        return (UnityEngine.Object.Instantiate((UnityEngine.Object)entity, position, rotation) as KBaseEntity);
    }
    public abstract void Init();
    public abstract void Destroy();
    public abstract void Destroy(float dt);
    public abstract void SetActive(bool state, bool recursively = false);
    
    /// <summary>
    /// Adds a BoxCollider centered at the bound's offsets and sized by its width, height and depth,
    /// then adds a Rigidbody. Each call adds new components.
    /// </summary>
    protected virtual void CreateCollider(KBaseEntityBound bound) {
        BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
        if (boxCollider != null) {
            boxCollider.center = new Vector3(bound.kOffsetX, bound.kOffsetY, bound.kOffsetZ);
            boxCollider.size = new Vector3(bound.kWidth, bound.kHeight, bound.kDepth);
            boxCollider.isTrigger = true;
        }
  
        Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();
        if (rigidbody != null) {
            // Kinematic with gravity off, so the body moves only through its transform while still
            // letting the trigger report contacts.
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
        }
    }
} 
