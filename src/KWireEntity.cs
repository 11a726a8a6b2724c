/*
 * Component keeping a list of KWire objects; removal by index ignores out-of-range indexes instead
 * of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

public class KWireEntity : MonoBehaviour
{
	public List<KWire> kWireList = new List<KWire>();
	
	public KWireEntity()
	{
	}
	
	public void AddWire(KWire wire)
	{
		kWireList.Add(wire);
	}
	
	public void Remove(KWire wire)
	{
		// Removes the first matching entry; a wire not in the list is ignored.
		kWireList.Remove(wire);
	}
	
	public void Remove(int index)
	{
		if(index<0 || index>=kWireList.Count)
		{
			return;
		}
		kWireList.RemoveAt(index);
	}
}
