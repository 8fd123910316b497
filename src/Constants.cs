/*
 * Holds game-wide tuning numbers, server and store settings, and the fixed strings used as tag,
 * scene, sorting-layer and animator-parameter names. Every field is public static and neither
 * const nor readonly, so any code can change one at run time and all readers see the change.
 * checkInMap has keys only for the even day counts 2 to 30, so reading any other day count with
 * the indexer throws KeyNotFoundException, and TryGetValue avoids that.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Constants {

	//场景
	public static int GamePlayTotalTime = 180;
	public static int GamePlayArrowNum = 30;

	public static int GamePlayBirdNum1 = 10;
	public static int GamePlayBirdNum2 = 5;
	public static int GamePlayBirdNum3 = 2;
	public static int GamePlayBirdNum4 = 1;

	//箭的重力
	public static float ArrowGravity = 7.5f;
	//箭的自动加速度
	public static float ArrowDefaultJzd = 2.5f;
	//射箭的速度
	public static float ArrowSpeed = 5.5f;
	//小鸟的Flay最小X值
	public static float LittleBirdMinX = -39f;
	//小鸟的Flay最大X值
	public static float LittleBirdMaxX = 147f;
	//适配竖屏需补偿的偏移X差
	public static float ScreenOffsetXs = 15f;
	//AI角色步行最小X值
	public static float AIWalkMinX = 0f;
	//AI角色步行最大X值
	public static float AIWalkMaxX = 108f;
	//访问服务器URL
	public static string UrlServer = "http://www.game-server.example:8080";

	//分享地址
	public static string ShareUrl = "http://203.0.113.10/share.php";
	//Android下载地址
	public static string AndroidUrl = "http://203.0.113.10/share.php";
	//苹果APPStore下载地址
	//版本不需要更新跳转此链接
	public static string AppStoreUrl = "itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID";
	//如果版本需要更新，跳转到评论链接地址
	public static string AppStoreBBSUrl = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_STORE_ID&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	//验证Key 调试key
	public static string AppKey = "YOUR_APP_KEY";
	//版本号
	public static long Version = 20170601;
	////不加对方关系链允许挑战最多人数
	public static int ChallengeMax = 50;

	//签到奖励 天数：奖励金币数
	public static Dictionary<int,int> checkInMap = new Dictionary<int, int> (){
		{2, 2},
		{4, 3},
		{6, 4},
		{8, 5},
		{10, 6},
		{12, 7},
		{14, 8},
		{16, 10},
		{18, 13},
		{20, 16},
		{22, 19},
		{24, 22},
		{26, 26},
		{28, 30},
		{30, 35},
	};
}

public class SortingLayer {

	//小鸟层
	public static string Bird = "Bird";
	//角色层
	public static string People = "People";
}

public class ColorBody {

	/// <summary>
	/// Five colours, so valid indexes are 0 to 4. Every entry is opaque, with channels between 0.8
	/// and 1.
	/// </summary>
	public static Color[] colors = new Color[] {
		new Color (0.8f,0.8f,0.8f,1),
		new Color (0.8f,1f,1f,1),
		new Color (1f,0.8f,1f,1),
		new Color (1f,1f,0.8f,1),
		new Color (0.9f,0.9f,0.9f,1),
	};
}
/// <summary>
/// 标签
/// </summary>
public class Tags {

	//射击玩家标签
	public static string Player = "Player";
	//小鸟标签
	public static string Bird = "Bird";
	//空闲位置标签
	public static string IdlePoint = "IdlePoint";
	//箭
	public static string Arrow = "Arrow";
	//危险区域
	public static string DangerZone = "DangerZone";
	//地面
	public static string Floor = "Floor";
}

public class Scenes {

	//首页场景
	public static string Home = "Home";
	//游戏中
	public static string GamePlay = "GamePlay";
	//加载场景
	public static string Loading = "Loading";
}

public class Anim {
	//动画状态
	public static string State = "State";
}

/// <summary>
/// Both flags start false each time the app starts, because static initializers run once per
/// process.
/// </summary>
public class InitData {

	//记录进入游戏后是否访问过首页
	public static bool VisitHome = false;
	//是否从APPStore购物
	public static bool Iap = false;
}
