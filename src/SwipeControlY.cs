using UnityEngine;
using System.Collections;

public class SwipeControlY : MonoBehaviour {
	//allow multiple touches at same time (will blend touch positions together)
public bool multiTouch;
//enable/disable control
public bool controlEnabled= true;
//enable/disable input
public bool allowInput= true;
//skip auto initialization
public bool skipAutoSetup;
//part width in pixels
public float partWidth;
//start position in steps
public int startValue;
//current position value
public int currentValue;
//minimum steps
public int minValue;
//maximum steps
public int maxValue;
//mouse interact rect
public Rect mouseRect;
//((NOT USED IN OUR CASE))mouse interact rect for left edge, when clicked it will move 1 step left, or 1 step right 
public Rect leftEdgeRectForClickSwitch;
public Rect rightEdgeRectForClickSwitch;
private bool touched;
//start area for mouse
private int mouseStartArea;
//smoothed value
public float smoothValue;
//smoothed value on start
private float smoothStartPos;
//last smoothed value
private float lastSmoothValue;
//real time stamp for delta time
private float realtimeStamp;
//smooth speed current value
private float xVelocity;
//start point
private Vector2 mStartPos;
//drag position
private Vector3 pos;
//position to matrix
private Vector2 tPos;
private float partFactor = 1.0f;
//debug interactions
public bool debug= false;
public bool clickEdgeToSwitch = true;
//input matrix caused by orth camera
public Matrix4x4 matrix = Matrix4x4.identity;
//array for multiple touch
private int[] fingerStartArea = new int[10];
//smooth offset 
private float smoothDragOffset = 0.2f;
//last values
private float[] prevSmoothValue = new float[5];
public float maxSpeed = 20.0f;
/// <summary>
/// Multiplies drag sensitivity: with swipeSpeed 2 and partWidth 200, a 100 pixel drag moves 1 step.
/// </summary>
public float swipeSpeed = 1f;
public int inputState
{
	get
	{
		return mouseStartArea;
	}
	set
	{
		mouseStartArea = value;
		for(int i = 0; i < fingerStartArea.Length; i++)
		{
			fingerStartArea[i] = value;
		}
	}
}

//auto-setup
IEnumerator Start()
{
	if(clickEdgeToSwitch && !allowInput)
	{
		Debug.LogWarning("You have enabled clickEdgeToSwitch, but it will not work because allowInput is disabled!", this);
	}
	
	// Setup runs only after a 0.2 second wait, so fields changed by other scripts within that
	// delay are picked up. With skipAutoSetup, Setup must be called by hand.
	yield return new WaitForSeconds(0.2f);
	
	if(!skipAutoSetup){
		Setup();
	}
}

//initialization
public void Setup()
{
	partFactor = swipeSpeed / partWidth;
	// smoothValue takes the old currentValue before startValue overwrites it, so the view damps
	// from there to startValue.
	smoothValue = currentValue;
	currentValue = startValue;
	if(mouseRect != new Rect(0,0,0,0))
	{
		SetMouseRect(mouseRect);
	}
	
	if(leftEdgeRectForClickSwitch == new Rect(0,0,0,0))
	{
		CalculateEdgeRectsFromMouseRect();
	}
	
	if(matrix == Matrix4x4.zero)
	{
		matrix = Matrix4x4.identity.inverse;
	}
}

public void SetMouseRect( Rect myRect ){
	mouseRect = myRect;
}

//((NOT USED IN OUR CASE))
public void CalculateEdgeRectsFromMouseRect()
{
	CalculateEdgeRectsFromMouseRect(mouseRect);
}

//((NOT USED IN OUR CASE))
public void CalculateEdgeRectsFromMouseRect( Rect myRect ){
	leftEdgeRectForClickSwitch.x = myRect.x;
	leftEdgeRectForClickSwitch.y = myRect.y;
	leftEdgeRectForClickSwitch.width = myRect.width * 0.5f;
	leftEdgeRectForClickSwitch.height = myRect.height;
	
	rightEdgeRectForClickSwitch.x = myRect.x + myRect.width * 0.5f;
	rightEdgeRectForClickSwitch.y = myRect.y;
	rightEdgeRectForClickSwitch.width = myRect.width * 0.5f;
	rightEdgeRectForClickSwitch.height = myRect.height;
}

//((NOT USED IN OUR CASE))
public void SetEdgeRects( Rect leftRect, Rect rightRect )
{
	leftEdgeRectForClickSwitch = leftRect;
	rightEdgeRectForClickSwitch = rightRect;
}

private float GetAvgValue( float[] arr ){
	float avg = 0.0f;
	for( int i = 0; i < arr.Length; i++ ){
		avg += arr[i];
	}
	avg = avg / arr.Length;
	return avg;
}

private void FillArrayWithValue( float[] arr, float val ){
	for( int i = 0; i < arr.Length; i++ )
	{
		arr[i] = val;
	}
}

void Update(){
if(controlEnabled)
{
	touched = false;
	if(allowInput)
	{
		int tCount = Input.touchCount;
		if( tCount > 1 && !multiTouch){
			tCount = 1;
		}
		
		for( int i = 0; i < tCount; i++)
		{
			//restitch touch to the world coordinates
			Touch touch = Input.touches[i];
			// Y is flipped to GUI space. With an identity matrix, swiping up lowers tPos.y and
			// raises smoothValue.
			pos = new Vector3( touch.position.x, Screen.height - touch.position.y, 0.0f);
			tPos = matrix.inverse.MultiplyPoint3x4(pos);
			//touch started, check if it var inside the interact rect
			if(touch.phase == TouchPhase.Began && mouseRect.Contains (tPos ) ){
				// Only a touch that begins inside mouseRect is tracked, until it ends or is
				// cancelled.
				fingerStartArea[touch.fingerId] = 1;
			}
			
			if(fingerStartArea[touch.fingerId] == 1)
			{
				touched = true;
				//Touch started, prepare for touch handle and for SmoothDamp
				if(touch.phase == TouchPhase.Began){
					// Anchors the drag so smoothValue is unchanged at the start point.
					smoothStartPos = smoothValue + tPos.y * partFactor;
					FillArrayWithValue( prevSmoothValue, smoothValue );
				}
				
				smoothValue = smoothStartPos - tPos.y * partFactor;
				// Allows 0.12 step of overshoot past the range, e.g. minValue 0 caps at -0.12.
				if(smoothValue < minValue - 0.12f)
				{
					smoothValue = minValue - 0.12f;
				}else{
					if(smoothValue > maxValue + 0.12f)
					{
						smoothValue = maxValue + 0.12f;
					}
				}
				
				//smooth offset current value, we use prevValues to offset current value to smooth even more
				if(touch.phase == TouchPhase.Ended)
				{
					// Release target is smoothValue plus its lead over the five-sample average:
					// 1.4 against 1.1 gives 1.7, rounding to 2. It snaps only if that is more than
					// 0.2 from currentValue.
					if( (currentValue-(smoothValue+(smoothValue-GetAvgValue(prevSmoothValue)))) > smoothDragOffset || (currentValue-(smoothValue+(smoothValue-GetAvgValue(prevSmoothValue)))) < -smoothDragOffset)
					{
						currentValue = (int)Mathf.Round(smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)));
						// Seeds SmoothDamp with the swipe momentum.
						xVelocity = smoothValue - GetAvgValue(prevSmoothValue);
						if(currentValue > maxValue)
						{
							currentValue = maxValue;
						}else{
							if(currentValue < minValue)
							{
								currentValue = minValue;
							}
						}
					}
				}
				//shift back prevSmoothValue values
				for(int arrayL = prevSmoothValue.Length - 1; arrayL > 0; arrayL-- )
				{
					prevSmoothValue[arrayL] = prevSmoothValue[arrayL-1];
				}
				prevSmoothValue[0] = smoothValue;
			}			
			
			//clear fingerstart area var - touch is over
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				fingerStartArea[touch.fingerId] = 0;
			}
			
		}
	}

	//if we dont touch the screen, smoothly return to the snap position
	if( !touched ){
		// Unlike the horizontal control, this runs even when allowInput is false, so the value
		// still settles. Real time keeps it moving at timeScale 0.
		smoothValue = Mathf.SmoothDamp( smoothValue, currentValue, ref xVelocity, 0.3f, maxSpeed, Time.realtimeSinceStartup - realtimeStamp);
	}
	
	realtimeStamp = Time.realtimeSinceStartup;
}
}
}
