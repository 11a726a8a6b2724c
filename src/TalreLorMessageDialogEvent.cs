/*
 * Forwards GUI button events to the message dialog on the same object. A release also hides the
 * dialog, so any choice closes it once the dialog's own handler has run.
 */
using UnityEngine;

public class TalreLorMessageDialogEvent : KGUIEvents
{
    private KGUIManager kGUIManager = null;

    public TalreLorMessageDialogEvent()
        : base()
    { }

    public void Start()
    {
        kGUIManager = this.GetComponent<KGUIManager>();
    }

    public override void OnButtonPressed(int buttonid)
    {
        if (kGUIManager != null)
        {
            (kGUIManager as KGUIMessageDialog).OnButtonPressed(buttonid);
        }
    }

    public override void OnButtonReleased(int buttonid)
    {
        if (kGUIManager != null)
        {
            (kGUIManager as KGUIMessageDialog).OnButtonReleased(buttonid);
            (kGUIManager as KGUIDialog).HideDialog();
        }
    }
}
