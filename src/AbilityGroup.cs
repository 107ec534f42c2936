/// <summary>
/// Four categories an ability can belong to: attack, spells, items or hidden.
/// </summary>
public enum AbilityGroup
{
    ATTACK,
    SPELLS,
    ITEMS,
    HIDDEN
}
