/*
 * Ranking window with six boards: a Zong or Zhou type times three modes, LimitFast, LimitTime and
 * LimitArrow. OpenPaiming sets the type and the player's own three ranks, then selects LimitFast.
 * SelectGameModel highlights the chosen mode button and calls SetPaiming, which shows that board
 * and, if its list is not loaded, starts GetPaiming. GetPaiming posts type and mode, stores the
 * reply in the matching list and builds rows through the matching AchieveManage. The coroutine
 * reads paimingType and gameModel after its reply arrives, and canChangeModel blocks mode changes
 * meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Paiming : HomeApi
{
    public static Paiming instance;

    public GameObject grid;
    public Text title;
    /// <summary>
    /// Mode buttons; SelectGameModel recolours their Image and first child Text to mark the chosen
    /// one.
    /// </summary>
    public GameObject fastObj;
    public GameObject timeObj;
    public GameObject arrowObj;

    /// <summary>
    /// Zong managers and loading objects go with the TotalRanking title, the Zhou ones with
    /// WeekRanking. Each manager's parent is the board container SetPaiming shows, and each loading
    /// object holds the Text that gets NoData.
    /// </summary>
    public AchieveManage zongFastAchieveManage;
    public GameObject zongFastLoading;

    public AchieveManage zongTimeAchieveManage;
    public GameObject zongTimeLoading;

    public AchieveManage zongArrowAchieveManage;
    public GameObject zongArrowLoading;

    public AchieveManage zhouFastAchieveManage;
    public GameObject zhouFastLoading;

    public AchieveManage zhouTimeAchieveManage;
    public GameObject zhouTimeLoading;

    public AchieveManage zhouArrowAchieveManage;
    public GameObject zhouArrowLoading;

    public BackGroundFront backGroundFront;

    /// <summary>
    /// One list per board, null until a reply with code 200 arrives for it. SetPaiming fetches only
    /// while a list is null, so an error or a non-200 reply leaves it null and the next selection
    /// asks again, while an empty list counts as loaded.
    /// </summary>
    private List<PaimingInfo> zongFastList;
    private List<PaimingInfo> zongTimeList;
    private List<PaimingInfo> zongArrowList;
    private List<PaimingInfo> zhouFastList;
    private List<PaimingInfo> zhouTimeList;
    private List<PaimingInfo> zhouArrowList;

    /// <summary>
    /// The board in view. GetPaiming reads both after its reply to pick the list, manager and
    /// loading object to fill.
    /// </summary>
    private PaimingType paimingType;
    private GameModel gameModel;

    public Text birdOrder;
    public Text timeOrder;
    public Text arrowOrder;

    /// <summary>
    /// False only from GetPaiming's start until its reply arrives; SelectGameModel returns at once
    /// while it is false.
    /// </summary>
    private bool canChangeModel = true;

    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        
    }

    /// <summary>
    /// 打开排名窗口
    /// </summary>
    public void OpenPaiming(string ptype)
    {
        // Nothing opens while HomeManager.canGo is false, as it is while NeedUpdate or Pinglun is
        // showing.
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        // ptype is compared with the enum name, case included: only "Zong" picks the total
        // ranking, and any other string, null too, falls to the weekly one.
        if (PaimingType.Zong.ToString().Equals(ptype))
        {
            paimingType = PaimingType.Zong;
            title.text = LangUtil.GetValue(LangKey.TotalRanking);
            // A rank shows only from 1 to 99999: 250 shows "250", while 0, a negative value or
            // 100000 and up shows "-".
            if (GameParam.userInfo.birdRank > 0 && GameParam.userInfo.birdRank < 100000)
            {
                birdOrder.text = GameParam.userInfo.birdRank + string.Empty;
            }
            else
            {
                birdOrder.text = "-";
            }
            if (GameParam.userInfo.timeRank > 0 && GameParam.userInfo.timeRank < 100000)
            {
                timeOrder.text = GameParam.userInfo.timeRank + string.Empty;
            }
            else
            {
                timeOrder.text = "-";
            }
            if (GameParam.userInfo.arrowRank > 0 && GameParam.userInfo.arrowRank < 100000)
            {
                arrowOrder.text = GameParam.userInfo.arrowRank + string.Empty;
            }
            else
            {
                arrowOrder.text = "-";
            }
        }
        else
        {
            paimingType = PaimingType.Zhou;
            title.text = LangUtil.GetValue(LangKey.WeekRanking);
            // Weekly ranks from userInfo, with the same 1 to 99999 bounds as the total ones.
            if (GameParam.userInfo.weekBirdRank > 0 && GameParam.userInfo.weekBirdRank < 100000)
            {
                birdOrder.text = GameParam.userInfo.weekBirdRank + string.Empty;
            }
            else
            {
                birdOrder.text = "-";
            }
            if (GameParam.userInfo.weekTimeRank > 0 && GameParam.userInfo.weekTimeRank < 100000)
            {
                timeOrder.text = GameParam.userInfo.weekTimeRank + string.Empty;
            }
            else
            {
                timeOrder.text = "-";
            }
            if (GameParam.userInfo.weekArrowRank > 0 && GameParam.userInfo.weekArrowRank < 100000)
            {
                arrowOrder.text = GameParam.userInfo.weekArrowRank + string.Empty;
            }
            else
            {
                arrowOrder.text = "-";
            }
        }
        // Activated before selecting a mode, since SetPaiming may call StartCoroutine, which Unity
        // refuses on an inactive object.
        gameObject.SetActive(true);
        // Every opening returns to the LimitFast board. While an earlier fetch is pending this
        // call is ignored and the previous highlight and board stay.
        SelectGameModel(GameModel.LimitFast.ToString());
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
    }

    public override void CloseWindow()
    {
        // Closing stops a fetch on its way, so the boards can be chosen again.
        this.canChangeModel = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 选择排名游戏模式
    /// </summary>
    public void SelectGameModel(string gameM)
    {
        // Ignoring the call keeps the highlight, gameModel and shown board matched with the
        // request GetPaiming is waiting on.
        if (!this.canChangeModel)
        {
            return;
        }
        // Compared with the enum name; LimitFast and LimitTime need an exact match, and every
        // other string, null too, selects LimitArrow.
        if (GameModel.LimitFast.ToString().Equals(gameM))
        {
            // Chosen button: Image tinted grey (0.7) at full alpha and label fully opaque; the
            // other two are white at 0.7 alpha.
            gameModel = GameModel.LimitFast;
            timeObj.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
            fastObj.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
            arrowObj.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);

            timeObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7f);
            fastObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1f);
            arrowObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7f);
        }
        else if (GameModel.LimitTime.ToString().Equals(gameM))
        {
            // Same pattern with the time button chosen.
            gameModel = GameModel.LimitTime;
            fastObj.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
            timeObj.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
            arrowObj.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);

            arrowObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7f);
            timeObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1f);
            fastObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7f);
        }
        else
        {
            // Fallback branch: the arrow button is chosen.
            gameModel = GameModel.LimitArrow;
            timeObj.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
            arrowObj.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
            fastObj.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);

            timeObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7f);
            arrowObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1f);
            fastObj.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.7f);
        }
        // Runs even when the mode is unchanged, which shows the same board again without a new
        // request once its list is loaded.
        SetPaiming();
    }

    #region
    /// <summary>
    /// 网络获取排名信息
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetPaiming()
    {
        // No other board can be chosen until this reply is stored under the one it was asked for.
        this.canChangeModel = false;
        // The posted data holds gameType and paimingType as enum names; appKey is added after data
        // is built, so it goes into the signature only.
        WWWForm form = new WWWForm();
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        postMap.Add("gameType", gameModel.ToString());
        postMap.Add("paimingType", paimingType.ToString());
        
        string data = HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey", Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);

        form.AddField("data", data);
        form.AddField("sign", sign);

        // The coroutine pauses here until the POST to /account/paiming.do finishes.
        WWW postData = new WWW(Constants.UrlServer + "/account/paiming.do", form);
        yield return postData;
        // Cleared before the reply is checked, so an error, a non-200 code or an exception in
        // parsing still leaves the boards selectable.
        this.canChangeModel = true;
        // Network error: only the current board's loading text changes to NoData; its list stays
        // null, so selecting it again sends a new request.
        if (postData.error != null)
        {
            if (paimingType.Equals(PaimingType.Zong))
            {
                if (gameModel.Equals(GameModel.LimitFast))
                {
                    this.zongFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                }
                else if (gameModel.Equals(GameModel.LimitTime))
                {
                    this.zongTimeLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                }
                else
                {
                    this.zongArrowLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                }
            }
            else
            {
                if (gameModel.Equals(GameModel.LimitFast))
                {
                    this.zhouFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                }
                else if (gameModel.Equals(GameModel.LimitTime))
                {
                    this.zhouTimeLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                }
                else
                {
                    this.zhouArrowLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                }
            }
        }
        else
        {
            // The reply is a Result wrapping the list; only code 200 fills a board, anything else
            // goes to the NoData branch below.
            Result<List<PaimingInfo>> result = JsonUtility.FromJson<Result<List<PaimingInfo>>>(postData.text);
            if (result.code == 200)
            {
                // The board to fill is chosen from paimingType and gameModel as they stand after
                // the wait.
                if (paimingType.Equals(PaimingType.Zong))
                {
                    if (gameModel.Equals(GameModel.LimitFast))
                    {
                        this.zongFastList = result.data;
                        // LimitFast boards pass PaimingValueType.Time, the other modes Normal.
                        // Rows are built before the empty check, so CreateAchieve also gets an
                        // empty list.
                        zongFastAchieveManage.CreateAchieve(this.zongFastList,PaimingValueType.Time);
                        // An empty reply is still stored, so this board counts as loaded and is
                        // not requested again; its loading object stays up with NoData.
                        if(this.zongFastList.Count == 0)
                        {
                            this.zongFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                        }
                        else
                        {
                            // The loading object is hidden only when there are rows to show.
                            zongFastLoading.SetActive(false);
                        }
                    }
                    else if (gameModel.Equals(GameModel.LimitTime))
                    {
                        // Same steps for the LimitTime board: store, build rows, then NoData or
                        // hide the loading object.
                        this.zongTimeList = result.data;
                        zongTimeAchieveManage.CreateAchieve(this.zongTimeList, PaimingValueType.Normal);
                        if (this.zongTimeList.Count == 0)
                        {
                            this.zongTimeLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                        }
                        else
                        {
                            zongTimeLoading.SetActive(false);
                        }
                    }
                    else
                    {
                        // Same steps for the LimitArrow board.
                        this.zongArrowList = result.data;
                        zongArrowAchieveManage.CreateAchieve(this.zongArrowList, PaimingValueType.Normal);
                        if (this.zongArrowList.Count == 0)
                        {
                            this.zongArrowLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                        }
                        else
                        {
                            zongArrowLoading.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Weekly boards repeat the total ones, with LimitFast again passing Time.
                    if (gameModel.Equals(GameModel.LimitFast))
                    {
                        this.zhouFastList = result.data;
                        zhouFastAchieveManage.CreateAchieve(this.zhouFastList, PaimingValueType.Time);
                        if (this.zhouFastList.Count == 0)
                        {
                            this.zhouFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                        }
                        else
                        {
                            zhouFastLoading.SetActive(false);
                        }
                    }
                    else if (gameModel.Equals(GameModel.LimitTime))
                    {
                        this.zhouTimeList = result.data;
                        zhouTimeAchieveManage.CreateAchieve(this.zhouTimeList, PaimingValueType.Normal);
                        if (this.zhouTimeList.Count == 0)
                        {
                            this.zhouTimeLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                        }
                        else
                        {
                            zhouTimeLoading.SetActive(false);
                        }
                    }
                    else
                    {
                        this.zhouArrowList = result.data;
                        zhouArrowAchieveManage.CreateAchieve(this.zhouArrowList, PaimingValueType.Normal);
                        if (this.zhouArrowList.Count == 0)
                        {
                            this.zhouArrowLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                        }
                        else
                        {
                            zhouArrowLoading.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // A reply with a code other than 200 is handled like a network error: NoData on
                // the current board and its list left null.
                if (paimingType.Equals(PaimingType.Zong))
                {
                    if (gameModel.Equals(GameModel.LimitFast))
                    {
                        this.zongFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                    }
                    else if (gameModel.Equals(GameModel.LimitTime))
                    {
                        this.zongTimeLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                    }
                    else
                    {
                        this.zongArrowLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                    }
                }
                else
                {
                    if (gameModel.Equals(GameModel.LimitFast))
                    {
                        this.zhouFastLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                    }
                    else if (gameModel.Equals(GameModel.LimitTime))
                    {
                        this.zhouTimeLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                    }
                    else
                    {
                        this.zhouArrowLoading.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.NoData);
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Container shown last. SetPaiming hides it first, so only one board shows at a time; it is
    /// kept across openings, so reopening hides last time's board before showing LimitFast.
    /// </summary>
    private GameObject lastSelectObj;

    /// <summary>
    /// Shows the selected board's container, the parent of its AchieveManage. For example, the
    /// first weekly LimitTime selection shows the zhouTime container and starts a fetch; a later
    /// one finds zhouTimeList set and only shows it.
    /// </summary>
    private void SetPaiming()
    {
        // Null only before the first board has been shown.
        if (null != lastSelectObj)
        {
            lastSelectObj.SetActive(false);
        }
        if (paimingType.Equals(PaimingType.Zong))
        {
            if (gameModel.Equals(GameModel.LimitFast))
            {
                this.zongFastAchieveManage.transform.parent.gameObject.SetActive(true);
                lastSelectObj = this.zongFastAchieveManage.transform.parent.gameObject;
                // No list yet: start the request and return. StartCoroutine runs GetPaiming up to
                // its first yield at once, so canChangeModel is already false when this returns
                // and stays so until the reply.
                if (null == zongFastList)
                {
                    StartCoroutine(GetPaiming());
                    return;
                }

            }
            else if (gameModel.Equals(GameModel.LimitTime))
            {
                // Same show-then-fetch steps for the LimitTime board.
                this.zongTimeAchieveManage.transform.parent.gameObject.SetActive(true);
                lastSelectObj = this.zongTimeAchieveManage.transform.parent.gameObject;
                if (null == zongTimeList)
                {
                    StartCoroutine(GetPaiming());
                    return;
                }
            }
            else
            {
                this.zongArrowAchieveManage.transform.parent.gameObject.SetActive(true);
                lastSelectObj = this.zongArrowAchieveManage.transform.parent.gameObject;
                if (null == zongArrowList)
                {
                    StartCoroutine(GetPaiming());
                    return;
                }
            }
        }
        else
        {
            // Weekly type: the same three cases with the Zhou boards.
            if (gameModel.Equals(GameModel.LimitFast))
            {
                this.zhouFastAchieveManage.transform.parent.gameObject.SetActive(true);
                lastSelectObj = this.zhouFastAchieveManage.transform.parent.gameObject;
                if (null == zhouFastList)
                {
                    StartCoroutine(GetPaiming());
                    return;
                }
            }
            else if (gameModel.Equals(GameModel.LimitTime))
            {
                this.zhouTimeAchieveManage.transform.parent.gameObject.SetActive(true);
                lastSelectObj = this.zhouTimeAchieveManage.transform.parent.gameObject;
                if (null == zhouTimeList)
                {
                    StartCoroutine(GetPaiming());
                    return;
                }
            }
            else
            {
                this.zhouArrowAchieveManage.transform.parent.gameObject.SetActive(true);
                lastSelectObj = this.zhouArrowAchieveManage.transform.parent.gameObject;
                if (null == zhouArrowList)
                {
                    StartCoroutine(GetPaiming());
                    return;
                }
            }
        }
        // Reached only when the board's list is already loaded, so no request is pending and a new
        // mode can be picked.
        this.canChangeModel = true;
    }

}
