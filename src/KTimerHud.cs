/*
 * Countdown display driven by a child TextMesh. Show sets the remaining time and enables the
 * component. Update subtracts the frame time and writes the whole seconds, and once the count
 * reaches 1 or less it calls Hide. Hide zeroes the count and disables both the component and the
 * text renderer. Start sets the initial visibility from kEnableOnStart or from a count that an
 * earlier Show already set.
 */
using UnityEngine;

public class KTimerHud : MonoBehaviour {
    public bool kEnableOnStart;

    private float kTimerCount;

    private TextMesh kTimerTextMesh;
    private Renderer kTimerTextRenderer;
    
    private void Start() {
        kTimerTextMesh = GetComponentInChildren<TextMesh>();
        kTimerTextRenderer = kTimerTextMesh.GetComponent<Renderer>();
    
        if(kEnableOnStart || kTimerCount > 0.0f) {
            enabled = true;
            kTimerTextRenderer.enabled = true;
        }
        else {
            enabled = false;
            kTimerTextRenderer.enabled = false;
        }
    }
    
    private void Update() {
        kTimerCount -= Time.deltaTime;
        
        if(kTimerTextMesh != null) {
            // The int cast truncates, so 3.7 seconds left shows as 3.
            kTimerTextMesh.text = ((int) kTimerCount).ToString();
        }
        
        // The text is hidden once 1 second or less is left, in the same frame it was written, so 0
        // is never visible; a Show with the default 0 hides on the next Update.
        if(kTimerCount <= 1.0f) {
            Hide();
        }
    }
    
    public void Show(float time = 0) {
        kTimerCount = time;
        
        enabled = true;
        
        if(kTimerTextRenderer != null) {
            kTimerTextRenderer.enabled = true;
        }
    }
    
    public void Hide() {
        kTimerCount = 0.0f;
        
        enabled = false;
        
        if(kTimerTextRenderer != null) {
            kTimerTextRenderer.enabled = false;
        }
    }
}
