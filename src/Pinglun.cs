/*
 * Review prompt window. Opening shows PinglunText formatted with userInfo.gameId, and GoToPinglun
 * opens Constants.AppStoreBBSUrl. HasDone calls PrefsUtil.SetHasPinglun, hides its button and asks
 * the shared overlay to hide.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Review prompt. Opening it clears canGo; the overlay sets it back when it closes the window.
/// </summary>
public class Pinglun : HomeApi
{
    public static Pinglun instance;
    public BackGroundFront backGroundFront;
    public Text context;
    public GameObject btnObj;

    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
    }

    public void OpenPinglun()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        gameObject.SetActive(true);
        HomeManager.instance.canGo = false;
        backGroundFront.ShowBackGround(this);
        // The localized PinglunText is used as a format string, with gameId as argument {0}.
        this.context.text = string.Format(LangUtil.GetValue(LangKey.PinglunText), GameParam.userInfo.gameId);
        HomeManager.instance.PlayBtnSound();
    }

    public override void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void GoToPinglun()
    {
        Application.OpenURL(Constants.AppStoreBBSUrl);
    }

    public void HasDone()
    {
        PrefsUtil.SetHasPinglun();
        // Nothing in this class shows btnObj again, so it stays hidden for the rest of this
        // object's life.
        this.btnObj.SetActive(false);
        BackGroundFront.instance.HideBackGround();
    }

}
