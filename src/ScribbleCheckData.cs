using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The foam check grid set by the scene: checkPoints in the foam container's local space and the
/// size of a grid cell (the foam tools reach gridSize.x hundredths of a local unit).
/// </summary>
public class ScribbleCheckData : MonoBehaviour
{
    public List<Vector2> checkPoints = new List<Vector2>();
    public Vector2 gridSize = new Vector2(50f, 50f);
}
