/*
 * Shows the challenge mode detail window for the player's next level. It needs
 * GameParam.myLevelInfo: offline it is seeded from the stored level, otherwise, while it is null,
 * GetMyLevel fetches it and calls InitLevelData again on success. InitLevelData turns the stored
 * level into the next level number, stores its chapter setup in GameParam.chapLevel, and fills
 * either the all-cleared view, when that lookup is null, or the limit, rank and up to three task
 * lines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战模式
/// </summary>
public class Challange : HomeApi
{
    public static Challange instance;

    public BackGroundFront backGroundFront;

    public GameObject gameDataObj;

    public GameObject sendingDataObj;

    public GameObject timeIcon;

    public GameObject arrowIcon;

    public Text limitNum;

    public Text levelName;

    public Text levelOrder;

    public Text[] tasks;

    public GameObject[] finishDoneHide;

    public GameObject finishDoneShow;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// 打开挑战模式的详细信息界面
    /// </summary>
    public void OpenChallange()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        this.gameObject.SetActive(true);
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
        // The seeded info has order 0, so offline the rank always shows "-".
        if(GameParam.isWorkOff && GameParam.myLevelInfo == null) {
            GameParam.myLevelInfo = new MyLevelInfo() { order = 0, level = PrefsUtil.GetWorkOffLevel() };
        }
        InitLevelData();
    }

    /// <summary>
    /// 填充数据
    /// </summary>
    private void InitLevelData()
    {
        if (GameParam.myLevelInfo == null)
        {// 数据还没有获取到
            sendingDataObj.SetActive(true);
            gameDataObj.SetActive(false);
            sendingDataObj.GetComponent<Text>().text = LangUtil.GetValue(LangKey.ChallDataGetting);
            StartCoroutine(GetMyLevel());
        }
        else
        {
            // The shown and looked-up level is one past the stored one: a stored 4 gives level 5.
            int level = (int)GameParam.myLevelInfo.level;
            level = level + 1;//关卡要+1
            // A null result is treated below as every level cleared, and it replaces any earlier
            // GameParam.chapLevel.
            GameParam.chapLevel = ChapUtil.GetChapLevel(level);
            levelName.text = string.Format(LangUtil.GetValue(LangKey.ChallLevelNum), level);
            // An order of 0 or less shows "-" instead of a rank.
            if (GameParam.myLevelInfo.order > 0)
            {
                levelOrder.text = GameParam.myLevelInfo.order + string.Empty;
            }
            else
            {
                levelOrder.text = "-";
            }
            if (GameParam.chapLevel == null)
            {// 已经通关了                
                for (int i = 0; i < finishDoneHide.Length; i++)
                {
                    finishDoneHide[i].SetActive(false);
                }
                finishDoneShow.SetActive(true);
            }
            else
            {
                // 时间模式还是箭头模式的显示
                if (GameModel.LimitTime.Equals(GameParam.chapLevel.gameModel))
                {
                    timeIcon.SetActive(true);
                    arrowIcon.SetActive(false);
                    // In time mode the limit is formatted by GetTimeStr; in arrow mode it is shown
                    // as a plain count.
                    limitNum.text = GetTimeStr(GameParam.chapLevel.initNum);
                }
                else
                {
                    timeIcon.SetActive(false);
                    arrowIcon.SetActive(true);
                    limitNum.text = GameParam.chapLevel.initNum + string.Empty;
                }

                int index = 0;
                // Only the first three tasks are shown, as index above 2 breaks, so tasks needs at
                // least three labels for such levels; labels are only ever activated here.
                foreach (ChapTask ct in GameParam.chapLevel.chapTaskList)
                {
                    if (index > 2)
                    {
                        break;
                    }
                    // The Chinese task name is used when the stored language is Chinese, the
                    // English one for any other language.
                    if (Language.Chinese.Equals(PrefsUtil.GetLanguage()))
                    {
                        tasks[index].text = (index + 1) + ". " + ct.chineseName;
                    }
                    else
                    {
                        tasks[index].text = (index + 1) + ". " + ct.englishName;
                    }
                    tasks[index].gameObject.SetActive(true);
                    index++;
                }
            }

            sendingDataObj.SetActive(false);
            gameDataObj.SetActive(true);
        }
    }

    /// <summary>
    /// 获取拆分成几分、几秒的字符串
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private string GetTimeStr(int num)
    {
        // For 125 this gives 2'5" and for 45 gives 0'45"; seconds are not zero-padded.
        int fen = 0;
        if(num >= 60)
        {
            fen = num / 60;
        }
        int miao = num % 60;
        return fen + "'" + miao + "\"";
    }

    public override void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取我的关卡信息
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetMyLevel()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        // uid goes into data and, together with appKey, into the sign input.
        postMap.Add("uid", GameParam.userInfo.userId + string.Empty);
        string data = HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey", Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);
        form.AddField("data", data);
        form.AddField("sign", sign);
        WWW postData = new WWW(Constants.UrlServer + "/challenge/getLevel.do", form);
        yield return postData;
        if (postData.error != null)
        {
            // On failure the window stays on the sending view with this text; reopening runs
            // InitLevelData again, which starts a new request.
            sendingDataObj.GetComponent<Text>().text = LangUtil.GetValue(LangKey.IsGetDataFailed);
        }
        else
        {
            Result<MyLevelInfo> result = JsonUtility.FromJson<Result<MyLevelInfo>>(postData.text);
            if (result.code == 200)
            {
                GameParam.myLevelInfo = result.data;
                // With myLevelInfo now set, this call takes the data branch and switches to the
                // data view.
                InitLevelData();
            }
            else
            {
                sendingDataObj.GetComponent<Text>().text = LangUtil.GetValue(LangKey.IsGetDataFailed);
            }
        }
    }
}
