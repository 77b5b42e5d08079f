using UnityEngine;

/// <summary>
/// Saved data read at loading: the highest level open and the sound setting.
/// </summary>
public class GameData
{
    private static GameData _instance;
    public static GameData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameData();
                _instance.loadDatas();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Highest level open, 1 to 6.
    /// </summary>
    public int MaxAvailableId;

    private bool m_audioOn;
    /// <summary>
    /// On by default; setting it saves it.
    /// </summary>
    public bool AudioOn
    {
        get { return m_audioOn; }
        set
        {
            m_audioOn = value;
            PlayerPrefs.SetInt("AudioOn", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public void loadDatas()
    {
        MaxAvailableId = UnlockManager.instance.GetUnlockMapLevel();
        m_audioOn = PlayerPrefs.GetInt("AudioOn", 1) == 1;
    }
}
