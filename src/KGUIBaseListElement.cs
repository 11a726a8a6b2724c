/*
 * A control element that adds only a public kAxisOfGUI field to what it inherits.
 */
using UnityEngine;

public class KGUIBaseListElement : KGUIControlElement
{
	public KGUIAxis kAxisOfGUI;
}
