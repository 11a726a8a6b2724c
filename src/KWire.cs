/*
 * Holds a wire's start and end points, both at the origin by default; Add and Remove do nothing.
 */
using UnityEngine;

public class KWire
{
	public Vector3 kStart = Vector3.zero;
	public Vector3 kEnd = Vector3.zero;
	
	public KWire()
	{
	}
	
	public void Add()
	{
		return;
	}
	
	public void Remove()
	{
		return;
	}
}
