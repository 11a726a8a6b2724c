/*
 * Ends a level the first time the player enters this trigger volume. It starts level-complete
 * setup, disables player input and plays a sound. After 0.25 s it fires the beam effect, and a
 * second later it hides the player and reports completion. References are looked up in Awake and
 * Start, and each is null-checked before use, so a missing player, sound manager or beam only
 * skips that step.
 */
using UnityEngine;
using System.Collections;

public class KLevelEndTrigger : MonoBehaviour 
{
    /// <summary>
    /// Latches true on the first player entry, so later entries cannot start the exit sequence a
    /// second time.
    /// </summary>
    protected bool kIsPlayerEnterTheTrigger = false;

    protected KGUIHudEvent kGUIHudEvent = null;
    protected RaycastCharacterController kPlayerController = null;
    protected KSimpleSpy kPlayer = null;
    protected KBeam kBeam = null;
    protected KAudioManager kAudioManager = null;
    
    void Awake()
    {
        kGUIHudEvent = UnityEngine.Object.FindObjectOfType(typeof(KGUIHudEvent)) as KGUIHudEvent;
    }

    void Start()
    {
        kAudioManager = KAudioManager.GetAudioManager("fx");
        kBeam = transform.FindChild("PlayerEnterParticle").GetComponent<KBeam>();
        kPlayer = UnityEngine.Object.FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
        kPlayerController = UnityEngine.Object.FindObjectOfType(typeof(RaycastCharacterController)) as RaycastCharacterController;
    }

    void Update()
    {
        if (kIsPlayerEnterTheTrigger && kPlayerController != null)
        {
        }
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == KLayerManager.Player)
        {
            if (kIsPlayerEnterTheTrigger == false)
            {
                kIsPlayerEnterTheTrigger = true;
                StartCoroutine(ExitPointAnimationEvent());
            }
        }
    }

    protected IEnumerator ExitPointAnimationEvent()
    {
        KLevelEvents.kInstance.OnLevelCompleteInit();
        if (kPlayer != null)
        {
            KSimpleSpyInput input = kPlayer.GetComponent<KSimpleSpyInput>();
            if (input != null)
            {
                input.enabled = false;
            }
        }

        if (kAudioManager != null)
        {
            kAudioManager.Play2D(3);
        }

        // The whole sequence takes 0.25 + 1.0 = 1.25 seconds from entry to OnLevelCompleted.
        yield return new WaitForSeconds(0.25f);
        if (kBeam != null)
        {
            kBeam.Emit(true);
        }

        yield return new WaitForSeconds(1.0f);
        if (kPlayer != null)
        {
            kPlayer.gameObject.SetActive(false);
        }
        KLevelEvents.kInstance.OnLevelCompleted();
        yield return null;
    }

    /// <summary>
    /// Draws the collider bounds as a red wire box in the editor, so the trigger volume can be seen
    /// while placing it.
    /// </summary>
    protected void OnDrawGizmos()
    {
        Collider c = this.GetComponent<Collider>();
        if (c != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(c.bounds.center, c.bounds.size);
        }
    }
}
