using UnityEngine;

/// <summary>
/// Animation curve color modifier.  This script animates the alpha or color of 
/// arbitrary objects with a renderer, this is useful when using the Ouya selection glow effect
///
/// You can use the curve editor to adjust each of the red, green, blue, alpha curves to
/// change the pace and build of the glow colors
/// </summary>
public class KGUIColorCurveAnimation : MonoBehaviour {
	/// <summary>
	/// The animation curve for R channel
	/// </summary>
	public AnimationCurve kGlowCurveR;
	
	/// <summary>
	/// The animation curve for G channel
	/// </summary>
	public AnimationCurve kGlowCurveG;
	
	/// <summary>
	/// The animation curve for B channel
	/// </summary>
	public AnimationCurve kGlowCurveB;
	
	/// <summary>
	/// The animation curve for Alpha channel
	/// </summary>
	public AnimationCurve kGlowCurveA;
	
	/// <summary>
	/// The material from the renderer component
	/// </summary>
	private Material kMaterial;
	
	/// <summary>
	/// Does the material have a property named "_Color"
	/// </summary>
	private bool kIsHasColorProperty = false;
	
	private void Awake() {
		// get renderer
		Renderer renderer = GetComponent<Renderer>();
		if (renderer != null) {
			// renderer.material gives this object its own material instance, so tinting it does
			// not change other objects that share the material.
			kMaterial = renderer.material;
			// Only materials that have a _Color property get tinted; others are left as they are.
			if (kMaterial.HasProperty("_Color")) {
				kIsHasColorProperty = true;
			}
		}
	}
	
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
		if (kMaterial != null && kIsHasColorProperty) {
			Color color = kMaterial.color;
							
			// Every curve is read at the current time, so the color set here changes from frame to
			// frame.
			color.r = kGlowCurveR.Evaluate(Time.time);
			color.g = kGlowCurveG.Evaluate(Time.time);
			color.b = kGlowCurveB.Evaluate(Time.time);
			color.a = kGlowCurveA.Evaluate(Time.time);

			kMaterial.color = color;
		}
	}
}
