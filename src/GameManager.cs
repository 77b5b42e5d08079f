using UnityEngine;

/// <summary>
/// Game-wide state: the make-up and dress choices, and the level progress saved through
/// UnlockManager's map-level keys.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Height kept free at the bottom for the banner, in canvas units.
    /// </summary>
    public static float AdAreaHeight = 0f;

    public int eyeShadowIndex;
    public int eyelineInex;
    public int eyelashIndex;
    public int lipStickIndex;
    public int blusherIndex;
    public int flowerIndex;
    public int hairIndex;
    public int veilIndex;
    public int necklaceIndex;
    public int shoesIndex;
    public int weddingDressIndex;

    /// <summary>
    /// True while the map is entered from the home page (no banners then).
    /// </summary>
    public bool HomeTOMap;
    /// <summary>
    /// levelClick[k] is true once level k (1 to 6) is done.
    /// </summary>
    public bool[] levelClick = new bool[7];
    /// <summary>
    /// True once level 6 is done.
    /// </summary>
    public bool gameFinish;

    private GameManager()
    {
        SetLevelClickState(UnlockManager.instance.GetUnlockMapLevel());
    }

    /// <summary>
    /// Level done: opens the next one; the last one finishes the game.
    /// </summary>
    public void SetMaxLevel(int level)
    {
        UnlockManager.instance.SetUnlockMapLevel(Mathf.Min(level + 1, 6));
        if (level >= 6)
        {
            UnlockManager.instance.SaveAllLevelFinished();
        }
        GameData.Instance.loadDatas();
        SetLevelClickState(GameData.Instance.MaxAvailableId);
    }

    /// <summary>
    /// Every level below the highest open one is done; all of them once the game is finished.
    /// </summary>
    public void SetLevelClickState(int maxAvailableId)
    {
        gameFinish = UnlockManager.instance.GetAllLevelFinished() == 1;
        for (int i = 1; i < levelClick.Length; i++)
        {
            levelClick[i] = i < maxAvailableId || gameFinish;
        }
    }

    /// <summary>
    /// Progress back to level 1, choices cleared.
    /// </summary>
    public void Reset()
    {
        UnlockManager.instance.ResetMapLevel();
        eyeShadowIndex = eyelineInex = eyelashIndex = lipStickIndex = blusherIndex = 0;
        flowerIndex = hairIndex = veilIndex = necklaceIndex = shoesIndex = weddingDressIndex = 0;
        GameData.Instance.loadDatas();
        SetLevelClickState(GameData.Instance.MaxAvailableId);
    }
}
