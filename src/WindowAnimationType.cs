/// <summary>
/// How a pop-up window opens and closes.
/// </summary>
public enum WindowAnimationType
{
    ScaleFromCenter,
}
