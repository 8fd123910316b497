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
        // The medal icons are added only once, so opening the window again does not add
        // duplicates.
        if (!hasOpen)
        {
            InitData();
            hasOpen = true;
        }
        this.gameObject.SetActive(true);
        // Only this window sets canGo to false itself; all windows get it back to true when the
        // overlay closes them.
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
        // Each field holds how many medals of that kind were won; when the total is zero, the "no
        // medals" view is shown.
        int count = 0;
        int jgxmonth1 = (int)GameParam.userInfo.honorMonth1;
        int jgxmonth2 = (int)GameParam.userInfo.honorMonth2;
        int jgxmonth3 = (int)GameParam.userInfo.honorMonth3;

        int jgxseason1 = (int)GameParam.userInfo.honorSeason1;
        int jgxseason2 = (int)GameParam.userInfo.honorSeason2;
        int jgxseason3 = (int)GameParam.userInfo.honorSeason3;

        int jgxyear1 = (int)GameParam.userInfo.honorYear1;
        int jgxyear2 = (int)GameParam.userInfo.honorYear2;
        int jgxyear3 = (int)GameParam.userInfo.honorYear3;
        count += jgxmonth1;
        count += jgxmonth2;
        count += jgxmonth3;
        count += jgxseason1;
        count += jgxseason2;
        count += jgxseason3;
        count += jgxyear1;
        count += jgxyear2;
        count += jgxyear3;
        if (count == 0)
        {
            noJz.SetActive(true);
        }
        else
        {
            // Order in the grid: in each group tier 3 comes first, and the groups go month,
            // season, year.
            BatchData(jgxmonth3, "Dengji/honorMonth3");
            BatchData(jgxmonth2, "Dengji/honorMonth2");
            BatchData(jgxmonth1, "Dengji/honorMonth1");
            BatchData(jgxseason3, "Dengji/honorSeason3");
            BatchData(jgxseason2, "Dengji/honorSeason2");
            BatchData(jgxseason1, "Dengji/honorSeason1");
            BatchData(jgxyear3, "Dengji/honorYear3");
            BatchData(jgxyear2, "Dengji/honorYear2");
            BatchData(jgxyear1, "Dengji/honorYear1");
        }


    }

    /// <summary>
    /// 批量往grid里写
    /// </summary>
    private void BatchData(int count, string spriteName)
    {
        // A count of zero or less adds nothing, and the sprite is loaded once for all copies.
        if (count < 1) { return; }
        Sprite spr = Resources.Load(spriteName, typeof(Sprite)) as Sprite;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = PrefabUtil.ProducePrefab("Home/YearJZ");
            obj.GetComponent<Image>().sprite = spr;
            // Setting the parent through transform can change the scale, so the scale is set back
            // to 1 afterwards.
            obj.transform.parent = grid;
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

}
