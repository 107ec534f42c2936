/// <summary>
/// The two dialog kinds: a yes/no question or a single OK.
/// </summary>
public enum EventDialogType
{
    YES_NO,
    OK
}
