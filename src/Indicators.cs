/*
 * Exposes one reachable instance that spawns direction tips as its own children and removes them
 * by name or all at once. A prefab passed to showIndicator takes priority over the one set on the
 * component. With neither, nothing is shown.
 */
using UnityEngine;

public class Indicators : MonoBehaviour
{

    public ToolTips tipsPrefab;

    public static Indicators Instance;


    private void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }



    public void showIndicator(Vector3 pos, string name, ToolTips.Direction dire = ToolTips.Direction.FACE_DEFAULT, ToolTips prefab = null)
    {
        ToolTips tipPrefab = null;
        if (prefab != null)
        {
            tipPrefab = prefab;
        }
        else if (tipsPrefab != null)
        {
            tipPrefab = tipsPrefab;
        }

        if (tipPrefab == null) return;

        ToolTips tip = Instantiate(tipPrefab);
        tip.transform.SetParent(transform, false);
        // FACE_DEFAULT lets the tip choose its own facing from where pos lies relative to the
        // screen centre.
        if (dire == ToolTips.Direction.FACE_DEFAULT)
        {
            tip.showIndicator(pos, name);
        }
        else
        {
            tip.showIndicator(pos, dire, name);
        }
    }

    public void removeIndicators()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            Destroy(go);
        }
    }

    /// <summary>
    /// Removes only the first child whose name matches. Tips take the name given to showIndicator,
    /// so duplicate names need repeated calls.
    /// </summary>
    public void removeIndicator(string indicatorName)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            if (go.name.Equals(indicatorName))
            {
                Destroy(go);
                break;
            }
        }
    }
}
