using UnityEngine;

/// <summary>
/// A paint canvas with a texture of its own: width x height pixels centred on this object,
/// pixelsPerUnit to a local unit. A stamp is a round brush of brushSize * brushScale in penColor,
/// or, when a source texture is set, uncovers that picture (kept as white: its own colours); when
/// isErase it clears instead. Nothing is rendered here; pixels holds the result.
/// </summary>
public class RenderTexturePainter : MonoBehaviour
{
    public int width = 256;
    public int height = 256;
    public float pixelsPerUnit = 50f;
    public float brushSize = 0.2f;
    public Color penColor = Color.white;
    public float brushScale = 1f;
    public bool isErase;
    public Texture sourceTexture;

    private Color[] m_pixels;
    // The stroke's last point, in pixels from the centre; null between strokes.
    private Vector3? m_lastPoint;

    /// <summary>
    /// Row by row from the bottom left; clear where nothing is painted.
    /// </summary>
    public Color[] pixels
    {
        get
        {
            if (m_pixels == null) m_pixels = new Color[width * height];
            return m_pixels;
        }
    }

    /// <summary>
    /// Paints at a screen point. join links it to the stroke's last point; source stands in for
    /// sourceTexture for this stamp.
    /// </summary>
    public void Drawing(Vector3 screenPos, Texture source = null, bool join = true)
    {
        Vector3 pos = Camera.main != null ? Camera.main.ScreenToWorldPoint(screenPos) : screenPos;
        Paint(pos, join, source != null ? source : sourceTexture);
    }

    /// <summary>
    /// Draws a line from the stroke's last point to a world point.
    /// </summary>
    public void DrawingLine(Vector3 worldPos)
    {
        Paint(worldPos, true, sourceTexture);
    }

    public void EndDraw()
    {
        m_lastPoint = null;
    }

    public void ClearCanvas()
    {
        m_pixels = null;
        m_lastPoint = null;
    }

    /// <summary>
    /// Shows the finished picture: the whole canvas painted.
    /// </summary>
    public void ShowScribbleComplete()
    {
        Color color = sourceTexture != null ? Color.white : penColor;
        Color[] px = pixels;
        for (int i = 0; i < px.Length; i++)
        {
            px[i] = color;
        }
    }

    private void Paint(Vector3 worldPos, bool join, Texture source)
    {
        Color color = isErase ? Color.clear : (source != null ? Color.white : penColor);
        float radius = brushSize * brushScale * pixelsPerUnit;
        Vector3 to = transform.InverseTransformPoint(worldPos) * pixelsPerUnit;
        to.z = 0;
        Vector3 from = join && m_lastPoint.HasValue ? m_lastPoint.Value : to;
        m_lastPoint = to;
        // Stamps half a brush apart along the line, ending on the new point.
        int steps = (int)(Vector3.Distance(from, to) / System.Math.Max(radius * 0.5f, 1f)) + 1;
        for (int i = 1; i <= steps; i++)
        {
            Stamp(Vector3.Lerp(from, to, (float)i / steps), radius, color);
        }
    }

    private void Stamp(Vector3 point, float radius, Color color)
    {
        Color[] px = pixels;
        float cx = point.x + width / 2f;
        float cy = point.y + height / 2f;
        int x1 = System.Math.Min(width - 1, (int)(cx + radius));
        int y1 = System.Math.Min(height - 1, (int)(cy + radius));
        for (int y = System.Math.Max(0, (int)(cy - radius)); y <= y1; y++)
        {
            for (int x = System.Math.Max(0, (int)(cx - radius)); x <= x1; x++)
            {
                if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
                {
                    px[y * width + x] = color;
                }
            }
        }
    }
}
