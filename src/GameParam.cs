/*
 * Keeps shared state in static fields on a MonoBehaviour, so values outlive scene loads without
 * any instance. Most reference fields start null, and readers must handle that until something
 * assigns them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameParam : MonoBehaviour {

	//玩家个人信息
	public static UserInfo userInfo = null;

	//关卡信息
	public static ChapLevel chapLevel = null;

	public static MyLevelInfo myLevelInfo = null;

	//邮件信息
	public static List<MailInfo> mailList = null;

	//商品信息
	public static PriceInfo priceInfo = null;

	//是否脱机进入游戏
	public static bool isWorkOff = false;

	//是否已经加载了广告
	public static bool isLoadAds = false;

	//标记第一次玩游戏后开启一次升级界面
	public static bool toHome = false;

	//游戏次数 第二次从游戏界面回到首页时开启升级界面
	public static int gamePlayNum = 0;

	//好友领取排名第一二三名头像
	public static Dictionary<long, Sprite> paimingHeaders = new Dictionary<long, Sprite>();

	//记录最近一个比赛场次信息
	public static GameModel gameModel;
}
