/*
 * Shows a key count on the child _text TextMesh, which Awake looks up once.
 */
using UnityEngine;

public class KGUIKey : MonoBehaviour
{
	TextMesh kKeyCountTextMesh;
	
	protected void Awake()
	{
		kKeyCountTextMesh = transform.FindChild("_text").GetComponent<TextMesh>();
	}
	
	public void SetKeyCount(int count)
	{
		if (kKeyCountTextMesh != null)
		{
			kKeyCountTextMesh.text = count.ToString();
		}
	}
}
