/*
 * Base controller for a level's UI. Start hooks the tools plate, gathers its BaseTool children
 * into one group, wires the back-to-map and photo buttons, then calls StartAnim. Subclasses report
 * finished tools through onToolDone, which counts distinct tool names and calls LevelFinish when
 * the count reaches m_toolsTotalCount. levelDone plays the finish effects, and replay resets
 * progress. StartAnim, OnShowTools, LevelFinish and checkToolsEnable are hooks for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{

    public ToolsPlate toolsPlate;
    /// <summary>
    /// Set in the Inspector. It must not exceed the number of distinct tool names that get
    /// reported, or LevelFinish never runs.
    /// </summary>
    public int m_toolsTotalCount;
    int m_toolsFinishedCount;
    /// <summary>
    /// Each entry is one group of tools added by AddTools; getTool and ToolsOnLevelDone walk every
    /// group.
    /// </summary>
    List<BaseTool[]> m_toolsList = new List<BaseTool[]>();

    /// <summary>
    /// Maps a tool name to finished, so repeated reports of the same tool count only once.
    /// </summary>
    Dictionary<string, bool> m_toolsFinishedDic=new Dictionary<string, bool>();
    public Button backMap, takePhoto;

    public GameObject anim;

    bool m_isLevelDone;
    protected float delay_time;
    protected string soundPath;
    protected string levelname;

    public Spine.Unity.SkeletonAnimation girl;
    public Spine.Unity.SkeletonAnimation boy;
    public Text text;
    public Transform dialogBg;

    Canvas canvas;
    #region Get
    public string GetLevelName
    {
        get
        {
            return levelname;
        }
    }
    public int toolsTotalCount
    {
        get
        {
            return m_toolsTotalCount;
        }
    }
    public bool isLevelDone
    {
        get
        {
            return m_isLevelDone;
        }
    }
    public List<BaseTool[]> toolsList
    {
        get
        {
            return m_toolsList;
        }
    }
    static int LevelFinishCount = 0;
    #endregion
    protected void SetDialogState(bool state)
    {
        dialogBg.gameObject.SetActive(state);
        text.gameObject.SetActive(state);
    }
    protected void SetButtonState(bool state)
    {
        backMap.gameObject.SetActive(state);
        takePhoto.gameObject.SetActive(state);
    }
	protected virtual void Start()
	{
        // Looks up the GameObject named "Canvas", whose Canvas is later handed to the photo
        // window; a scene without such an object throws here.
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        if (toolsPlate != null)
        {
            toolsPlate.OnPopTools += OnShowTools;
            initTools();
        }
        backMap.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button");
            BackWindow backWindow = Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
            backWindow.SetBgAndClick(BackType.Map, levelname);
        });
        takePhoto.onClick.AddListener(() =>
        {
            var photoWindow = Singleton<PopWindowMgr>.Instance.Open<PhotoWindow>("PhotoWindow", WindowAnimationType.ScaleFromCenter);
            photoWindow.canvas = canvas;
            photoWindow.mask.SetActive(true);
        });
        StartAnim();
    }

    public virtual void StartAnim()
    {
    }
    void initTools()
    {
        BaseTool[] tools = toolsPlate.GetComponentsInChildren<BaseTool>();
        AddTools(tools);
    }
    void AddTools(BaseTool[] tools)
    {
        foreach (BaseTool tool in tools)
        {
            // Each tool asks checkToolsEnable through this handler. The base answer is always
            // true, and subclasses can override it.
            tool.toolEnableCheckHandler += checkToolsEnable;
        }
        m_toolsList.Add(tools);
    }

    public virtual bool checkToolsEnable(BaseTool tool)
    {
        return true;
    }
    /// <summary>
    /// Returns the first tool whose toolName matches exactly, searching the groups in order, or
    /// null when none matches.
    /// </summary>
    public BaseTool getTool(string name)
    {
        foreach (BaseTool[] tools in m_toolsList)
        {
            foreach (BaseTool t in tools)
            {
                if (t.toolName.Equals(name))
                {
                    return t;
                }
            }
        }
        return null;

    }
    protected virtual void OnShowTools()
    {
    }
    public virtual void StartGame()
    {
        if (toolsPlate != null)
            toolsPlate.popTools();
        UIButton.ShowUIButton();
    }

    /// <summary>
    /// 显示小星星特效
    /// </summary>
    protected void showToolParticles(Vector3 pos)
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");
        GameObject obj = Instantiate(Resources.Load<GameObject>("Particle/1toolstar"));
        // The particle is parented to the root-level Canvas without keeping its world position,
        // then placed at pos in world space.
        obj.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        obj.transform.position = pos;
    }
    public virtual void levelDone()
    {

        // The finish sounds and particles play once, until replay clears m_isLevelDone.
        if (!m_isLevelDone)
        {
            m_isLevelDone = true;
            AudioManager.Instance.PlaySoundEffect("Sound/UI/magicfinish", 1f, 1f);
            AudioManager.Instance.PlaySoundEffect("Sound/UI/heart", 1f, 1f);
            GameObject obj = Instantiate(Resources.Load<GameObject>("Particle/particles_finishlevel"));
            obj.transform.SetParent(GameObject.Find("/Canvas").transform, false);
            obj.name = "particles_finishlevel";
        }


    }

    public void ToolsOnLevelDone()
    {
        foreach (BaseTool[] tools in m_toolsList)
        {
            foreach (BaseTool tool in tools)
            {
                tool.OnLevelDone();
            }
        }
    }
    /// <summary>
    /// With m_toolsTotalCount 3, the reports "a", "b", "a", "c" give counts 1, 2, 2, 3, and the
    /// last report calls LevelFinish. A later new name raises the count past the total without
    /// calling LevelFinish again.
    /// </summary>
    protected virtual void onToolDone(string toolName)
    {
        if (isToolFinished(toolName)) return;
        Debug.Log("toolDone-------------------->" + toolName);
        m_toolsFinishedDic[toolName] = true;
        m_toolsFinishedCount++;
        if (m_toolsFinishedCount == m_toolsTotalCount)
        {
            Debug.Log("Finish");
            LevelFinish();

        }
    }
    protected virtual void LevelFinish()
    {

    }
    /// <summary>
    /// A name never reported counts as not finished.
    /// </summary>
    public bool isToolFinished(string toolName)
    {
        if (m_toolsFinishedDic.ContainsKey(toolName))
        {
            if (m_toolsFinishedDic[toolName])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Clears progress so tools are counted again and levelDone can play its effects once more. The
    /// tool groups and their handlers stay in place.
    /// </summary>
    public virtual void replay()
    {
        m_isLevelDone = false;
        m_toolsFinishedDic.Clear();
        m_toolsFinishedCount = 0;
    }
}
