/*
 * A small publish-subscribe hub. EventMessageSystem exposes one static channel per message kind;
 * callers register delegates on a channel and later call Send to invoke them. Typed channels
 * derive from MessageEventBase, which keeps a list of delegates, while the custom-event channel
 * keeps a separate list for each string id. Dialog.HandleResponse is one sender: it calls
 * MessageEventDialogResponse.Send after running its own handler.
 */
using System.Collections.Generic;

//
// System Event 
//
public class EventMessageSystem
{
    // --------------------------------------------------
    // Event messages
    // --------------------------------------------------

    public static MessageEventEventTriggerClicked MessageEventEventTriggerClicked = new MessageEventEventTriggerClicked();
    public static MessageEventDialogResponse MessageEventDialogResponse = new MessageEventDialogResponse();
    public static MessageEventChallengeFinished MessageEventChallengeFinished = new MessageEventChallengeFinished();
    public static MessageEventEventCustomEvent MessageEventEventCustomEvent = new MessageEventEventCustomEvent();
}

/// <summary>
/// Trigger clicked event.
/// </summary>
public class MessageEventEventTriggerClicked:MessageEventBase<EventTriggerClicked>
{
    public void Send(TriggerBase tb)
    {
        // Walking from the end lets a handler unregister itself during the call without the loop
        // skipping or repeating another handler.
        for (int i = handlers.Count - 1; i >= 0; i--)
        {
            handlers[i](tb);
        }
    }
}

/// <summary>
/// Custom event.
/// </summary>
public class MessageEventEventCustomEvent
{
    /// <summary>
    /// Each id maps to its own handler list, created on first registration.
    /// </summary>
    protected Dictionary<string,List<CustomEvent>> handlers = new Dictionary<string,List<CustomEvent>>();

    public void RegisterHandler(string msg,CustomEvent t)
    {
        // instantiate list if not yet present
        if(!handlers.ContainsKey(msg))
        {
            handlers.Add(msg, new List<CustomEvent>());
        }

        handlers[msg].Add(t);
    }

    public void UnregisterHandler(string msg,CustomEvent t)
    {
        // Throws KeyNotFoundException if msg was never registered.
        handlers[msg].Remove(t);
    }

    public void Send(string id,params object[] data)
    {
        if (!handlers.ContainsKey(id)) {
            // An id with no registrations is ignored.
            return;
        }
        var invokelist = handlers[id];
        for (int i = invokelist.Count-1; i >= 0; i--)
        {
            invokelist[i](data);
        }
    }
}

/// <summary>
/// Dialog response event.
/// </summary>
public class MessageEventDialogResponse : MessageEventBase<DialogResponse>
{
    public void Send(Dialog dialog,string response)
    {
        // Calls handlers in registration order, unlike the two reverse loops above.
        handlers.ForEach(delegate(DialogResponse x) {
            x (dialog, response);
        });
    }
}

public class MessageEventChallengeFinished : MessageEventBase<ChallengeFinished>
{
    public void Send(Challenge challenge, TriggerBase triggeredFrom, ChallengeOutcome outcome)
    {
        handlers.ForEach(delegate(ChallengeFinished x) {
            x(challenge, triggeredFrom, outcome);
        });
    }
}

/// <summary>
/// Message event base.  type safe implementation of memberwise delegate invocation used by .NET events
/// </summary>
public class MessageEventBase<T>
{
    protected List<T> handlers = new List<T>();

    public void RegisterHandler(T t)
    {
        handlers.Add(t);
    }

    public void UnregisterHandler(T t)
    {
        // Remove drops only the first matching entry, so a delegate registered twice must be
        // unregistered twice.
        handlers.Remove(t);
    }
}
