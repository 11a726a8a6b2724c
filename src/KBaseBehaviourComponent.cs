/*
 * Drives the KBaseBehaviour components on the same GameObject. Init collects them, calls OnCreate
 * on each and OnStart on kInitBehaviour. Update then calls OnUpdate on each enabled behaviour, but
 * only in K_UPDATE_ALL mode; the other modes and ChangeBehaviour do nothing. Init runs from Awake
 * only when kInitOnAwake is set; otherwise nothing updates until Init is called, because Update
 * skips a null list. This class calls neither OnLateUpdate nor OnEnd.
 */
using System.Collections;

using UnityEngine;

public delegate void KOnBaseBehaviourChange(KBaseBehaviour newbehaviour);

public abstract class KBaseBehaviourComponent : MonoBehaviour
{
    public event KOnBaseBehaviourChange kOnBehaviourChanged;

    public bool kInitOnAwake;

    public KBaseBehaviourImpType kImplemetationType = KBaseBehaviourImpType.K_UPDATE_ALL;

    public KBaseBehaviour kInitBehaviour;

    public Hashtable kBehaviourHash = new Hashtable();

    private KBaseBehaviour[] kBehaviours;

    public virtual void Awake()
    {
        if (kInitOnAwake)
        {
            Init();
        }
    }

    public virtual void Start()
    {

    }

    public virtual void Init()
    {
        // A snapshot of this GameObject's behaviours only, not its children's. Behaviours added
        // later are not driven until Init runs again.
        kBehaviours = GetComponents<KBaseBehaviour>();
        for (int i = 0; i < kBehaviours.Length; i++) { kBehaviours[i].OnCreate(); }
        if (kInitBehaviour != null)
        {
            kInitBehaviour.OnStart();
        }
    }

    public virtual void Update()
    {
        switch (kImplemetationType)
        {
            case KBaseBehaviourImpType.K_STATE_BASED:

                break;
            case KBaseBehaviourImpType.K_STACK_BASED:

                break;
            case KBaseBehaviourImpType.K_UPDATE_ALL:

                if (kBehaviours != null)
                {
                    for (int i = 0; i < kBehaviours.Length; i++)
                    {
                        KBaseBehaviour b = kBehaviours[i];
                        // Unity's null check also catches behaviours that were destroyed after
                        // Init.
                        if (b != null && b.kEnabled)
                        {
                            b.OnUpdate();
                        }
                    }
                }

                break;
            case KBaseBehaviourImpType.K_NONE:

                break;
        }
    }


    public void ChangeBehaviour(string name, bool state = false)
    {
        switch (kImplemetationType)
        {
            case KBaseBehaviourImpType.K_STATE_BASED:

                break;
            case KBaseBehaviourImpType.K_STACK_BASED:
                if (state)
                {

                }
                break;
            case KBaseBehaviourImpType.K_UPDATE_ALL:

                break;
            case KBaseBehaviourImpType.K_NONE:

                break;
        }
    }

}
