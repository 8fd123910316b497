/*
 * Runs the shop window for roles and bows. Opening it shows the gold count, refreshes every item
 * row and fetches the price table once into GameParam.priceInfo. BuyRoleDetail or BuyArrowDetail
 * records the chosen item in buyRole and buyId, and GetPrice, Buy and SendBuy all read those two
 * fields. Buy checks the price and gold on the client, then SendBuy posts the purchase and copies
 * the server's result into GameParam.userInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shop window: the eight roles and five bows. An owned one becomes the one in use; one not owned
/// opens its detail, and Buy has the server take the gold and mark it owned.
/// </summary>
public class Shop : HomeApi
{
    /// <summary>
    /// Only the first Shop to wake sets this; any later one leaves it alone.
    /// </summary>
    public static Shop instance;

    public BackGroundFront backGroundFront;

    public Text goldNum;

    public ShopRoleItem[] roleItems;

    public ShopArrowItem[] arrowItems;

    /// <summary>
    /// 购买详情
    /// </summary>
    public GameObject detailObj;
    public Text detailName;
    public Text detailPower;
    public Text detailMingjie;
    public Text detailJzd;
    public Text detailPrice;
    public Text detailTip;
    public GameObject buyBtn;
    public GameObject cancelBtn;
    public GameObject sureBtn;
    public GameObject retryBtn;

    /// <summary>
    /// buyRole and buyId are the item now in the detail. A detail method must set both before Buy
    /// is used.
    /// </summary>
    private bool buyRole;
    private long buyId;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void OpenShop()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        gameObject.SetActive(true);
        detailObj.SetActive(false);
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
        InitRoleData();
        InitArrowData();
        // Prices are loaded once and kept for the whole run.
        if (GameParam.priceInfo == null)
        {
            // GetPriceInfo leaves priceInfo null on any failure, so the next OpenShop tries again.
            // A detail already open is not refreshed when the prices arrive.
            StartCoroutine(GetPriceInfo());
        }
    }

    public override void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void InitRoleData()
    {
        // Read from GameParam.userInfo, so this shows whatever SendBuy last wrote there.
        goldNum.text = GameParam.userInfo.goldNum + string.Empty;
        for (int i = 0; i < roleItems.Length; i++)
        {
            roleItems[i].InitLang();
        }
    }

    public void InitArrowData()
    {
        goldNum.text = GameParam.userInfo.goldNum + string.Empty;
        for (int i = 0; i < arrowItems.Length; i++)
        {
            arrowItems[i].InitLang();
        }
    }

    public void BuyRoleDetail(long id)
    {
        buyRole = true;
        buyId = id;
        detailName.text = CommUtil.GetNameByRole(id);
        detailPower.text = LangUtil.GetValue(LangKey.Power) + " : " + CommUtil.GetPowerByRole(id);
        detailMingjie.text = LangUtil.GetValue(LangKey.Agile) + " : " + CommUtil.GetWalkSpeedByRole(id);
        // Roles have no accuracy line. Clearing it stops text left over from a bow detail.
        detailJzd.text = string.Empty;
        ShowDetail();
    }

    public void BuyArrowDetail(long id)
    {
        buyRole = false;
        buyId = id;
        detailName.text = CommUtil.GetNameByGong(id);
        detailPower.text = LangUtil.GetValue(LangKey.Power) + " : + " + CommUtil.AddPowerByGong(id);
        detailMingjie.text = LangUtil.GetValue(LangKey.Agile) + " : + " + CommUtil.AddWalkSpeedByGong(id);
        // The accuracy value times 40 is shown as a percent, for example 2 gives "+80%".
        detailJzd.text = LangUtil.GetValue(LangKey.Accuracy) + " : + " + (CommUtil.GetJzdByGong(id) * 40) + "%";
        ShowDetail();
    }

    private void ShowDetail()
    {
        long price = GetPrice();
        // A negative price means the table is not loaded or has no entry for this id, and it shows
        // as "-".
        detailPrice.text = price < 0 ? "-" : price + " " + LangUtil.GetValue(LangKey.Gold);
        // Resets the buttons and tip left by an earlier purchase: Buy and Cancel are shown, Sure
        // and Retry are hidden.
        detailTip.text = string.Empty;
        buyBtn.SetActive(true);
        cancelBtn.SetActive(true);
        sureBtn.SetActive(false);
        retryBtn.SetActive(false);
        detailObj.SetActive(true);
    }

    /// <summary>
    /// The price of the item in the detail, or -1 while the prices are not loaded.
    /// </summary>
    private long GetPrice()
    {
        if (GameParam.priceInfo == null)
        {
            return -1;
        }
        List<ItemPriceInfo> prices = buyRole ? GameParam.priceInfo.rolePrice : GameParam.priceInfo.arrowPrice;
        // Find gives null when no entry has this id, which becomes -1 below.
        ItemPriceInfo item = prices.Find(p => p.id == buyId);
        return item == null ? -1 : item.price;
    }

    public void Buy()
    {
        long price = GetPrice();
        // When the price is unknown, pressing Buy does nothing and shows no tip.
        if (price < 0)
        {
            return;
        }
        // This client check only saves a request; the server decides whether the purchase goes
        // through.
        if (GameParam.userInfo.goldNum < price)
        {
            detailTip.text = LangUtil.GetValue(LangKey.NotEnoughGold);
            return;
        }
        // Hiding Buy stops a second request while this one runs. A refused purchase brings Buy
        // back, and a network error shows Retry.
        buyBtn.SetActive(false);
        retryBtn.SetActive(false);
        detailTip.text = LangUtil.GetValue(LangKey.IsSendingData);
        StartCoroutine(SendBuy());
    }

    public void CloseDetail()
    {
        detailObj.SetActive(false);
    }

    private IEnumerator SendBuy()
    {
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        postMap.Add("uid", GameParam.userInfo.userId + string.Empty);
        // The id's key name follows the item kind and matches the endpoint picked on the next
        // line.
        postMap.Add(buyRole ? "roleId" : "arrowId", buyId + string.Empty);
        WWW postData = HttpUtil.Post(buyRole ? "/shop/buyRole.do" : "/shop/buyArrow.do", postMap);
        yield return postData;
        // A transport error shows Retry and leaves Buy hidden.
        if (postData.error != null)
        {
            detailTip.text = LangUtil.GetValue(LangKey.IsSendDataFailed);
            retryBtn.SetActive(true);
            yield break;
        }
        Result<long> result = JsonUtility.FromJson<Result<long>>(postData.text);
        // Any code other than 200 is shown as not enough gold, whatever the cause, and Buy is
        // shown again.
        if (result.code != 200)
        {
            detailTip.text = LangUtil.GetValue(LangKey.NotEnoughGold);
            buyBtn.SetActive(true);
            yield break;
        }
        // The server takes the gold, marks the item owned and puts it in use; the client follows.
        GameParam.userInfo.goldNum = result.data;
        if (buyRole)
        {
            // Sets bit buyId of the owned flags, for example id 3 ORs in 1L << 3 = 8.
            GameParam.userInfo.buyRoleFlg |= 1L << (int)buyId;
            GameParam.userInfo.lastUseRoleId = buyId;
        }
        else
        {
            GameParam.userInfo.buyArrowFlg |= 1L << (int)buyId;
            GameParam.userInfo.lastUseArrowId = buyId;
        }
        detailTip.text = LangUtil.GetValue(LangKey.BuySuccess);
        // After success, Cancel is swapped for Sure, and Buy stays hidden.
        cancelBtn.SetActive(false);
        sureBtn.SetActive(true);
        // Refreshes the gold text and the item rows so the new item shows as owned and in use.
        InitRoleData();
        InitArrowData();
    }

    private IEnumerator GetPriceInfo()
    {
        WWW postData = HttpUtil.Post("/shop/priceInfo.do", new Dictionary<string, string>());
        yield return postData;
        // Errors are dropped without a message, so priceInfo stays null.
        if (postData.error == null)
        {
            Result<PriceInfo> result = JsonUtility.FromJson<Result<PriceInfo>>(postData.text);
            if (result.code == 200)
            {
                GameParam.priceInfo = result.data;
            }
        }
    }
}
