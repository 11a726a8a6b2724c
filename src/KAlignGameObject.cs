/*
 * A component whose Start and Update are empty, so attaching it has no runtime effect.
 */
using UnityEngine;

public class KAlignGameObject : MonoBehaviour
{
    #region unity_behaviour
    void Start()
    {

    }

    void Update()
    {

    }

    #endregion

}
