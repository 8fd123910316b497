/*
 * Shows the player's honor badges. On first opening it reads nine monthly, seasonal and yearly
 * counts from GameParam.userInfo and adds one badge per earned count to grid, each using a sprite
 * loaded by name; a zero total shows noJz instead. Opening also sets HomeManager.instance.canGo to
 * false, which the shared backdrop sets back to true when it closes this window.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 段位
/// </summary>
public class Honor : HomeApi
{
    public static Honor instance;

    public BackGroundFront backGroundFront;

    public Sending sending;

    public Transform grid;

    public GameObject noJz;

    private bool hasOpen;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// 打开奖章界面
    /// </summary>
    public void OpenHonor()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        // hasOpen is never cleared, so the badges reflect the user info as it was at first
        // opening.
        if (!hasOpen)
        {
            InitData();
            hasOpen = true;
        }
        this.gameObject.SetActive(true);
        HomeManager.instance.canGo = false;
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
    }

    public override void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 填充数据
    /// </summary>
    private void InitData()
    {
        int count = 0;
        int honorMonth1 = (int)GameParam.userInfo.honorMonth1;
        int honorMonth2 = (int)GameParam.userInfo.honorMonth2;
        int honorMonth3 = (int)GameParam.userInfo.honorMonth3;

        int honorSeason1 = (int)GameParam.userInfo.honorSeason1;
        int honorSeason2 = (int)GameParam.userInfo.honorSeason2;
        int honorSeason3 = (int)GameParam.userInfo.honorSeason3;

        int honorYear1 = (int)GameParam.userInfo.honorYear1;
        int honorYear2 = (int)GameParam.userInfo.honorYear2;
        int honorYear3 = (int)GameParam.userInfo.honorYear3;
        count += honorMonth1;
        count += honorMonth2;
        count += honorMonth3;
        count += honorSeason1;
        count += honorSeason2;
        count += honorSeason3;
        count += honorYear1;
        count += honorYear2;
        count += honorYear3;
        // The sum only chooses between the empty notice and the grid; counts of 2, 1 and zeros
        // elsewhere give 3 and three badges.
        if (count == 0)
        {
            noJz.SetActive(true);
        }
        else
        {
            // Badges are appended to grid in this call order: month, season, then year, each from
            // 3 down to 1.
            BatchData(honorMonth3, "Dengji/honorMonth3");
            BatchData(honorMonth2, "Dengji/honorMonth2");
            BatchData(honorMonth1, "Dengji/honorMonth1");
            BatchData(honorSeason3, "Dengji/honorSeason3");
            BatchData(honorSeason2, "Dengji/honorSeason2");
            BatchData(honorSeason1, "Dengji/honorSeason1");
            BatchData(honorYear3, "Dengji/honorYear3");
            BatchData(honorYear2, "Dengji/honorYear2");
            BatchData(honorYear1, "Dengji/honorYear1");
        }


    }

    /// <summary>
    /// 批量往grid里写
    /// </summary>
    private void BatchData(int count, string spriteName)
    {
        // Counts below 1 add nothing and skip loading the sprite.
        if (count < 1) { return; }
        Sprite spr = Resources.Load(spriteName, typeof(Sprite)) as Sprite;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = PrefabUtil.ProducePrefab("Home/YearJZ");
            obj.GetComponent<Image>().sprite = spr;
            obj.transform.parent = grid;
            // Setting transform.parent keeps the world scale, so local scale is reset to 1
            // afterwards.
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

}
