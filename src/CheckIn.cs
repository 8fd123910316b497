/*
 * Shows the daily check-in window and sends the check-in. The day cells are set up from
 * GameParam.userInfo when hasOpen is false, and StartCheckIn clears hasOpen afterwards so the next
 * opening redraws them with the updated values. A successful check-in adds any returned gold,
 * marks the cell at index checkDay, clears canCheck and increments checkDay; in every outcome it
 * shows the result and asks the shared backdrop to hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckIn : HomeApi
{
    public static CheckIn instance;

    public BackGroundFront backGroundFront;


    /// <summary>
    /// 签到具体内容
    /// </summary>
    public CheckInNeirong[] items;


    private bool hasOpen;

    public GameObject todayHasCheck;

    public GameObject checkBtn;

    public Sending sending;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// 打开签到界面
    /// </summary>
    public void OpenCheckIn()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }

        if (!hasOpen)
        {
            for (int i = 0; i < items.Length; i++)
            {
                // Cells are numbered from day 1, so cell index i shows day i + 1.
                items[i].SetCheckInNeirong(i + 1);
            }
            hasOpen = true;
        }

        // canCheck decides whether the check-in button or the already-checked-in notice is shown.
        if (GameParam.userInfo.canCheck)
        {
            todayHasCheck.SetActive(false);
            checkBtn.SetActive(true);
        }
        else
        {
            todayHasCheck.SetActive(true);
            checkBtn.SetActive(false);
        }

        this.gameObject.SetActive(true);
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
    }

    public override void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击签到按钮
    /// </summary>
    public void ClickCheckIn()
    {
        sending.ShowSending(LangUtil.GetValue(LangKey.IsSendingData));
        // Hiding the button before the request starts keeps it from being tapped again while the
        // request runs.
        checkBtn.SetActive(false);
        StartCoroutine(StartCheckIn());
    }

    /// <summary>
    /// 开始签到
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartCheckIn()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        postMap.Add("uid", GameParam.userInfo.userId + string.Empty);
        string data = HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey", Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);
        form.AddField("data", data);
        form.AddField("sign", sign);
        WWW postData = new WWW(Constants.UrlServer + "/checkin/checkIn.do", form);
        yield return postData;

        string resultmsg = string.Empty;

        if (postData.error != null)
        {
            resultmsg = LangUtil.GetValue(LangKey.IsSendDataFailed);
        }
        else
        {
            Result<long> result = JsonUtility.FromJson<Result<long>>(postData.text);
            if (result.code == 200)
            {
                // A positive amount is added to goldNum and named in the message; zero or less
                // gives the plain success text.
                long add = result.data;
                if(add > 0)
                {
                    resultmsg = string.Format(LangUtil.GetValue(LangKey.SignSuccessGetGold), add);
                    GameParam.userInfo.goldNum += add;
                }
                else
                {
                    resultmsg = LangUtil.GetValue(LangKey.SignSuccess);
                }
                // checkDay is read before the increment below, so with checkDay 2 the cell at
                // index 2, labelled day 3, is marked; once checkDay reaches the number of cells no
                // cell is marked.
                if(items.Length > GameParam.userInfo.checkDay) {
                    items[GameParam.userInfo.checkDay].CheckInSign();
                }

                GameParam.userInfo.canCheck = false;
                GameParam.userInfo.checkDay++;
            }
            else
            {
                resultmsg = LangUtil.GetValue(LangKey.IsSendDataFailed);
            }
        }
        // On a failure this shows the failure message, and the button stays hidden until the window
        // is opened again.
        sending.ShowResult(resultmsg);
        // Clearing hasOpen makes the next opening rebuild the cells from the updated checkDay and
        // canCheck.
        hasOpen = false;
        // This goes through HideBackGround, so it does nothing if this window's selfColseWindow is
        // set.
        BackGroundFront.instance.HideBackGround();
    }
}
