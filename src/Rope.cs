/*
 * Abstract Platform base whose only addition is a RopeControl reference, control.
 */
using UnityEngine;
[AddComponentMenu("Platform/Rope")]
public abstract class  Rope :Platform
{
	
	 public RopeControl control;
	
	
	
}
