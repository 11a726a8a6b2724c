/*
 * Switches between two text meshes as the entity's enabled state changes: the survive text shows
 * when enabled and the death text shows otherwise. Awake starts with the death text shown.
 */
using UnityEngine;

public class KGUISurviveDeath : KEntityChangeAdvanced
{
	public TextMesh kSurviveText;
	public TextMesh kDeathText;
	
	public override void Awake()
	{
		base.Awake();
		kSurviveText.gameObject.SetActive(false);
		kDeathText.gameObject.SetActive(true);
	}

	protected override void Enable(bool state)
	{
		
		base.Enable(state);
		
		if (kSurviveText!=null && kDeathText!=null){
			if (state){
				kSurviveText.gameObject.SetActive(true);
				kDeathText.gameObject.SetActive(false);
			}else{
				kSurviveText.gameObject.SetActive(false);
				kDeathText.gameObject.SetActive(true);
			}
		}
	}
}
