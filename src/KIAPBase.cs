/*
 * Abstract store backend: save and load state, buy by product id, and query purchase state.
 */
using UnityEngine;

public abstract class KIAPBase : MonoBehaviour
{
    public abstract bool Save(KIOWriter writer);
    public abstract bool Load(KIOReader reader);
    public abstract bool Buy(string productid);
    public abstract KEnumIAPPurchaseState GetState(string productid);
}
