/*
 * Handles the end cutscene. Awake resets the time scale to 1 and finds the preloader and
 * background. Start sets fromWhat to 7. At movie start the background is moved to z -2 at this
 * object's x and y and set to state 3. At movie end the scene named in kNextSceneToLoad is loaded.
 */
using UnityEngine;

public class TalreLorEndSceneMovieEvent : KICutSceneMovieEvent {
	public string kNextSceneToLoad = "none";
	protected KGUIPreLoader kPreLoader = null;
	protected KGUIBackground kGUIBackground = null;
	
	private void Awake(){
		Time.timeScale = 1.0f;
		kPreLoader = FindObjectOfType(typeof(KGUIPreLoader)) as KGUIPreLoader;
		kGUIBackground = FindObjectOfType(typeof(KGUIBackground)) as KGUIBackground;
	}
	
	private void Start(){
		KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 7);
	}
	
	public override void OnMovieStart()
	{
		if (kGUIBackground!=null){
			Vector3 temp = transform.position;
			temp.z = -2.0f;
			kGUIBackground.transform.position = temp;
			kGUIBackground.SetState("state", 3);
		}
		
		if (kGUIBackground!=null){
			kGUIBackground.SetState("state", 3);
		}
	}
	
	public override void OnMovieEnd()
	{
		KApplication.kInstance.LoadScene(kNextSceneToLoad);
	}
	
	public override void OnMovieItemStart(string name)
	{
		
	}
	
	public override void OnMovieItemEnd(string name)
	{
		// Only the movie item named "next" reacts here: it shows the preloader and sets the
		// background back to state 0.
		if (name == "next"){
			if (kPreLoader!=null){
				kPreLoader.Show();
			}
			if (kGUIBackground!=null){
				kGUIBackground.SetState("state", 0);
			}
		}
	}
}
