using UnityEngine;

/// <summary>
/// World positions (z = 0) of the screen's centre, edges and corners, through the main camera.
/// </summary>
public static class Native2dScreenUtil
{
    public static Vector3 GetScreenCenter()
    {
        return ScreenPoint(0.5f, 0.5f);
    }

    public static Vector3 GetScreenTopCenter()
    {
        return ScreenPoint(0.5f, 1f);
    }

    public static Vector3 GetScreenBottomCenter()
    {
        return ScreenPoint(0.5f, 0f);
    }

    public static Vector3 GetScreenMiddleLeft()
    {
        return ScreenPoint(0f, 0.5f);
    }

    public static Vector3 GetScreenMiddleRight()
    {
        return ScreenPoint(1f, 0.5f);
    }

    public static Vector3 GetScreenTopLeft()
    {
        return ScreenPoint(0f, 1f);
    }

    public static Vector3 GetScreenTopRight()
    {
        return ScreenPoint(1f, 1f);
    }

    public static Vector3 GetScreenBottomLeft()
    {
        return ScreenPoint(0f, 0f);
    }

    public static Vector3 GetScreenBottomRight()
    {
        return ScreenPoint(1f, 0f);
    }

    /// <summary>
    /// x and y are fractions of the screen's width and height from its bottom left.
    /// </summary>
    private static Vector3 ScreenPoint(float x, float y)
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * x, Screen.height * y, 0));
        pos.z = 0;
        return pos;
    }
}
