/*
 * Lays down foam where the tool is dragged and tracks it per grid point so that another tool can
 * remove it. Candidate points come from checkData, and each point holds at most one foam, keyed in
 * foamsDictionary by its x and y joined with a dash. AddFoam and RemoveFoam convert a world
 * position into foamAddContainer's local space and compare it with every point. The dictionary,
 * not the container's children, decides whether the area counts as cleared. Start must run before
 * either call, since it sets up the point list and the dictionary.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class FoamToolNoHand : BaseTool
{
    [Space]
    [Header("Foam Tool Setting")]
    public ScribbleCheckData checkData;
    public Transform foamPrefab;
    public Transform foamAddContainer;

    [Header("Sound Effect")]
    public AudioClip addFoamSound;
    public AudioClip removeFoamSound;
    public string addFoamSoundPath;
    public string removeFoamSoundPath;

    [Header("Random Offset/Scale")]
    public float randomOffset = 0.25f;
    public float randomScale = 0.5f;

    protected List<Vector2> foamZonePoints;
    /// <summary>
    /// Holds the spawned foam for each point. An entry leaves the dictionary as soon as its shrink
    /// starts, not when the object is destroyed.
    /// </summary>
    public Dictionary<string, Transform> foamsDictionary;

    protected override void Start()
    {
        base.Start();
        foamZonePoints = checkData.checkPoints;
        foamsDictionary = new Dictionary<string, Transform>();
    }

    protected override void OnClickTool()
    {
        base.OnClickTool();
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);

        // Uses the mouse position converted through the main camera, not the position carried by
        // the drag event.
        AddFoam(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    }

    public override void ResetStatus()
    {
        base.ResetStatus();

        ResetAnim();
        removeAllFoams();
    }

    public override void OnLevelDone()
    {
        removeAllFoams();
    }

    private void removeAllFoams()
    {
        // Each child gets the shrink tween. Destruction waits for the 0.25 s tween, so childCount
        // stays fixed during the loop.
        for (var i=0; i<foamAddContainer.childCount; i++)
        {
            RemoveFoarmAnim(foamAddContainer.GetChild(i));
        }
        ClearFoamData();
    }

    public virtual void AddFoam(Vector3 worldPos)
    {
        var pos = (Vector2)foamAddContainer.InverseTransformPoint(worldPos);

        for (var i=0; i<foamZonePoints.Count; i++)
        {
            var zonePos = foamZonePoints[i];
            var zonekey = zonePos.x + "-" + zonePos.y;

            // The reach is one percent of the grid width. For example, with gridSize.x of 50, a
            // point within 0.5 local units gets foam. One drag event can fill several points, and
            // each new foam plays the add sound.
            if (!foamsDictionary.ContainsKey(zonekey) && Vector2.Distance(pos, zonePos) < checkData.gridSize.x * 0.01f)
            {
                var foam = Instantiate(foamPrefab);
                foam.parent = foamAddContainer;
                // The parent is set first, so childCount already includes this foam. With two
                // earlier foams, z is -0.03, and each newer foam sits 0.01 lower in z than the one
                // before.
                foam.localPosition = new Vector3(zonePos.x + UnityEngine.Random.Range(-randomOffset, randomOffset), 
                    zonePos.y + UnityEngine.Random.Range(-randomOffset, randomOffset), -foamAddContainer.childCount * 0.01f);

                foamsDictionary[zonekey] = foam;

                if (addFoamSound)
                {
                    AudioManager.Instance.PlaySoundEffect(addFoamSound);
                }
                else if (!string.IsNullOrEmpty(addFoamSoundPath))
                {
                    AudioManager.Instance.PlaySoundEffect(addFoamSoundPath);
                }
                
            }
        }
    }

    public void RemoveFoam(Vector3 worldPos, float radius)
    {
        var pos = (Vector2)foamAddContainer.InverseTransformPoint(worldPos);

        for (var i=0; i<foamZonePoints.Count; i++)
        {
            var zonePos = foamZonePoints[i];
            var zonekey = zonePos.x + "-" + zonePos.y;

            // Unlike AddFoam, the reach here is the caller's radius, measured in the container's
            // local units.
            if (foamsDictionary.ContainsKey(zonekey) && Vector2.Distance(pos, zonePos) < radius)
            {
                RemoveFoarmAnim(foamsDictionary[zonekey]);

                foamsDictionary.Remove(zonekey);
            }
        }
    }

    private void RemoveFoarmAnim(Transform foam)
    {
        if (removeFoamSound)
        {
            AudioManager.Instance.PlaySoundEffect(removeFoamSound);
        }
        else if (!string.IsNullOrEmpty(removeFoamSoundPath))
        {
            AudioManager.Instance.PlaySoundEffect(removeFoamSoundPath);
        }

        // The sound plays once per foam, so clearing many points in one call layers it. The foam
        // shrinks to zero over 0.25 s and is destroyed only after that.
        foam.DOScale(0f, 0.25f).OnComplete(() =>
        {
            Destroy(foam.gameObject);
        });
    }

    public void ClearFoamData()
    {
        foamsDictionary.Clear();
    }

    /// <summary>
    /// Counts only tracked keys, so foam that is still shrinking already counts as removed.
    /// </summary>
    public bool isCleared()
    {
        return foamsDictionary.Count == 0;
    }
}
