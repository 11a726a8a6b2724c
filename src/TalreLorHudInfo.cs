/*
 * A HUD message element. Play shows it by enabling its renderer and animator and setting the text.
 * Hide disables both again and leaves the text unchanged.
 */
using UnityEngine;

public class TalreLorHudInfo : MonoBehaviour {
	
	public TextMesh kText;
	public Animator kAnimation;
	public MeshRenderer kRenderer;
	
	protected void SetText(string text)
	{
		if (kText!=null){
			kText.text = text;
		}
	}
	
	public void Play(string text)
	{
		if (kRenderer!=null){
			kRenderer.enabled = true;
		}
		if (kAnimation!=null){
			kAnimation.enabled = true;
		}
		SetText(text);
	}
	
	public void Hide()
	{
		if (kRenderer!=null){
			kRenderer.enabled = false;
		}
		if (kAnimation!=null){
			kAnimation.enabled = false;
		}
	}
	
}
