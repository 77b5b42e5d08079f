/// <summary>
/// What a make-up brush paints.
/// </summary>
public enum PaintType
{
    Eye,
    Mouth,
    Eyeline,
    Eyelash,
    Blusher,
}
