/*
 * Mail window built from GameParam.mailList. The first opening creates one row per mail through
 * MailAchieveManage, and a row's ShowDetail calls back through the static instance to fill the
 * detail panel. Closing hides the window and calls HomeManager.ShowMailNum.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public class Mail : HomeApi
{
    public static Mail instance;

    public BackGroundFront backGroundFront;
    public MailAchieveManage mailAchieveManage;
    public GameObject loading;
    /// <summary>
    /// Set on the first opening that passes both checks, even with an empty list, so rows are built
    /// at most once.
    /// </summary>
    private bool hasOpen = false;
    public GameObject mailDetailObj;
    public Text mailDetailText;
    public Text mailDetailDate;

    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
    }

    public void OpenMail()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        if(GameParam.mailList == null)
        {
            return;
        }
        gameObject.SetActive(true);
        // The text is set on each opening, but the loading object is hidden only when rows are
        // built, so an empty list leaves NoData showing.
        this.loading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
        if (!hasOpen)
        {
            if (GameParam.mailList.Count > 0)
            {
                this.loading.SetActive(false);
                mailAchieveManage.CreateAchieve(GameParam.mailList);
            }
            hasOpen = true;
        }
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
    }

    public override void CloseWindow()
    {
        gameObject.SetActive(false);
        HomeManager.instance.ShowMailNum();
    }

    public void ShowDetail(string context,string date)
    {
        this.mailDetailText.text = context;
        this.mailDetailDate.text = date;
        this.mailDetailObj.SetActive(true);
    }

    public void HiddenDetail()
    {
        this.mailDetailObj.SetActive(false);
    }
}
