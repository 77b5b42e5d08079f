/*
 * Central table of audio asset paths, grouped by UI, common feedback, training, each level and the
 * opening and ending stories, so callers name a sound by constant rather than by file path. No
 * value has a file extension. Many contain spaces, punctuation and non-ASCII characters, so each
 * string must match the asset's folder and file name exactly.
 */
using UnityEngine;

public class SoundConfigs
{
    //UI
    public const string Sound_Pop_Up_Open = "Sound/UI/pop_up_open";
    public const string Sound_Pop_Up_Close = "Sound/UI/pop_up_close";
    /// <summary>
    /// Sound_ClickBtn and Sound_Button point to different files in the same folder, and
    /// Sound_SelectTool reuses the button36 name under Tools/.
    /// </summary>
    public const string Sound_ClickBtn = "Sound/UI/button";
    public const string Sound_Camera = "Sound/UI/camera4";
    public const string Sound_ToolFinish = "Sound/UI/shiny";
    public const string Sound_LevelFinish = "Sound/UI/magicfinish";
    public const string Sound_LevelFailed = "Sound/UI/Menu_FailError09";
    public const string Sound_RopeSwing = "Sound/UI/RopeSwing";
    public const string Sound_ToolDoneIcon = "Sound/UI/pencil";
    public const string Sound_Heart = "Sound/UI/heart";
    public const string Sound_Button = "Sound/UI/button36";
    public const string Sound_Logo = "Sound/Logo/title - Nerdy girl 5 - Make Me the Perfect Wedding Bride";
    /// <summary>
    /// The ASCII apostrophe here is part of the file name.
    /// </summary>
    public const string Sound_PlayVoice = "Sound/UI/let's play";

    //Common
    public const string Sound_Amazing = "Sound/Common/amazing";
    public const string Sound_Fresh = "Sound/Common/Fresh";
    public const string Sound_Nice = "Sound/Common/Nice";
    public const string Sound_Oh_Fresh = "Sound/Common/Oh, fresh!";
    public const string Sound_Oh_Amazing = "Sound/Common/It's amazing!";
    public const string Sound_Ouch = "Sound/Common/Ouch";
    public const string Sound_Perfect = "Sound/Common/perfect";
	public const string Sound_Sparkling = "Sound/Common/sparkling";

    /// <summary>
    /// Sound_ToolPlate uses the RopeSwing name but under Sound/Common, a different folder from
    /// Sound_RopeSwing's Sound/UI.
    /// </summary>
    public const string Sound_ToolPlate = "Sound/Common/RopeSwing";
    /// <summary>
    /// These two and the two training sounds below are rooted at Tools/ rather than Sound/.
    /// </summary>
    public const string Sound_SelectTool = "Tools/button36";
    public const string Sound_HdfxPopup = "Tools/hd_fx_sys_popup";
    //Training
    public const string Sound_Didi = "Tools/didi";
    public const string Sound_Blanket = "Tools/blanket";

    /// <summary>
    /// The numbered training voices are not declared in numeric order, so pick them by constant,
    /// not by their position in the file.
    /// </summary>
    public const string Sound_Voice08 = "Sound/Training/hannah08";
    public const string Sound_Voice09 = "Sound/Training/hannah09";
    public const string Sound_Voice10 = "Sound/Training/hannah10";
    public const string Sound_Voice11 = "Sound/Training/hannah11";
    public const string Sound_Running = "Sound/Training/running";
    public const string Sound_Voice13 = "Sound/Training/hannah13";
    public const string Sound_Voice16 = "Sound/Training/hannah16";
    public const string Sound_Voice12 = "Sound/Training/hannah12";
    public const string Sound_Voice14 = "Sound/Training/hannah14";
    public const string Sound_Voice15 = "Sound/Training/hannah15";
    public const string Sound_Great = "Sound/Training/great";
    public const string Sound_Jump = "Sound/Training/jump";
    public const string Sound_Voice17 = "Sound/Training/hannah17";
    public const string Sound_ShortCountdown = "Sound/Training/ShortCountdown";
    //LEVEL 1
    public const string Lv1_Clothes = "Sound/Lv1/1- Oh, it's so tight!";
    public const string Lv1_Juicer_select = "Sound/Lv1/3 - Oh, I hate fruits and vegetables";
    public const string Lv1_Juicer_drink = "Sound/Lv1/Drink";
    public const string Lv1_Oil = "Sound/Lv1/6- Ew! It's so sticky!";
    public const string Lv1_Run = "Sound/Lv1/4 - Oh, kill me!";
    public const string Lv1_Bicycle = "Sound/Lv1/5- Come on, Zoey! Keep it up!";
    public const string Lv1_Towel = "Sound/Lv1/7 - Oh, fresh!";
    public const string LV1_JuiceMix = "Sound/Lv1/Food processor";
	public const string LV1_WaterPour = "Sound/Lv1/water_pour";
    //LEVEL 2
    public const string Lv2_FacialCleaner = "Sound/Lv2/3 - Move it to wash my face!";
    public const string Lv2_Clean = "Sound/Lv2/2 - Your eyebrows are just like the weed in";
    public const string Lv2_Ance = "Sound/Lv2/1 - Oh, much better~";
    public const string Lv2_Shower = "Sound/Lv2/showerhead_use";
    public const string Lv2_Squeeze = "Sound/Lv2/squeeze";
	//LEVEL 4
	public const string Lv4_WeddingDress = "Sound/Lv4/3 - beautiful";
	public const string Lv4_Hair1 = "Sound/Lv4/2 - No,no,no.!";
	public const string Lv4_Hair2 = "Sound/Lv4/1 - I like this one.";
	public const string Lv4_Necklace = "Sound/Lv4/6 - sparkling";
	public const string Lv4_Flower = "Sound/Lv4/4 - Who will catch my bridal bouquet";
	public const string Lv4_Veil = "Sound/Lv4/5 - So romantic";
	//LEVEL 5
	public const string Lv5_Hammer = "Sound/Lv5/1- watch out the hammer";
	public const string Lv5_HammerHit = "Sound/Lv5/hit";
	public const string Lv5_Color = "Sound/Lv5/3 - I like this color";
	public const string Lv5_Ring = "Sound/Lv5/2 - Yes, I like it!";
	public const string Lv5_Diamond = "Sound/Lv5/4 - choose a big shining diamond";
	//LEVEL 6
	public const string Lv6_Invitation = "Sound/Lv6/3 - choose your favorite one";
	public const string Lv6_Ballon = "Sound/Lv6/2 - I love balloon";
	public const string Lv6_Chair = "Sound/Lv6/4 - put them on the floor";
	public const string Lv6_Arch = "Sound/Lv6/1 - I love this one!";
    //LEVEL 3
    public const string Lv3_EyeLine = "Sound/Lv3/3 - I like it";
    public const string Lv3_EyeShadow = "Sound/Lv3/2 - You know what I want";
    public const string Lv3_lipStick = "Sound/Lv3/1- Oh, you're so sexy";

    //Open Story Adam
    public const string Adam_1 = "Sound/OpenStory/Adam/1 - I'm so happy you are getting married to your childhood-2";
    /// <summary>
    /// These story paths use typographic apostrophes and ellipsis characters; retyping them with
    /// plain keyboard characters breaks the match with the asset name.
    /// </summary>
    public const string Adam_2 = "Sound/OpenStory/Adam/2 - How’s your wedding Everything OK-2";
    public const string Adam_3 = "Sound/OpenStory/Adam/3 - Oh no!!! How could you leave all the things to Daniel-2";
    public const string Adam_4 = "Sound/OpenStory/Adam/4 - You need to choose your wedding dress, shoes, ring…. I’m so excited -2";
    public const string Adam_5 =  "Sound/OpenStory/Adam/5 - Oh, look at you! Your wedding is in 1 week-2";
    public const string Adam_6 = "Sound/OpenStory/Adam/6 - You need to prepare now-2";
    public const string Adam_7 = "Sound/OpenStory/Adam/7 - This is a war-2";
    public const string Adam_8 = "Sound/OpenStory/Adam/8 - For your flesh, acnes, messy hair and …-2";
    public const string Adam_9 = "Sound/OpenStory/Adam/9 - Trust me, my sweetheart.-2";
    public const string Adam_10 = "Sound/OpenStory/Adam/10 - I have a plan-2";
    //Open Story Zoey
    public const string Zoey_1 = "Sound/OpenStory/Zoey/1 - Thank you";
    public const string Zoey_2 = "Sound/OpenStory/Zoey/2 - Eh… Maybe… I just finished my paper.";
    public const string Zoey_3 = "Sound/OpenStory/Zoey/3 - Daniel is focused on it.";
    public const string Zoey_4 = "Sound/OpenStory/Zoey/4 - Ok, fine. I’ll prepare for it, later";
    public const string Zoey_5 = "Sound/OpenStory/Zoey/5 - Oh, wait.. A war For what";
    public const string Zoey_6 = "Sound/OpenStory/Zoey/6 - OK, OK… I got it.";
    public const string Zoey_7 = "Sound/OpenStory/Zoey/7 - So, as my bestie, you must help me";

    //Ending story Daniel
    public const string Daniel_1 = "Sound/Ending/Daniel/1 - I promise to love and care for you";
    public const string Daniel_2 = "Sound/Ending/Daniel/2 - and I will try in every way to";
    public const string Daniel_3 = "Sound/Ending/Daniel/3 - I will always be honest with you, kind, patient and forgiving";
    public const string Daniel_4 = "Sound/Ending/Daniel/4 - But most of all, I promise to be a true and loyal friend to you. I";

    //Ending story Adam
    public const string AdamEnding_1 =  "Sound/Ending/Adam/1 - Oh, that’s my girl";
    //Ending story Zoey
    public const string ZoeyEnding_1 = "Sound/Ending/Zoey/1 - On this day, I give you my heart, my promise";
    public const string ZoeyEnding_2 = "Sound/Ending/Zoey/2- That I will walk with you, hand in hand,";
    public const string ZoeyEnding_3 = "Sound/Ending/Zoey/3 - wherever our journey leads us, living,";


}
