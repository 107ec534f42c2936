using System;
using UnityEngine;

/// <summary>
/// Dialog. represents a single dialog entry.
/// The text goes in the dialog body.
/// The type determines which icon should be used.
/// </summary>
public class Dialog
{
    // constructor
    public Dialog(string dialogText,EventDialogType type,bool isModal,Action<Dialog, string> handler=null)
    {
        DialogText=dialogText;
        Type = type;
        IsModal = isModal;
        Handler = handler;
        IsClosed = false;
    }

    public string DialogText
    {
        get;
        set;
    }

    public EventDialogType Type { get; set; }

    public bool IsModal { get; set; }

    public Action<Dialog, string> Handler { get; set; }

    // methods
    public void HandleResponse(string response)
    {
        // With no handler, the response is dropped and no MessageEventDialogResponse is broadcast.
        if (Handler != null)
        {
            // The dialog's own handler runs before the global broadcast, so listeners see any
            // state the handler has changed.
            Handler(this, response);
            EventMessageSystem.MessageEventDialogResponse.Send
            (
                this,
                response
            );
        }
    }

    public void Close()
    {
        IsClosed = true;
    }

    public bool IsClosed { get; set; }
}
