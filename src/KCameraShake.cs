/*
 * A camera behaviour whose hooks are all empty; OnUpdate and OnLateUpdate check kEnabled but do
 * nothing, so it has no effect when driven.
 */
using UnityEngine;


public sealed class KCameraShake : KCameraBaseBehaviour
{
    public KCameraShake()
    {
    }

    #region ShakeBehaviour

    public override void OnCreate()
    {

    }

    public override void OnStart()
    {

    }

    public override void OnUpdate()
    {
        if (kEnabled)
        {

        }
    }

    #endregion

    #region LateUpdate

    public override void OnLateUpdate()
    {
        if (kEnabled)
        {

        }
    }

    #endregion


    #region ShakeMethods



    #endregion

    #region HelperInteface

    public override void OnEnd()
    {

    }

    #endregion

}
