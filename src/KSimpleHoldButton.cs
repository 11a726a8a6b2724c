using UnityEngine;

/// <summary>
/// Keyboard counterpart of KGUISimpleHoldButton: how long a key is held, counted from the frame
/// after the press and clamped to 1; 0 when the key is up.
/// </summary>
[System.Serializable]
public class KSimpleHoldButton
{
	public string kKey;
	public float kHeldFactor = 1f;
	private float kValue = 0f;

	public KSimpleHoldButton(string key)
	{
		kKey = key;
	}

	/// <summary>
	/// Read once a frame.
	/// </summary>
	public float GetValue()
	{
		if (Input.GetKeyDown(kKey))
			kValue = 0;
		else if (Input.GetKey(kKey))
			kValue = Mathf.Min(1, kValue + kHeldFactor * Time.deltaTime);
		else
			kValue = 0;
		return kValue;
	}
}
