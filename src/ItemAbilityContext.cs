/// <summary>
/// Item-use context that does not use the turn and finishes at exactly the Item's target count.
/// </summary>
public class ItemAbilityContext : AbilityContext
{
    public Item Item;

    public ItemAbilityContext(string spellId, CombatChallengeEntity caster) : base(spellId, caster, 1)
    {
        UsesTurn = false;
    }

    public override bool IsFinished {
        get {
            return Item.TargetCount == base.Targets.Count;
        }
    }
}
