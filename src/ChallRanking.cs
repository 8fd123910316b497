/*
 * Shows the challenge level ranking window over the shared backdrop and fetches the ranking into
 * zongFastList. Once a fetch succeeds the list is cached, so later openings reuse the entries
 * already built by zongFastAchieveManage. The fetch posts signed form data and hands the list to
 * zongFastAchieveManage with the Level value type. The loading object shows a no-data message on a
 * network error or an empty list, and is hidden once entries exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallRanking : HomeApi
{
    public static ChallRanking instance;

    public BackGroundFront backGroundFront;

    public AchieveManage zongFastAchieveManage;

    public GameObject zongFastLoading;


    private List<PaimingInfo> zongFastList;


    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// 打开排行榜
    /// </summary>
    public void OpenChallRanking()
    {

        if (!HomeManager.instance.canGo)
        {
            return;
        }

        this.gameObject.SetActive(true);
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
        SetChallRanking();
    }

    public override void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取挑战关卡排行
    /// </summary>
    IEnumerator GetChallPaiming()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        // data is serialized from the still-empty map before appKey is added, so appKey goes only
        // into the sign input.
        string data = HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey", Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);
        form.AddField("data", data);
        form.AddField("sign", sign);
        WWW postData = new WWW(Constants.UrlServer + "/challenge/rankingLevel.do", form);
        yield return postData;
        if (postData.error != null)
        {
            zongFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
        }
        else {
            Result<List<PaimingInfo>> result = JsonUtility.FromJson<Result<List<PaimingInfo>>>(postData.text);
            if (result.code == 200)
            {
                zongFastList = result.data;
                zongFastAchieveManage.CreateAchieve(zongFastList, PaimingValueType.Level);
                // Entries are created before this check, so an empty list still reaches
                // CreateAchieve.
                if (zongFastList.Count == 0)
                {
                    zongFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                }
                else {
                    zongFastLoading.SetActive(false);
                }
            }
        }
    }

    private void SetChallRanking()
    {
        // Both a network error and a non-200 code leave zongFastList null, so the next opening
        // fetches again.
        if(zongFastList == null)
        {
            StartCoroutine(GetChallPaiming());
        }
    }
}
