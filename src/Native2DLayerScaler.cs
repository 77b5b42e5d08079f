using UnityEngine;

/// <summary>
/// While enabled, scales its layer down so its 16:9 design fits the width of a narrower screen.
/// </summary>
public class Native2DLayerScaler : MonoBehaviour
{
    private const float DESIGN_ASPECT = 1920f / 1080f;

    private Vector3 m_scale;

    void Awake()
    {
        m_scale = transform.localScale;
    }

    void Update()
    {
        float scale = Mathf.Min(1f, (float)Screen.width / Screen.height / DESIGN_ASPECT);
        transform.localScale = m_scale * scale;
    }
}
