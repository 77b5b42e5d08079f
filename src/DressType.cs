/// <summary>
/// The dress-up categories.
/// </summary>
public enum DressType
{
    Flower,
    Hair,
    Necklace,
    Shoes,
    Veil,
    WeddingDress,
}
