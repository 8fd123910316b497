/*
 * Shows the invite window with the player's own game id and posts a friend's game id that the
 * player types in. An empty entry sends nothing; otherwise StartInvite signs and posts uid and
 * gameId. A 200 code shows the returned invite name in the success text and adds the returned gold
 * to GameParam.userInfo.goldNum; other codes and network errors show failure messages through
 * sending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Invite : HomeApi
{
    public static Invite instance;

    public BackGroundFront backGroundFront;

    /// <summary>
    /// 自己的game 的id
    /// </summary>
    public Text myGameId;
    /// <summary>
    /// 发送中的动画
    /// </summary>
    public Sending sending;
    public InputField inputText;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// 打开邀请界面
    /// </summary>
    public void OpenInvite()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        myGameId.text = GameParam.userInfo.gameId + string.Empty;
        // The input is cleared on every opening, so an earlier entry is never resent by mistake.
        inputText.text = string.Empty;
        this.gameObject.SetActive(true);
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
    }

    public override void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击邀请按钮
    /// </summary>
    public void ClickInvite()
    {
        string inviteGameId = inputText.text;
        // Only an exactly empty string is skipped; an entry of spaces is still sent.
        if (!(string.Empty).Equals(inviteGameId))
        {
            StartCoroutine(StartInvite(inviteGameId));
        }
    }

    IEnumerator StartInvite(string gameId)
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        postMap.Add("uid", GameParam.userInfo.userId + string.Empty);
        postMap.Add("gameId", gameId);
        // data is built before appKey is added, so appKey enters only the sign input.
        string data = HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey", Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);
        form.AddField("data", data);
        form.AddField("sign", sign);
        WWW postData = new WWW(Constants.UrlServer + "/invite/inviteUser.do", form);
        yield return postData;
        if (postData.error != null)
        {
            sending.ShowResult(LangUtil.GetValue(LangKey.IsSendDataFailed));
        }
        else
        {
            Result<InviteInfo> result = JsonUtility.FromJson<Result<InviteInfo>>(postData.text);
            if (result.code == 200)
            {
                sending.ShowResult(string.Format(LangUtil.GetValue(LangKey.SuccessInvite), result.data.inviteName));
                GameParam.userInfo.goldNum += result.data.addGold;
            }
            else
            {
                // Any non-200 code gets the same cannot-invite message, while network errors get
                // the send-failed one.
                sending.ShowResult(LangUtil.GetValue(LangKey.CannotInviteThisId));
            }
        }
    }
}
