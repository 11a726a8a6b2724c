using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// K gU imultiline text mesh.This class contains methods to work with multiline string in 3Dtext.
/// </summary>
public class KGUIMultilineTextMesh : MonoBehaviour 
{
	/// <summary>
	/// Reference to the textmesh on the same gameobject.
	/// </summary>
	protected TextMesh kTextMesh;

	/// <summary>
	/// Lines that to be printed with new Line character added
	/// </summary>
	public List<string> kLines = new List<string>();
	
	private void Awake()
	{
		// If there is no TextMesh, kTextMesh is null and every setter does nothing.
		kTextMesh = this.GetComponent<TextMesh>() as TextMesh;
	}
	// Use this for initialization
	void Start ()
	{
		SetText(kLines);
	}
	
	/// <summary>
	/// Sets the size.
	/// </summary>
	/// <param name="size">Size.</param>
	public void SetSize(float size)
	{
		if(kTextMesh != null)
			kTextMesh.characterSize = size;
	}
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="lines">Lines.</param>
	public void SetText(List<string> lines)
	{
		if(kTextMesh != null)
		{
			// Each line ends with a newline, so the text has a trailing newline. An empty list
			// leaves the previous text unchanged.
			for(int i=0;i<lines.Count;i++)
			{
				if(i == 0)
					kTextMesh.text = lines[i];
				else
					kTextMesh.text += lines[i];
				kTextMesh.text += "\n";
			}
		}
	}
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="text">Text.</param>
	public void SetText(string text)
	{
		List<string> lines = new List<string>();
		// The string is split on newline and then rejoined, so a trailing newline in the input
		// adds an empty final line.
		lines.AddRange(text.Split('\n'));
		if(kTextMesh != null)
		{
			for(int i =0;i<lines.Count;i++)
			{
				if( i == 0)
					kTextMesh.text = lines[i];
				else
					kTextMesh.text += lines[i];
				kTextMesh.text += "\n";
			}
		}
	}
}
