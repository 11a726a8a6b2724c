/*
 * Achievement menu entry that finds its title, info, acquired and locked children by name in
 * Awake. It writes text to the meshes and toggles the two markers according to its state, starting
 * locked.
 */
using UnityEngine;
using System.Collections.Generic;

public class KGUIAchievementItem : MonoBehaviour {

	/// <summary>
	/// achievement item for achievement menu.
	/// 
	/// Hierarchy:
	/// kGUIAchievementItem
	///  - _title
	///  - _info
	///  - _acquired
	///  - _locked
	/// </summary>
    protected TextMesh kTitle = null;
    protected TextMesh kInformation = null;

    protected bool kState = false;

    protected Transform kAcquiredTrans = null;
    protected Transform kLockedTrans = null;

    // Use this for initialization
    void Awake() {
        kTitle = transform.FindChild("_title").GetComponent<TextMesh>();
        kInformation = transform.FindChild("_info").GetComponent<TextMesh>();

        kAcquiredTrans = transform.FindChild("_acquired");
        kLockedTrans = transform.FindChild("_locked");

        // Every item starts locked: the _locked child is shown and _acquired is hidden.
        SetState(false);        
    }

    public void SetTitle( string name ) {
        if( kTitle != null ) {
            kTitle.text = name;
        }
    }

    public void SetInfo( string info ) {
        if( kInformation != null ) {
            SetText(info, kInformation);
        } 
    }    

    public void SetText( string text, TextMesh textmesh ) {
        List<string> lines = new List<string>();
        // Each '#' becomes a line break, and every line, including the last, ends in "\n". For
        // example, "Win#Fast" becomes "Win\nFast\n", and an empty string gives just "\n".
        lines.AddRange(text.Split(new char[]{'#'}));

        if (textmesh != null) {
            for( int i = 0; i < lines.Count; ++i ) {
                if( i == 0 ) {
                    textmesh.text = lines[i];
                }
                else textmesh.text += lines[i];
                textmesh.text += "\n";
            }
        }
    }

    public bool GetState() {
        return kState;
    }

    public void SetState( bool state ) {
        kState = state;
        if( kAcquiredTrans != null ) {
            kAcquiredTrans.gameObject.SetActive(state);
        }
        if( kLockedTrans != null ) {
            // The two markers are set opposite to each other, and a missing child is skipped.
            kLockedTrans.gameObject.SetActive(!state);
        }
    }
}
