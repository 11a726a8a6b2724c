/*
 * Empty overridable Unity lifecycle hooks, plus an Init hook for subclasses.
 */
using UnityEngine;

public abstract class KBaseComponent : MonoBehaviour
{
	public virtual void Awake()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Init()
	{
	}
	
	public virtual void Update()
	{
	}
	
}
