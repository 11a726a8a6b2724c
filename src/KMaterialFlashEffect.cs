/*
 * Adds elapsed time to kTimer each frame and passes it to UpdateFlashEffect, which returns false
 * for every time it receives.
 */
using UnityEngine;
public class KMaterialFlashEffect : MonoBehaviour
{
	public float kDuration = 0.1f;

	public int kFlashOverTime = 1;

	public Material[] kMaterials;

	private float kTimer;

	public KMaterialFlashEffect()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.kTimer += Time.deltaTime;
		if (this.UpdateFlashEffect(this.kTimer))
		{
		}
	}

	private bool UpdateFlashEffect(float time)
	{
		if (time < this.kDuration)
		{
		}
		return false;
	}
}
