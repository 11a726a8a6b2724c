/*
 * Message dialog that writes text into an optional child "_title" TextMesh and "_message"
 * KGUIMultilineTextMesh, both found in Awake, and shows or hides the first three inherited
 * kElements as the OK, Yes and No buttons according to the dialog type. Button presses and
 * releases are reported through delegates that carry the current request id and extra data, which
 * callers set before showing. ShowToast raises the show delegate once and schedules HideToast,
 * which raises the hide delegate once. Both hide paths reset the request id to -1 and drop the
 * extra data, and HideDialog also gives focus back to the parent manager.
 */
using UnityEngine;

/// <summary>
/// Empty base for caller-defined payloads that are passed back to the dialog delegates.
/// </summary>
public abstract class KGUIMessageDialogExtraData
{
	protected KGUIMessageDialogExtraData() { }
}

public class KGUIMessageDialog : KGUIDialog
{
	public delegate void KGUIMessageDialogOnButtonPressed(int buttonId, int requestId, KGUIMessageDialogExtraData data);
	public delegate void KGUIMessageDialogOnButtonReleased(int buttonId, int requestId, KGUIMessageDialogExtraData data);
	public delegate void KGUIMessageDialogOnHide(int requestId, KGUIMessageDialogExtraData data);
	public delegate void KGUIMessageDialogOnShow(int requestId, KGUIMessageDialogExtraData data);
	
	public KGUIMessageDialogOnButtonReleased OnButtonReleasedEvent = null;
	public KGUIMessageDialogOnButtonPressed OnButtonPressedEvent = null;
	public KGUIMessageDialogOnShow OnDialogShowEvent = null;
	/// <summary>
	/// Raised by HideToast; HideDialog does not raise it.
	/// </summary>
	public KGUIMessageDialogOnShow OnDialogHideEvent = null;
	
	/// <summary>
	/// Indexes into kElements for the three buttons; HideButtonByDialogType relies on this order.
	/// </summary>
	protected const int OK = 0;
	protected const int YES = 1;
	protected const int NO = 2;
	
	protected KGUIMultilineTextMesh kMessage;
	protected KGUIMessageDialogExtraData kExtraData = null;
	/// <summary>
	/// Set to -1 when no request is pending, and reset on every hide.
	/// </summary>
	protected int kRequestId = -1;

	protected TextMesh kTitle;

	public void SetRequestId(int id)
	{
		kRequestId = id;
	}

	public void SetExtraData(KGUIMessageDialogExtraData value)
	{
		kExtraData = value;
	}
	
	public override void Awake()
	{
		base.Awake();
		// Both children are optional; a missing one leaves its field null, and the methods below
		// then skip it.
		Transform kTitleTransform = transform.FindChild("_title");
		if (kTitleTransform != null)
		{
			kTitle = kTitleTransform.GetComponent<TextMesh>();
		}
		
		Transform kMessageTransform = transform.FindChild("_message");
		if (kMessageTransform != null)
		{
			kMessage = kMessageTransform.GetComponent<KGUIMultilineTextMesh>();
		}
	}
	
	public override void Update()
	{
		base.Update();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	public virtual void ShowDialog(string title, string message, KEnumGUIMessageDialog type = KEnumGUIMessageDialog.Ok)
	{
		// Title and message are written after the base dialog is shown, then the buttons are set
		// for the type; unlike ShowToast, this raises no show delegate.
		base.ShowDialog();
		
		if (kTitle != null)
		{
			kTitle.text = title;
		}
	
		if (kMessage != null)
		{
			kMessage.SetText(message);
		}
		
		HideButtonByDialogType(type);
	}

	public virtual void ShowDialog(Vector3 position, string title, string message, KEnumGUIMessageDialog type = KEnumGUIMessageDialog.Ok)
	{
		base.ShowDialog(position);
		
		if (kTitle != null)
		{
			kTitle.text = title;
		}
		
		if (kMessage != null)
		{
			kMessage.SetText(message);
		}

		HideButtonByDialogType(type);
	}
	
	public virtual void ShowToast(Vector3 position, string title, string message, float waittime)
	{
		// The show delegate fires once and is then cleared, so it has to be registered again for
		// each toast.
		if (OnDialogShowEvent != null)
		{
			OnDialogShowEvent(kRequestId, kExtraData);
		}
		OnDialogShowEvent = null;
		base.ShowToast(position);
		
		if (kTitle != null)
		{
			kTitle.text = title;
		}
		
		if (kMessage != null)
		{
			kMessage.SetText(message);
		}
		
		HideButtonByDialogType(KEnumGUIMessageDialog.Toast);
		
		// Cancelling first restarts the timer when a toast is shown again: a second toast 1 s into
		// a 3 s wait, with the same wait, hides 3 s after the second call.
		CancelInvoke("HideToast");
		Invoke("HideToast", waittime);
	}

	public override void HideToast()
	{
		if (OnDialogHideEvent != null)
		{
			OnDialogHideEvent(kRequestId, kExtraData);
		}
		// Cleared after firing, like the show delegate; the request id and extra data are reset
		// after the base hide.
		OnDialogHideEvent = null;
		base.HideToast();
		kRequestId = -1;
		kExtraData = null;
	}
	
	public override void HideDialog()
	{
		base.HideDialog();
		KGUIManager kParentManager = GetParent();
		// The manager this dialog was shown over gets focus back, which runs its OnFocus(true) if
		// it was unfocused; the parent link is cleared afterwards.
		if (kParentManager != null)
			kParentManager.kIsFocus = true;
		SetParent(null);
		kRequestId = -1;
		kExtraData = null;
	}
	
	public virtual void OnButtonPressed(int buttonid)
	{
		if (OnButtonPressedEvent != null)
		{
			OnButtonPressedEvent(buttonid, kRequestId, kExtraData);
		}
	}
	
	public virtual void OnButtonReleased(int buttonid)
	{
		if (OnButtonReleasedEvent != null)
		{
			OnButtonReleasedEvent(buttonid, kRequestId, kExtraData);
		}
	}

	protected virtual void HideButtonByDialogType(KEnumGUIMessageDialog type)
	{
		// With fewer than three elements the buttons are left untouched; types other than Toast,
		// Ok and YesOrNo also change nothing.
		if (kElements.Length < 3)
			return;
		
		switch (type)
		{
			case KEnumGUIMessageDialog.Toast :
			{
				if (kElements[KGUIMessageDialog.OK] != null)
				{
					kElements[KGUIMessageDialog.OK].Hide();
				}
				
				if (kElements[KGUIMessageDialog.YES] != null)
				{
					kElements[KGUIMessageDialog.YES].Hide();
				}
				
				if (kElements[KGUIMessageDialog.NO] != null)
				{
					kElements[KGUIMessageDialog.NO].Hide();
				}
			}
			break;
			case KEnumGUIMessageDialog.Ok :
			{
				if (kElements[KGUIMessageDialog.OK] != null)
				{
					kElements[KGUIMessageDialog.OK].UnHide();
				}
				
				if (kElements[KGUIMessageDialog.YES] != null)
				{
					kElements[KGUIMessageDialog.YES].Hide();
				}
				
				if (kElements[KGUIMessageDialog.NO] != null)
				{
					kElements[KGUIMessageDialog.NO].Hide();
				}
			}
			break;
			case KEnumGUIMessageDialog.YesOrNo :
			{
				if (kElements[KGUIMessageDialog.OK] != null)
				{
					kElements[KGUIMessageDialog.OK].Hide();
				}
				if (kElements[KGUIMessageDialog.YES] != null)
				{
					kElements[KGUIMessageDialog.YES].UnHide();
				}
				
				if (kElements[KGUIMessageDialog.NO] != null)
				{
					kElements[KGUIMessageDialog.NO].UnHide();
				}
			}
			break;
		}
		
	}
	
	public void SetTitleFontSize(float size)
	{
		if (kTitle != null)
		{
			kTitle.characterSize = size;
		}
	}
	
	public void SetMessageFontSize(float size)
	{
		if (kMessage != null)
		{
			kMessage.SetSize(size);
		}
	}
}
