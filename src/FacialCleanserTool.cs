/*
 * Spreads foam as the tool is dragged. Each point in foamZonePoints near the drag position gets
 * one foam instance, keyed by its coordinates so it is created once. Coverage drives the slider.
 * Once foam exists at all but five points, the tool returns home and disables dragging. After its
 * return tween, it hides itself and activates the shower tool. A countdown in Update limits how
 * often the foam sound restarts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class FacialCleanserTool : FoamToolNoHand
{
    private bool isCleanserDone = false;
    public GameObject showerTool;
    private bool firstPlay;

    public Transform UIEffect;

    protected override void Start()
    {
        base.Start();
        SpaUI._instance.slider.value = 0;
        firstPlay = true;

        playtime = 0.7f;
        isPlay = false;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        AudioManager.Instance.StopMusicByPath(addFoamSoundPath);
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (firstPlay)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Lv2/3 - Move it to wash my face!");
            firstPlay = false;
        }
        SpaUI._instance.slider.gameObject.SetActive(true);
    }

    /// <summary>
    /// Seconds left on the current foam sound. Update lowers it while isPlay is true, and a new
    /// sound may start once it drops below 0.1.
    /// </summary>
    private float playtime;
    private bool isPlay;
    void Update()
    {
        if (isPlay)
        {
            playtime -= Time.deltaTime;
        }
    }

    public override void AddFoam(Vector3 worldPos)
    {
        // Works in foamAddContainer's local space, the same space CreateFoam uses for foam
        // positions.
        Vector2 point = foamAddContainer.InverseTransformPoint(worldPos);

        for (int i = 0; i < foamZonePoints.Count; i++)
        {
            Vector2 fp = foamZonePoints[i];

            string key = fp.x + "-" + fp.y;

            // The radius scales with grid width: a gridSize.x of 20 gives 0.15 local units. Every
            // uncovered point in range gets foam in one call.
            if (Vector2.Distance(point, fp) < checkData.gridSize.x * 0.0075f &&
                    !foamsDictionary.ContainsKey(key) && !isCleanserDone)
            {
                CreateFoam(fp, key);
                CheckToolDone();
                if (!string.IsNullOrEmpty(addFoamSoundPath))
                {

                    // With 0.7 s per sound, a new play starts only on the first foam or after
                    // about 0.6 s have passed.
                    if (!isPlay || playtime < 0.1f)
                    {
                        isPlay = true;
                        playtime = 0.7f;
                        AudioManager.Instance.PlaySoundEffect(addFoamSoundPath);
                    }
                }
            }
        }
    }

    private void CreateFoam(Vector2 pos, string key)
    {
        Transform foam = GameObject.Instantiate(foamPrefab);
        foam.parent = foamAddContainer;
        foam.localScale = Vector3.one;
        // z steps by -0.01 per existing child, so later foam sits in front. x and y get random
        // jitter of up to randomOffset.
        foam.localPosition = new Vector3(pos.x + UnityEngine.Random.Range(-randomOffset, randomOffset),
                                         pos.y + UnityEngine.Random.Range(-randomOffset, randomOffset),
                                         -foamAddContainer.childCount * 0.01f);
        foamsDictionary[key] = foam;
    }

    private void CheckToolDone()
    {
        // Five points are left out of the target. With 105 points, the tool finishes at 100 foams,
        // where the slider value is exactly 1.
        int foamPointTatol = foamZonePoints.Count - 5;
        float value = (float)foamsDictionary.Count / (float)foamPointTatol;
        SpaUI._instance.ChangeSliderValue(value);
        if (foamsDictionary.Count >= foamPointTatol)
        {
            isCleanserDone = true;
            AudioManager.Instance.StopMusicByPath(addFoamSoundPath);
            Finish();
        }
    }

    private void Finish()
    {
        AudioManager.Instance.StopMusicByPath(addFoamSoundPath);
        // ActionEvent runs when the drag's return tween is over, swapping this tool for the shower
        // tool.
        m_drag.OnTweenOverAction += ActionEvent;
        m_drag.BackPosition();
        m_drag.enabled = false;
        SpaUI._instance.slider.gameObject.SetActive(false);

        showToolParticles(UIEffect.position);
    }

    void ActionEvent(UGUIDrag drag)
    {
        gameObject.SetActive(false);
        showerTool.SetActive(true);
    }

    public override void ResetStatus()
    {
        base.ResetStatus();

    }
}
