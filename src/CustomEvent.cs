/// <summary>
/// Callback taking any number of untyped arguments, passed in as one object array.
/// </summary>
public delegate void CustomEvent(params object[] data);
