/*
 * Moves and fades the camera between a list of GUI screens by queueing tweens on a private
 * KTweenManager, which advances only in OnUpdate while the component is enabled. Each move method
 * records the previous and new screen index at once. It then builds a move or snap tween along
 * kAxisOfGUI between the two screens' positions and tags it with a KCameraTweenObject naming both
 * screens. The fade methods queue fade tweens tagged with a KCameraFadeTweenObject. Index getters
 * and lookups use -1 to mean no screen has been chosen yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class KGUICameraTween : KCameraBaseBehaviour
{
    /// <summary>
    /// Passed as the time argument of every move tween.
    /// </summary>
    public float kTweenSpeed = 1.0f;
    public KGUIAxis kAxisOfGUI;
    public KEnumGUICameraTweenType kMovementType = KEnumGUICameraTweenType.MoveTo;
    public GameObject kFadeGameObject;
    public List<KGUIManager> kGUITargets = new List<KGUIManager>();
    
    private KTweenManager kTweenManager = new KTweenManager();
    /// <summary>
    /// Index of the screen the camera is moving to or has reached; -1 until the first move.
    /// </summary>
    private int kSceneIndex = -1;
    /// <summary>
    /// Screen index as it stood before the last move call; -1 until then.
    /// </summary>
    private int kPreviousIndex = -1;

    /// <summary>
    /// Event receiver for the tween manager; if it is unassigned, OnCreate falls back to a
    /// KTweenManagerEvent on the same object.
    /// </summary>
    public KTweenManagerEvent kExternalEventReceiver;

    public override void OnCreate()
    {
        base.OnCreate();
        // Unity's bool conversion on the component: true only when it is assigned and not
        // destroyed.
        if (kExternalEventReceiver)
        {
            kTweenManager.SetEventReceiver(kExternalEventReceiver);
        }
        else
        {
            KTweenManagerEvent events = GetComponent<KTweenManagerEvent>();
            // With neither receiver present, the manager is given no receiver.
            if (events != null)
            {
                kTweenManager.SetEventReceiver(events);
            }    
        } 
    }
    public override void OnStart()
    {
    }
    public override void OnUpdate()
    {
        if (kEnabled)
        {
            // Queued moves and fades advance only here, so while kEnabled is false they stay where
            // they are.
            kTweenManager.OnUpdate();
        }
    }
    public override void OnLateUpdate()
    {
        if (kEnabled)
        {
        }
    }
    public override void OnEnd()
    {
    }
    public int GetGUIIndex()
    {
        return kSceneIndex;
    }

    public int GetPrevGUIIndex()
    {
        return kPreviousIndex;
    }

    /// <summary>
    /// Returns null when no screen has been chosen or the current index is at or past the end of
    /// the list.
    /// </summary>
    public KGUIManager GetGUIManager()
    {
        if (kSceneIndex != -1)
        {
            int count = kGUITargets.Count;
            if (count > 0 && kSceneIndex < count)
            {
                return kGUITargets[kSceneIndex];
            }
        }
        return null;
    }
    /// <summary>
    /// Applies the same checks as the overload above, but to a given index.
    /// </summary>
    public KGUIManager GetGUIManager(int index)
    {
        if (index != -1)
        {
            int count = kGUITargets.Count;
            if (count > 0 && index < count)
            {
                return kGUITargets[index];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the screen from before the last move, using the same checks.
    /// </summary>
    public KGUIManager GetPrevGUIManager()
    {
        if (kPreviousIndex != -1)
        {
            int count = kGUITargets.Count;
            if (count > 0 && kPreviousIndex < count)
            {
                return kGUITargets[kPreviousIndex];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the current screen's GameObject name, or "Error" when there is none, the same text
    /// the tween object uses by default.
    /// </summary>
    public string GetSceneName()
    {
        if (kSceneIndex != -1)
        {
            int count = kGUITargets.Count;
            if (count > 0 && kSceneIndex < count)
            {
                return kGUITargets[kSceneIndex].name;
            }
        }
        return "Error";
    }
    /// <summary>
    /// Moves forward from screen index − 1 to index, so index must be at least 1 and below Count,
    /// or the list indexer throws. The indices change before the tween runs, so GetGUIIndex reports
    /// the destination at once. Example: index 2 tweens from screen 1 to screen 2, and the previous
    /// index takes the old current value.
    /// </summary>
    public void MoveToGui(int index)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            kPreviousIndex = kSceneIndex;
            kSceneIndex = index;
            KTween tween = CreateTween(kAxisOfGUI, gameObject, kGUITargets[index-1].transform.position, kGUITargets[index].transform.position, kTweenSpeed);
            tween.SetObject(new KCameraTweenObject(kGUITargets[index - 1].name, kGUITargets[index].name, index - 1, index));
            kTweenManager.AddTween(tween);
        }
    }
    /// <summary>
    /// Same as the overload above, with events handed to the created tween.
    /// </summary>
    public void MoveToGui(int index, KTweenEvents events)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            kPreviousIndex = kSceneIndex;
            kSceneIndex = index;
            KTween tween = CreateTween(kAxisOfGUI, gameObject, kGUITargets[index - 1].transform.position, kGUITargets[index].transform.position, kTweenSpeed,events);
            tween.SetObject(new KCameraTweenObject(kGUITargets[index - 1].name, kGUITargets[index].name,index-1,index));
            kTweenManager.AddTween(tween);
        }
    }
    /// <summary>
    /// Moves backward from index to index − 1; index 2 returns from screen 2 to screen 1, and index
    /// must again be at least 1 and below Count.
    /// </summary>
    public void MoveFromGui(int index)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            kPreviousIndex = kSceneIndex;
            // The destination is the lower screen, so the current index becomes index − 1 rather
            // than index.
            kSceneIndex = index - 1;
            KTween tween = CreateTween(kAxisOfGUI, gameObject, kGUITargets[index].transform.position, kGUITargets[index - 1].transform.position, kTweenSpeed);
            tween.SetObject(new KCameraTweenObject(kGUITargets[index].name, kGUITargets[index - 1].name, index,index - 1));
            kTweenManager.AddTween(tween);
        }
    }
    public void MoveFromGui(int index,KTweenEvents events)
    {
        int count = kGUITargets.Count;
       
        if (count > 0)
        {
            kPreviousIndex = kSceneIndex;
            kSceneIndex = index - 1;
            KTween tween = CreateTween(kAxisOfGUI, gameObject, kGUITargets[index].transform.position, kGUITargets[index - 1].transform.position, kTweenSpeed,events);
            // When CreateTween finds no match it returns null and nothing is queued, but the
            // indices above have already changed.
            if (tween != null)
            {
                tween.SetObject(new KCameraTweenObject(kGUITargets[index].name, kGUITargets[index - 1].name, index,index-1));
                kTweenManager.AddTween(tween);
            }
        }
    }
    /// <summary>
    /// Moves between any two screens, in either direction, using both indices as given.
    /// </summary>
    public void MoveGui(int startindex,int endindex)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            // Records startindex as the previous index rather than the old current index, so
            // GetPrevGUIIndex reports startindex even if the camera was elsewhere.
            kPreviousIndex = startindex ;
            kSceneIndex = endindex;
            KTween tween = CreateTween(kAxisOfGUI, gameObject, kGUITargets[startindex].transform.position, kGUITargets[endindex].transform.position, kTweenSpeed);
            if (tween != null)
            {
                tween.SetObject(new KCameraTweenObject(kGUITargets[startindex].name, kGUITargets[endindex].name,startindex,endindex));
                kTweenManager.AddTween(tween);
            }
        }
    }

    public void MoveGui(int startindex, int endindex,KTweenEvents events)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            kPreviousIndex = startindex;
            kSceneIndex = endindex;
            KTween tween = CreateTween(kAxisOfGUI, gameObject, kGUITargets[startindex].transform.position, kGUITargets[endindex].transform.position, kTweenSpeed,events);
            if (tween != null)
            {
                tween.SetObject(new KCameraTweenObject(kGUITargets[startindex].name, kGUITargets[endindex].name, startindex, endindex));
                kTweenManager.AddTween(tween);
            }
        }
    }

    /// <summary>
    /// Fades run only when kGUITargets is non-empty, even though the fade acts on kFadeGameObject
    /// and not on a screen. The screen indices are left untouched.
    /// </summary>
    public void FadeInCamera(float fadetime)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            KTween tween = new KFadeIn(kFadeGameObject,fadetime);
            if (tween != null)
            {
                tween.SetObject(new KCameraFadeTweenObject());
                kTweenManager.AddTween(tween);
            }
        }
    }

    public void FadeInCamera(float fadetime,KTweenEvents events)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            KTween tween = new KFadeIn(kFadeGameObject, fadetime,events);
            if (tween != null)
            {
                tween.SetObject(new KCameraFadeTweenObject());
                kTweenManager.AddTween(tween);
            }
        }
    }

    public void FadeOutCamera(float fadetime)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            KTween tween = new KFadeOut(kFadeGameObject, fadetime);
            if (tween != null)
            {
                tween.SetObject(new KCameraFadeTweenObject());
                kTweenManager.AddTween(tween);
            }
        }
    }

    /// <summary>
    /// Same as FadeOutCamera(float), but fades the given object instead of kFadeGameObject.
    /// </summary>
    public void FadeOutCamera(GameObject fadeObject, float fadetime)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            KTween tween = new KFadeOut(fadeObject, fadetime);
            if (tween != null)
            {
                tween.SetObject(new KCameraFadeTweenObject());
                kTweenManager.AddTween(tween);
            }
        }
    }

    public void FadeOutCamera(float fadetime,KTweenEvents events)
    {
        int count = kGUITargets.Count;
        if (count > 0)
        {
            KTween tween = new KFadeOut(kFadeGameObject, fadetime, events);
            if (tween != null)
            {
                tween.SetObject(new KCameraFadeTweenObject());
                kTweenManager.AddTween(tween);
            }
        }
    }

    /// <summary>
    /// Picks the tween class first by kMovementType, then by axis: MoveTo gives the KMoveTo classes
    /// and Snap gives the KSnapTo classes. Any other pairing returns null.
    /// </summary>
    private KTween CreateTween(KGUIAxis axis, GameObject obj, Vector3 start, Vector3 end, float time)
    {
        switch (kMovementType)
        {
            case KEnumGUICameraTweenType.MoveTo:
                switch (axis)
                {
                    case KGUIAxis.KGUI_XY:
                        return new KMoveToXY(obj, start, end, time);
                    case KGUIAxis.KGUI_ZX:
                        return new KMoveToXZ(obj, start, end, time);
                    case KGUIAxis.KGUI_ZY:
                        return new KMoveToYZ(obj, start, end, time);
                    default:
                        break;
                }
                break;
            case KEnumGUICameraTweenType.Snap:
                switch (axis)
                {
                    case KGUIAxis.KGUI_XY:
                        return new KSnapToXY(obj, start, end, time);
                    case KGUIAxis.KGUI_ZX:
                        return new KSnapToXZ(obj, start, end, time);
                    case KGUIAxis.KGUI_ZY:
                        return new KSnapToYZ(obj, start, end, time);
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Mirror of the overload above that also passes events to each tween it creates.
    /// </summary>
    private KTween CreateTween(KGUIAxis axis, GameObject obj, Vector3 start, Vector3 end, float time,KTweenEvents events)
    {
        switch (kMovementType)
        {
            case KEnumGUICameraTweenType.MoveTo:
                switch (axis)
                {
                    case KGUIAxis.KGUI_XY:
                        return new KMoveToXY(obj, start, end, time,events);
                    case KGUIAxis.KGUI_ZX:
                        return new KMoveToXZ(obj, start, end, time,events);
                    case KGUIAxis.KGUI_ZY:
                        return new KMoveToYZ(obj, start, end, time,events);
                    default:
                        break;
                }
                break;
            case KEnumGUICameraTweenType.Snap:
                switch (axis)
                {
                    case KGUIAxis.KGUI_XY:
                        return new KSnapToXY(obj, start, end, time,events);
                    case KGUIAxis.KGUI_ZX:
                        return new KSnapToXZ(obj, start, end, time,events);
                    case KGUIAxis.KGUI_ZY:
                        return new KSnapToYZ(obj, start, end, time,events);
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        return null;
    }
}
