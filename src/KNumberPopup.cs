/*
 * Floating number text from the pool. Each frame it moves along kDirection at kSpeed. With
 * kAutoDestroy it counts up a timer, optionally fades alpha through a curve, and destroys itself
 * once the timer reaches kDestroyTime. Each Show overload resets timer and color before setting
 * text, so a reused popup starts fresh.
 */
using UnityEngine;

public class KNumberPopup : KPooledGameEntity
{
	public string kSymbolBeforeTheText	= "+";
	public bool kAutoDestroy			= true;
	public float kDestroyTime 			= 1.0f;
	public float kSpeed					= 1.0f;
	public Vector3 kDirection			= Vector3.up;
	public Color kColorOfTheText		= Color.white;
	public bool kIsFadeEnabled			= false;
	public AnimationCurve kFadeOverTime	= null;

	protected Color KColorOfTheThisText	= Color.white;
	protected TextMesh kTextComponent 	= null;
	protected Renderer kTextComponentRenderer = null;
	/// <summary>
	/// Seconds since the last Reset.
	/// </summary>
	protected float kPopupTimer			= 0.0f;
	/// <summary>
	/// Reciprocal of kDestroyTime, used to map the timer onto 0..1.
	/// </summary>
	protected float kDestroyToFadeTime	= 0.0f;

	public override void Awake()
	{
		base.Awake();

		kTextComponent = GetComponent<TextMesh>();
		// Assumes a TextMesh on the same object; without one this line fails.
		kTextComponentRenderer = kTextComponent.GetComponent<Renderer>();
	}

	public override void Start()
	{
		base.Start();

		Reset();
	}
	
	public override void Update()
	{
		Vector3 newpos = kTransform.position;
		newpos += kDirection * kSpeed * Time.deltaTime;
		kTransform.position = newpos;
		
		if(kAutoDestroy)
		{
			kPopupTimer += Time.deltaTime;

			if(kIsFadeEnabled)
			{
				// Curve is sampled at normalized time: destroy time 2 and timer 0.5 give 0.25, and
				// that result becomes the alpha.
				float duration = kFadeOverTime.Evaluate(kDestroyToFadeTime * kPopupTimer);;
				KColorOfTheThisText.a = duration;
				UpdateColor(KColorOfTheThisText);
			}

			if(kPopupTimer >= kDestroyTime)
			{
				Destroy();
			}
		}
	}

	public void Show()
	{
		Reset();
	}

	public void Show(int number)
	{
		Reset();
		SetValue(number);
	}
	
	public void Show(int number, Color color)
	{
		Reset();
		SetValue(number);
		SetColor(color);
	}

	protected void SetValue(int number)
	{
		if(kTextComponent != null)
		{
			// Prefix joins the number as-is, so 5 shows "+5" and −5 shows "+-5".
			kTextComponent.text = kSymbolBeforeTheText + number;
		}
	}
	
	protected void SetColor(Color color)
	{
		if(kTextComponentRenderer != null) kTextComponentRenderer.material.color = color;

		// Also overwrites the base color, so the next Reset uses it; UpdateColor leaves the base
		// alone.
		KColorOfTheThisText = kColorOfTheText = color;
	}
	
	protected void UpdateColor(Color color)
	{
		if(kTextComponentRenderer != null) kTextComponentRenderer.material.color = color;
		
		KColorOfTheThisText = color;
	}

	protected void Reset()
	{
		kPopupTimer = 0.0f;
		// A kDestroyTime of zero makes this infinite.
		kDestroyToFadeTime = 1.0f/kDestroyTime;
		SetColor(kColorOfTheText);
	}
}
