/*
 * Empty, non-virtual handlers for product requests, restores and purchases; subclasses can hide
 * them but cannot override them.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class KIAPEvent : MonoBehaviour 
{
    public void OnProductRequestStart(){}
    public void OnProductRequestEnd(bool state){}
    public void OnRestoreSuccess(List<string> productid){}
    public void OnRestoreFailed(){}
    public void OnPurchaseSuccess(string productid){}
    public void OnPurchaseFailed(string productid){}
}
