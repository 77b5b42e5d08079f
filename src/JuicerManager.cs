/*
 * Runs the juicer pop-up. Start picks three distinct random vegetables and shows them as targets.
 * Each matching drop through DragVegetable fills the next content slot. After the third, dragging
 * is turned off and a finger points to the cap. Clicking the cap enables the press button. The
 * press button runs the mixer animation for 2 s, then shows the after-mixing state. FinishEvent
 * fires on close only when autoClose is set, which BlenderTool does after pouring.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class JuicerManager : PopWindow
{
    public List<Sprite> vegetableSprites;
    public List<Sprite> pieceSprites;
    List<int> vegetableIndex;
    public List<Image> selectImage;
    public List<Image> Contents;
    int count;
    public Transform vegetableGroup;
    public static JuicerManager _instance;
    FingerTool fingerTool;
    public Button press;
    public Spine.Unity.SkeletonAnimation skeleton;
    public GameObject juiceGroup;
    public GameObject capGroup;
    public GameObject afterMixing;
    public Button cap;
    public event System.Action FinishEvent;

    public bool autoClose = false;
    public Button close;

    public override void Start()
    {
        base.Start();
        // Start scales the window to 0.9; Lead shrinks it to 0.8 when the hint is shown.
        transform.localScale = new Vector3(0.9f, 0.9f, 0);
        _instance = this;
        count = 0;
        autoClose = false;
        vegetableIndex = new List<int>();
        juiceGroup.SetActive(true);
        skeleton.gameObject.SetActive(false);
        RandomIndex();

        press.onClick.AddListener(delegate {
            AudioManager.Instance.PlaySoundEffect("Sound/Lv1/Food processor",1,0);
            // Safe to dereference here: press only becomes enabled after the cap click, which
            // already used fingerTool.
            fingerTool.gameObject.SetActive(false);
            juiceGroup.SetActive(false);
            skeleton.gameObject.SetActive(true);
            skeleton.state.SetAnimation(0, "animation", true);
            StartCoroutine(StopMix());
        });

        cap.onClick.AddListener(delegate {
            fingerTool.gameObject.SetActive(false);
            cap.gameObject.transform.DOLocalMove(new Vector3(15, -142.5f, 0), 1, true).OnComplete(delegate {
                fingerTool.gameObject.SetActive(true);
                fingerTool.ShowScale(press.gameObject.transform.position + new Vector3(0.2f, -0.2f, 0), Vector3.one, Vector3.one * 1.2f, 0.5f, -1);
                press.enabled = true;
            });
        });
        // Cap and press are disabled until their earlier step enables them: the third vegetable
        // enables the cap, and the cap click enables the press.
        press.enabled = false;
        cap.enabled = false;
        close.onClick.AddListener(delegate {
            // A manual close leaves autoClose false, so OnClosed does not raise FinishEvent.
            Close();
        });
    }

    public void ShowMaskAndFinger()
    {
        StartCoroutine(Lead());
    }


    IEnumerator StopMix()
    {
        yield return new WaitForSeconds(2);
        AudioManager.Instance.StopSoundEffect("Sound/Lv1/Food processor");
        juiceGroup.SetActive(false);
        skeleton.gameObject.SetActive(false);
        capGroup.SetActive(true);
        afterMixing.SetActive(true);
    }

    void RandomIndex()
    {
        // Draws until three different indices are found, so vegetableSprites needs at least three
        // entries or the loop cannot end.
        while (vegetableIndex.Count<3)
        {
            int rndIndex = Random.Range(0, vegetableSprites.Count);
            if (!vegetableIndex.Contains(rndIndex))
            {
                vegetableIndex.Add(rndIndex);
            }
        }
        SetImage();
    }

    void SetImage()
    {
        for (int i = 0; i < vegetableIndex.Count; i++)
        {
            int index = vegetableIndex[i];
            Debug.Log("Index " + index);
            // selectImage[i] shows the i-th chosen vegetable, so selectImage needs at least three
            // images.
            selectImage[i].sprite = vegetableSprites[index];
            selectImage[i].SetNativeSize();
        }
    }

    IEnumerator Lead()
    {
        transform.localScale = new Vector3(0.8f, 0.8f, 0);
        yield return new WaitForSeconds(0.8f);
        // Uses the sprite index as the child index, which relies on vegetableGroup's children
        // being in the same order as vegetableSprites.
        int firstIndex = vegetableIndex[0];
        CreateFinger();
        fingerTool.ShowTips(vegetableGroup.GetChild(firstIndex).position, press.gameObject.transform.position + new Vector3(0,0.5f,0), 2.5f, 100);
    }


    /// <summary>
    /// Returns true when the dropped index is one of the three chosen ones. It fills the slot at
    /// the current count and then advances count.
    /// </summary>
    public bool DragVegetable(int index)
    {
        for (int i = 0; i < vegetableIndex.Count; i++)
        {
            if (index == vegetableIndex[i])
            {
                if (fingerTool)
                {
                    fingerTool.gameObject.SetActive(false);
                }
                SetContentImage(index);
                count++;
                return true;
            }
        }
        return false;
    }

    void SetContentImage(int index)
    {
        // count is the slot before the increment in DragVegetable; for example, the third match
        // writes to Contents[2].
        Contents[count].sprite = pieceSprites[index];
        Contents[count].color = new Color(1, 1, 1, 1);
        // The third match turns off all vegetable drags and moves the hint to the cap.
        if (count == 2)
        {
            SetDragFalse();
        }
    }


    void SetDragFalse()
    {
        for (int i = 0; i < vegetableGroup.childCount; i++)
        {
            vegetableGroup.GetChild(i).GetComponent<UGUIDrag>().enabled = false;
        }
        CreateFinger();
        fingerTool.ShowScale(cap.gameObject.transform.position + new Vector3(0.2f, -0.5f, 0), Vector3.one, Vector3.one * 1.2f, 0.5f, -1);
        cap.enabled = true;
    }

    /// <summary>
    /// Creates the shared finger the first time and only shows it again on later calls.
    /// </summary>
    void CreateFinger()
    {
        if (fingerTool == null)
        {
            fingerTool = FingerTool.Create();
        }
        else
        {
            fingerTool.gameObject.SetActive(true);
        }
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        if (fingerTool != null)
        {
            fingerTool.gameObject.SetActive(false);
        }
        // Both conditions are needed: a subscriber, and a close started by BlenderTool rather than
        // by the close button.
        if (FinishEvent != null && autoClose)
        {
            FinishEvent();
        }
    }

}
