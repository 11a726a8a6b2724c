/*
 * Defines the hooks KApplication raises around start, pause, scene changes, save and load; each is
 * an empty virtual method, so subclasses override only what they need.
 */
using UnityEngine;

public abstract class KApplicationEvent : KBaseComponent
{
	protected KApplicationEvent(){}
	public virtual void Awake(){}
	public virtual void Start(){}
	public virtual void OnAppliactionStart(){}
	public virtual void OnAppliactionPause(){}
	public virtual void OnAppliactionResume(){}
	public virtual void OnAppliactionQuit(){}
	public virtual void OnApplationSceneLoadStart(string sceneid){}
	public virtual void OnApplationSceneLoadDone(string sceneid){}
	public virtual void OnApplationSceneQuit(string sceneid){}
	public virtual void OnApplicationSaveStart(){}
	public virtual void OnApplicationSaveEnd(){}
	public virtual void OnApplicationLoadStart(){}
	public virtual void OnApplicationLoadEnd(){}		
}
