/*
 * Turns inspector lists of clip name, frame and function name into Unity AnimationEvents at Awake,
 * then routes each event, when its clip plays, to a target through SendMessage.
 * TalreLorEntityAnimationEvent stores the function name in the event and forwards it to a
 * TalreLorEntity. TalreLorEntityStateAnimationEvent stores the list index instead, and sends the
 * entry's function name to that entry's TalreLorEntityState. Both rely on an Animation component
 * on the same GameObject; without one, no events are added.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TalreLorEntityAnimationEventInformation
{
    public string kNameOfTheAnimation;
    public string kNameOfTheFunctionToCall;
    /// <summary>
    /// Frame number, converted to seconds at 30 frames per second when the event is added.
    /// </summary>
    public int frame;
}

/// <summary>
/// Adds animation events at Awake that call back OnAnimation, which forwards a message to
/// talreLorEntity.
/// </summary>
public class TalreLorEntityAnimationEvent : TalreLorEntityEvent
{
    public TalreLorEntity talreLorEntity;
    protected Animation kThisAnimation = null;
    public List<TalreLorEntityAnimationEventInformation> kAnimationEvents = new List<TalreLorEntityAnimationEventInformation>();
    /// <summary>
    /// kThisAnimation must be set before the loop, because AddEvent skips everything while it is
    /// null.
    /// </summary>
    public virtual void Awake()
    {
        kThisAnimation = GetComponent<Animation>();
        for (int i = 0; i < kAnimationEvents.Count; i++)
        {
            // The string overload runs, so the event carries the function name and fires
            // OnAnimation(string) below.
            AddEvent(kAnimationEvents[i].kNameOfTheAnimation, "OnAnimation", kAnimationEvents[i].frame, kAnimationEvents[i].kNameOfTheFunctionToCall, 30f);
        }
    }

    /// <summary>
    /// Events are added with RequireReceiver, so this method must stay on the animated object; the
    /// forwarded message ignores a missing receiver on the entity.
    /// </summary>
    public virtual void OnAnimation(string functionname)
    {
        if (talreLorEntity != null)
        {
            talreLorEntity.SendMessage(functionname, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnAnimation(int animid)
    {
    }

    public void AddEvent(string name, string functionname, int frame, float fps = 30f)
    {
        if (kThisAnimation != null)
        {
            AnimationEvent event1 = new AnimationEvent();
            event1.messageOptions = SendMessageOptions.RequireReceiver;
            // Computed as frame / fps: frame 45 at 30 fps fires 1.5 seconds into the clip.
            event1.time = ((float)frame) / fps;
            event1.functionName = functionname;

            kThisAnimation.GetClip(name).AddEvent(event1);
        }
    }

    public void AddEvent(string name, string functionname, int frame, int parameter, float fps = 30f)
    {
        if (kThisAnimation != null)
        {
            AnimationEvent event1 = new AnimationEvent();
            event1.messageOptions = SendMessageOptions.RequireReceiver;
            event1.time = ((float)frame) / fps;
            event1.functionName = functionname;
            event1.intParameter = parameter;

            kThisAnimation.GetClip(name).AddEvent(event1);
        }
    }

    public void AddEvent(string name, string functionname, int frame, string parameter, float fps = 30f)
    {
        if (kThisAnimation != null)
        {
            AnimationEvent event1 = new AnimationEvent();
            event1.messageOptions = SendMessageOptions.RequireReceiver;
            event1.time = ((float)frame) / fps;
            event1.functionName = functionname;
            event1.stringParameter = parameter;

            kThisAnimation.GetClip(name).AddEvent(event1);
        }
    }
}

[Serializable]
public class TalreLorEntityStateAnimationEventInformation : TalreLorEntityAnimationEventInformation
{
    public TalreLorEntityState talreLorEntityState;
}

public class TalreLorEntityStateAnimationEvent : TalreLorEntityEvent
{
    private Animation kThisAnimation = null;
    public List<TalreLorEntityStateAnimationEventInformation> kAnimationEvents = new List<TalreLorEntityStateAnimationEventInformation>();
    public virtual void Awake()
    {
        kThisAnimation = GetComponent<Animation>();
        for (int i = 0; i < kAnimationEvents.Count; i++)
        {
            // The list index is passed as the event's int parameter, so reordering entries after
            // Awake sends events to the wrong state.
            AddEvent(kAnimationEvents[i].kNameOfTheAnimation, "OnAnimation", kAnimationEvents[i].frame, i, 30f);
        }
    }

    public virtual void OnAnimation(int animid)
    {
        // Indexes outside the list, null entries and entries without a state are ignored.
        if (animid >= 0 && animid < kAnimationEvents.Count)
        {
            TalreLorEntityStateAnimationEventInformation kiTalreLorEntityStateAnimationEventInformation = kAnimationEvents[animid];
            if (kiTalreLorEntityStateAnimationEventInformation != null)
            {
                TalreLorEntityState talreLorEntityState = kiTalreLorEntityStateAnimationEventInformation.talreLorEntityState;
                if (talreLorEntityState != null)
                {
                    talreLorEntityState.SendMessage(kiTalreLorEntityStateAnimationEventInformation.kNameOfTheFunctionToCall, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public void AddEvent(string name, string functionname, int frame, int parameter, float fps = 30f)
    {
        if (kThisAnimation != null)
        {
            AnimationEvent event1 = new AnimationEvent();
            event1.messageOptions = SendMessageOptions.RequireReceiver;
            event1.time = ((float)frame) / fps;
            event1.functionName = functionname;
            event1.intParameter = parameter;

            kThisAnimation.GetClip(name).AddEvent(event1);
        }
    }
}
