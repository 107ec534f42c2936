/// <summary>
/// Callback receiving the TriggerBase that was clicked.
/// </summary>
public delegate void EventTriggerClicked(TriggerBase tb);
