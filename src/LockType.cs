/// <summary>
/// What a LockIcon locks; picks the pack the mini store offers and the purchase that unlocks it.
/// </summary>
public enum LockType
{
    Level,
    Decorations,
    Tools,
}
