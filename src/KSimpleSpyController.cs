/*
 * Character controller that adds no behaviour of its own; each lifecycle hook only forwards to the
 * base controller.
 */
using UnityEngine;

public class KSimpleSpyController : KBaseCharacterController
{
    public KSimpleSpyController()
        : base()
    { }

    protected override void OnCreate()
    {
        base.OnCreate();
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }
}
