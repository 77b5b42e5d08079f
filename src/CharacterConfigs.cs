/*
 * Holds the character's animation names, dress slot names and atlas paths, plus static helpers
 * that turn a wear type and item id into a slot name, atlas file or item name. Every helper
 * returns an empty string or empty array for unknown input instead of throwing, so callers must
 * check for that. The slot names use the same prefix_number form that getWearPath builds.
 */
using UnityEngine;

public class CharacterConfigs
{
    #region character actions

    public const string Blower = "blower";
    public const string Carry = "carry";
    public const string CarryAndJump = "carryandjump";
    public const string CarryAndJump2 = "carryandjump2";
    public const string Default = "default"; // 站立摆动
    public const string DefaultStatic = "default2";
    public const string DefaultCloseMouth = "default3"; //闭
    public const string Dizzy = "dizzy";
    public const string Dizzy2 = "dizzy2";
    public const string Eat = "eat";
    public const string Happy = "happy";
    public const string Left1 = "left_1";
    public const string Left2 = "left_2";
    public const string Right1 = "right_1";
    public const string Right2 = "right_2";
    public const string Scare = "scare";
    public const string Seefood = "seefood";
    public const string Sleep = "sleep";
    public const string TakeHeight = "takeheight";
    public const string Trying = "trying";
    public const string Walk = "walk";
    public const string Walkandsit = "walkandsit";
    public const string Walkandsit2 = "walkandsit2";

    #endregion

    // dress
    public const string Hat = "hat_1";
    public const string Clothes = "cloth_1";
    public const string Glasses = "decoration_2";
    public const string Bowknot = "decoration_3";
    public const string SmallNecklace = "decoration_6";
    public const string BigNecklace = "decoration_7";

    // dress atlas
    public const string ClothesAtlasAssetFile = "clothes/cloth_Atlas";
    public const string HatsAtlasAssetFile = "hats/hat_Atlas";
    public const string DecosAtlasAssetFile = "decoretions/decoration_Atlas";

    /// <summary>
    /// Indexed by level number through getPrefabByLevel; all six entries hold the same prefab name,
    /// so every valid level yields the same result.
    /// </summary>
    public static string[] CharacterInLevels = new[]
        {"common_character", "common_character", "common_character", "common_character", "common_character", "common_character"};


    /// <summary>
    /// None is 0, so an unassigned value means nothing worn; every helper below returns an empty
    /// result for it.
    /// </summary>
    public enum WearType
    {
        None = 0,
        Hat,
        Clothes,
        Decoration
    }

    /// <summary>
    /// Valid levels are 0 to CharacterInLevels.Length - 1, that is 0 to 5; anything outside logs
    /// and returns string.Empty.
    /// </summary>
    public static string getPrefabByLevel(int level)
    {
        if (level < 0 || level >= CharacterInLevels.Length)
        {
            Debug.Log("level not found :" + level);
            return string.Empty;
        }
        return CharacterInLevels[level];
    }

    /// <summary>
    /// Hats and clothes have one slot whatever the id; decorations choose by id band: below 18
    /// glasses, 18-19 bowknot, 20-21 small necklace, 22 and up big necklace. Example: wearId 19
    /// fails wearId &lt; 18, passes wearId &lt; 20 and gives "decoration_3". Negative ids land in
    /// the glasses band.
    /// </summary>
    public static string getSlotName(WearType wearType, int wearId)
    {
        if (wearType == WearType.Hat)
            return Hat;

        if (wearType == WearType.Clothes)
            return Clothes;

        if (wearType == WearType.Decoration)
        {
            if (wearId < 18)
                return Glasses;
            if (wearId < 20)
                return Bowknot;
            if (wearId < 22)
                return SmallNecklace;
            return BigNecklace;
        }

        return string.Empty;
    }

    /// <summary>
    /// Lists every slot a wear type can occupy, in the same order as the id bands of getSlotName;
    /// unknown types get a new empty array, never null.
    /// </summary>
    public static string[] getSlotNames(WearType wearType)
    {
        if (wearType == WearType.Hat)
            return new[] {Hat};

        if (wearType == WearType.Clothes)
            return new[] {Clothes};

        if (wearType == WearType.Decoration)
            return new[] {Glasses, Bowknot, SmallNecklace, BigNecklace};

        return new string[0];
    }

    public static string getAtlasAssetFile(WearType wearType)
    {
        var atlasPath = string.Empty;
        switch (wearType)
        {
            case WearType.Clothes:
                atlasPath = ClothesAtlasAssetFile;
                break;
            case WearType.Hat:
                atlasPath = HatsAtlasAssetFile;
                break;
            case WearType.Decoration:
                atlasPath = DecosAtlasAssetFile;
                break;
        }
        return atlasPath;
    }

    /// <summary>
    /// Appends the id to a type prefix, e.g. Hat with id 3 gives "hat_3"; the id is not
    /// range-checked and None yields an empty string.
    /// </summary>
    public static string getWearPath(WearType wearType, int id)
    {
        var path = string.Empty;
        switch (wearType)
        {
            case WearType.Clothes:
                path = "cloth_" + id;
                break;
            case WearType.Hat:
                path = "hat_" + id;
                break;
            case WearType.Decoration:
                path = "decoration_" + id;
                break;
        }
        return path;
    }
}
