/*
 * Stores player settings in PlayerPrefs as strings and ints and turns them back into enums with
 * built-in defaults. Each getter checks whether its key exists and returns a default when it does
 * not; otherwise it compares the stored text to one or two enum names and maps anything else to a
 * remaining value. The toggle methods read through their getter, so the first toggle flips away
 * from the default. Two flags count only the key's presence; their stored value is never read.
 */
using System;
using UnityEngine;

public class PrefsUtil : MonoBehaviour
{
    /// <summary>
    /// 获取积分板的显隐模式
    /// </summary>
    public static BoardScoreModel GetBoardScoreModel()
    {
        if (!PlayerPrefs.HasKey("boardscore_model"))
        {
            return BoardScoreModel.Big;
        }
        // Any stored text other than exactly Big, including a different letter case, reads as
        // Small.
        if (BoardScoreModel.Big.ToString().Equals(PlayerPrefs.GetString("boardscore_model")))
        {
            return BoardScoreModel.Big;
        }
        return BoardScoreModel.Small;
    }

    /// <summary>
    /// 改变积分板的显示方式
    /// </summary>
    public static void ChangeBoardScoreModel()
    {
        // With nothing saved the getter reports Big, so the first call writes Small.
        if (BoardScoreModel.Big.Equals(PrefsUtil.GetBoardScoreModel()))
        {
            PlayerPrefs.SetString("boardscore_model", BoardScoreModel.Small.ToString());
        }
        else
        {
            PlayerPrefs.SetString("boardscore_model", BoardScoreModel.Big.ToString());
        }
    }

    /// <summary>
    /// 获取瞄准的控制模式
    /// </summary>
    public static ControlModel GetControlModel()
    {
        if (!PlayerPrefs.HasKey("control_model"))
        {
            return ControlModel.Stay;
        }
        if (ControlModel.Stay.ToString().Equals(PlayerPrefs.GetString("control_model")))
        {
            return ControlModel.Stay;
        }
        return ControlModel.Free;
    }

    /// <summary>
    /// 改变瞄准的控制模式
    /// </summary>
    public static void ChangeControlModel()
    {
        if (ControlModel.Stay.Equals(PrefsUtil.GetControlModel()))
        {
            PlayerPrefs.SetString("control_model", ControlModel.Free.ToString());
        }
        else
        {
            PlayerPrefs.SetString("control_model", ControlModel.Stay.ToString());
        }
    }

    /// <summary>
    /// 改变瞄准的控制模式
    /// </summary>
    public static void ChangeControlModelHome(ControlModel control)
    {
        // Writes the given value directly, whereas ChangeControlModel flips the current one.
        PlayerPrefs.SetString("control_model", control.ToString());
    }

    /// <summary>
    /// 获取瞄准的控制开关
    /// </summary>
    public static ControlSwitch GetControlSwitch()
    {
        if (!PlayerPrefs.HasKey("control_switch"))
        {
            return ControlSwitch.On;
        }
        if (ControlSwitch.On.ToString().Equals(PlayerPrefs.GetString("control_switch")))
        {
            return ControlSwitch.On;
        }
        return ControlSwitch.Off;
    }

    /// <summary>
    /// 改变瞄准的控制开关
    /// </summary>
    public static void ChangeControlSwitch(ControlSwitch swit)
    {
        PlayerPrefs.SetString("control_switch", swit.ToString());
    }

    /// <summary>
    /// 获取语言
    /// </summary>
    public static Language GetLanguage()
    {
        // With no saved choice the device language decides: any SystemLanguage name containing
        // Chinese, such as ChineseSimplified, selects Chinese, and all others give English.
        // Nothing is saved here, so this check repeats on every call.
        if (!PlayerPrefs.HasKey("language"))
        {
            String systemLang = Application.systemLanguage.ToString();
            if (systemLang.Contains("Chinese"))
            {
                return Language.Chinese;
            }
            return Language.English;
        }
        // Any saved value other than exactly English reads as Chinese.
        if (Language.English.ToString().Equals(PlayerPrefs.GetString("language")))
        {
            return Language.English;
        }
        return Language.Chinese;
    }

    /// <summary>
    /// 修改语言
    /// </summary>
    public static void ChangeLanguage(String lang)
    {
        // The string is stored unchecked; only the exact text English reads back as English.
        PlayerPrefs.SetString("language", lang);
    }

    /// <summary>
    /// 获取角度模式
    /// </summary>
    public static View GetView()
    {
        if (!PlayerPrefs.HasKey("view"))
        {
            return View.Bigger;
        }
        // Bigger is both the default and a match by name, Biggest is matched by name, and any
        // other stored text reads as NoView.
        if (View.Bigger.ToString().Equals(PlayerPrefs.GetString("view")))
        {
            return View.Bigger;
        }
        if (View.Biggest.ToString().Equals(PlayerPrefs.GetString("view")))
        {
            return View.Biggest;
        }
        return View.NoView;
    }

    /// <summary>
    /// 修改角度模式
    /// </summary>
    public static void ChangeView(String v)
    {
        PlayerPrefs.SetString("view", v);
    }

    /// <summary>
    /// 获取已完成的关卡数
    /// </summary>
    public static int GetWorkOffLevel()
    {
        // Returns 0 when no level has been saved, for example on a fresh install.
        if (PlayerPrefs.HasKey("challenge_work_off_level"))
        {
            return PlayerPrefs.GetInt("challenge_work_off_level");
        }
        return 0;
    }

    /// <summary>
    /// 设置已完成的关卡数
    /// </summary>
	public static void SetWorkOffLevel(int level)
    {
        PlayerPrefs.SetInt("challenge_work_off_level", level);
    }

	/// <summary>
	/// 获取是否看过提示
	/// </summary>
	public static bool GetFirstLookRule()
	{
		// The stored 1 is never read, so this stays true until the key itself is deleted.
		if (PlayerPrefs.HasKey("new_player_rule_look"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 已看过提示
	/// </summary>
	public static void SetFirstLookRule()
	{
		PlayerPrefs.SetInt("new_player_rule_look", 1);
	}

    /// <summary>
    /// 获取是否已评论
    /// </summary>
    public static bool GetHasPinglun() {
        // Same presence-only rule as the rule flag above.
        if (PlayerPrefs.HasKey("appstore_has_pinglun")) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 已评论
    /// </summary>
    public static void SetHasPinglun() {
        PlayerPrefs.SetInt("appstore_has_pinglun", 1);
    }
}
