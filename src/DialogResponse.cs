/// <summary>
/// Callback receiving a Dialog together with the response string given for it.
/// </summary>
public delegate void DialogResponse(Dialog dialog, string response);
