using UnityEngine;

/// <summary>
/// Keeps its object at its anchor plus offset, in its parent's space. The anchor is where the
/// object starts, less the offset it starts with.
/// </summary>
public class Native2dAnchorOffset : MonoBehaviour
{
    public Vector2 offset;

    private Vector3 m_anchor;

    void Awake()
    {
        m_anchor = transform.localPosition - new Vector3(offset.x, offset.y, 0);
    }

    void LateUpdate()
    {
        transform.localPosition = m_anchor + new Vector3(offset.x, offset.y, 0);
    }
}
