/*
 * Keeps game progress and unlock state in PlayerPrefs behind a lazily created singleton. The
 * current level lives in the static currentLv, which Init loads and SaveCurrentlv writes back; it
 * starts at 1. Unlock queries check purchase flags first, keyed by GameConfigs.GetIAPID with 1
 * meaning bought: the full pack grants everything, and the decoration and levels packs grant their
 * own groups. Otherwise side icons and tools unlock for 24 hours from a tick timestamp saved under
 * their id, and map scenes unlock by a per-id flag.
 */
using System; using System.IO; using System.Collections.Generic;

using UnityEngine;

public class UnlockManager
{
    private static UnlockManager m_instance;
    public static UnlockManager instance
    {
        get
        {
            // Created on first access, and every later call returns the same object.
            if (m_instance == null)
            {
                m_instance = new UnlockManager();
            }
            return m_instance;
        }
    }
    public static int currentLv = 1;
    public void Init()
    {
        currentLv = PlayerPrefs.GetInt("CurrentLv", 1);
    }

    public void SaveCurrentlv()
    {
        PlayerPrefs.SetInt("CurrentLv", currentLv);
        PlayerPrefs.Save();
    }

    public int GetUnlockMapLevel()
    {
        return PlayerPrefs.GetInt("UnlockMapLevel", 1);
    }

    public void SetUnlockMapLevel(int value)
    {
        // Only raises the stored level: with 3 stored, SetUnlockMapLevel(2) is ignored and
        // SetUnlockMapLevel(5) writes 5. ResetMapLevel is the way back to 1.
        if (GetUnlockMapLevel() < value)
        {
            PlayerPrefs.SetInt("UnlockMapLevel", value);
            PlayerPrefs.Save();
        }
    }
    public void SaveAllLevelFinished()
    {
        PlayerPrefs.SetInt("allLevelFinished", 1);
        PlayerPrefs.Save();
    }
    public int GetAllLevelFinished()
    {
        return PlayerPrefs.GetInt("allLevelFinished", 0);
    }
    public void ResetMapLevel()
    {
        PlayerPrefs.SetInt("UnlockMapLevel", 1);
        PlayerPrefs.SetInt("CurrentLv", 1);
        PlayerPrefs.SetInt("allLevelFinished", 0);
        PlayerPrefs.Save();
        // The static field is reset too, so code reading currentLv sees 1 without calling Init
        // again.
        currentLv = 1;
    }

    public bool GetUnlockFullVersion()
    {
        // Full version means the full pack, or all three separate items together: decorations,
        // levels and ad removal by purchase.
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_ALL"), 0) == 1)
        {
            return true;
        }
        else if(PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_DECORATION"), 0) == 1
            && PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0) == 1 
            && PluginManager.Instance.IsAdRemovedByIAP)
        {
            return true;
        }
        return false;
    }

    public void SaveUnlockFullVersion()
    {
        PlayerPrefs.SetInt(GameConfigs.GetIAPID("IAPID_ALL"), 1);
        PlayerPrefs.Save();
    }

    public bool GetUnlockAllContent()
    {
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_ALL"), 0) == 1)
        {
            return true;
        }
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_DECORATION"), 0) == 1)
        {
            return true;
        }
        return false;
    }

    public void SaveUnlockAllContent()
    {
        PlayerPrefs.SetInt(GameConfigs.GetIAPID("IAPID_DECORATION"), 1);
        PlayerPrefs.Save();
    }

    public bool GetUnlockAllLevel()
    {
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_ALL"), 0) == 1)
        {
            return true;
        }
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0) == 1)
        {
            return true;
        }
        return false;
    }

    public void SaveUnlockAllLevel()
    {
        PlayerPrefs.SetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Full version or the levels pack opens every map scene. Otherwise the scene's own flag, set
    /// to 1 by SaveMapSceneUnlocked, must be above 0.
    /// </summary>
    public bool GetMapSceneUnlockStatus(string id)
    {
        if (GetUnlockFullVersion())
        {
            return true;
        }
        if (GetUnlockAllLevel())
        {
            return true;
        }
        return PlayerPrefs.GetInt(id, 0) > 0;
    }

    public void SaveMapSceneUnlocked(string id)
    {
        PlayerPrefs.SetInt(id, 1);
        PlayerPrefs.Save();
    }

    public bool GetSideIconUnlockStatus(LockIcon icon)
    {
        if(PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_ALL"), 0) == 1)
        {
            return true;
        }
        // A pack unlocks only icons of its own type, decorations for Decorations and levels for
        // Tools, and other types fall through to the timed check.
        if (icon.type == LockType.Decorations && PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_DECORATION"), 0) == 1)
        {
            return true;
        }
        else if (icon.type == LockType.Tools && PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0) == 1)
        {
            return true;
        }
        if (!string.IsNullOrEmpty(icon.id) && PlayerPrefs.HasKey(icon.id))
        {
            // The stored value must be a tick string as written by SaveSideIconUnlock,
            // SaveToolUnlock or SaveById, since long.Parse throws otherwise.
            long tick = long.Parse(PlayerPrefs.GetString(icon.id));
            // Ticks are 100-nanosecond units, so multiplying by 1e-7 gives seconds and dividing by
            // 3600 gives hours. An icon saved 10 hours ago gives 36000 s, which is 10 h and still
            // unlocked; after 25 hours it is locked again.
            float time = (DateTime.Now.Ticks - tick) * 0.0000001f;
            float hours = time / 3600;
            if (hours < 24)
            {
                return true;
            }
        }
        return false;
    }

    public void SaveSideIconUnlock(LockIcon icon)
    {
        if (!string.IsNullOrEmpty(icon.id))
        {
            Debug.Log("Save ID" + icon.id);
            // Saving again restarts the 24-hour window from now.
            PlayerPrefs.SetString(icon.id, DateTime.Now.Ticks.ToString());
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Writes the same tick format as the icon and tool savers, so an id saved here passes their
    /// timed checks.
    /// </summary>
    public void SaveById(string id)
    {
        if (!string.IsNullOrEmpty(id))
        {
            PlayerPrefs.SetString(id, DateTime.Now.Ticks.ToString());
            PlayerPrefs.Save();
        }
    }

    public bool GetToolUnlockStatus(LockIcon icon)
    {
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_ALL"), 0) == 1)
        {
            return true;
        }
        // Unlike side icons, tools are opened by the levels pack whatever the icon type.
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0) == 1)
        {
            return true;
        }
        if (!string.IsNullOrEmpty(icon.id) && PlayerPrefs.HasKey(icon.id))
        {
            long tick = long.Parse(PlayerPrefs.GetString(icon.id));
            float time = (DateTime.Now.Ticks - tick) * 0.0000001f;
            float hours = time / 3600;
            if (hours < 24)
            {
                return true;
            }
        }
        return false;
    }

    public void SaveToolUnlock(LockIcon icon)
    {
        if (!string.IsNullOrEmpty(icon.id))
        {
            PlayerPrefs.SetString(icon.id, DateTime.Now.Ticks.ToString());
            PlayerPrefs.Save();
        }
    }
    public void SaveRateused()
    {
        PlayerPrefs.SetInt("rate_us", 1);
        PlayerPrefs.Save();
    }
    public bool GetRateused()
    {
        return PlayerPrefs.GetInt("rate_us", 0) == 1;
    }

    public void SaveLvCompleteCount()
    {
        // Reads the current count and stores it plus one; ResetLvCompleteCount sets it back to 0.
        PlayerPrefs.SetInt("lv_complete_count", GetLvCompleteCount() + 1);
        PlayerPrefs.Save();
    }
    public void ResetLvCompleteCount()
    {
        PlayerPrefs.SetInt("lv_complete_count", 0);
        PlayerPrefs.Save();
    }
    public int GetLvCompleteCount()
    {
        return PlayerPrefs.GetInt("lv_complete_count", 0);
    }

    public void SaveLvInCount()
    {
        // Counts up from 0 by one per call, like the completion counter.
        PlayerPrefs.SetInt("lv_in", GetLvInCount() + 1);
        PlayerPrefs.Save();
    }
    public int GetLvInCount()
    {
        return PlayerPrefs.GetInt("lv_in", 0);
    }
}
