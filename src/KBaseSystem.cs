/*
 * Base for system objects; Awake keeps the GameObject across scene loads when kDoNotDestroyOnLoad
 * is set, so overrides must call base.
 */
using UnityEngine;

public abstract class KBaseSystem : MonoBehaviour
{
	public bool kDoNotDestroyOnLoad = false;
	
	public virtual void Awake()
	{
		if(kDoNotDestroyOnLoad)
		{
			DontDestroyOnLoad(transform.gameObject);
		}
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Init()
	{
	}
}
