using System;

//语言常量
public class LangKey{

	//设置
	public static string Settings = "Settings";
	//分享
	public static string Share = "Share";
	//签到
	public static string CheckIn = "CheckIn";
	//重连
	public static string Reconnect = "Reconnect";
	//邮箱
	public static string Mail = "Mail";
	//商店
	public static string Shop = "Shop";
	//规则
	public static string Rules = "Rules";
	//荣誉
	public static string Honor = "Honor";
	//邀请
	public static string Invitation = "Invitation";
	//累积排行
	public static string TotalRanking = "TotalRanking";
	//本周排行
	public static string WeekRanking = "WeekRanking";
	//极速模式
	public static string FastModel = "FastModel";
	//限时模式
	public static string TimeModel = "TimeModel";
	//定量模式
	public static string ArrowModel = "ArrowModel";
	//不用了
	public static string NoThanks = "NoThanks";
	//确认
	public static string YesGo = "YesGo";
	//升级提示
	public static string UpdateTip = "UpdateTip";
	//连接服务器信息
	public static string TryToConnect = "TryToConnect";
	//连接服务器异常
	public static string ConnectException = "ConnectException";
	//离线继续游戏信息
	public static string OfflineMode = "OfflineMode";
	//昵称
	public static string NickName = "NickName";
	//等级
	public static string Level = "Level";
	//得分
	public static string Score = "Score";
	//金币
	public static string Gold = "Gold";
	//最高得分纪录
	public static string MyTopScore = "MyTopScore";
	//本周最高纪录
	public static string WeekTopScore = "WeekTopScore";
	//过关模式
	public static string Single = "Single";
	//剩余时间
	public static string Time = "Time";
	//剩余箭数
	public static string Arrows = "Arrows";
	//请输入名称
	public static string PleaseWriteName = "PleaseWriteName";
	//确认
	public static string Sure = "Sure";
	//编辑
	public static string Edit = "Edit";
	//复制
	public static string Copy = "Copy";
	//每日点击链接随机生成
	public static string EveryOneClickUrlGetOne = "EveryOneClickUrlGetOne";
	//每日获得金币
	public static string EveryDayGet10Gold = "EveryDayGet10Gold";
	//复制成功
	public static string CopySuccess = "CopySuccess";
	//射小鸟是如此有趣
	public static string ShootBirdIsSoFunny = "ShootBirdIsSoFunny";
	//签到成功
	public static string SignSuccess = "SignSuccess";
	//签到成功获取金币
	public static string SignSuccessGetGold = "SignSuccessGetGold";
	//正在提交数据
	public static string IsSendingData = "IsSendingData";
	//数据提交失败
	public static string IsSendDataFailed = "IsSendDataFailed";
	//今日已签到
	public static string TodayHasSignComeTomorrow = "TodayHasSignComeTomorrow";
	//语言
	public static string Language = "Language";
	//控制
	public static string Control = "Control";
	//瞄准
	public static string Aim = "Aim";
	//定向
	public static string Fixed = "Fixed";
	//自由
	public static string Free = "Free";
	//转换
	public static string Switch = "Switch";
	//静止
	public static string Static = "Static";
	//蓄力变大
	public static string Bigger = "Bigger";
	//蓄力最大
	public static string Biggest = "Biggest";
	//邀请他
	public static string InviteHim = "InviteHim";
	//每日邀请一个
	public static string EveryInviteOne = "EveryInviteOne";
	//你的游戏ID
	public static string YourGameId = "YourGameId";
	//请输入对方ID
	public static string PleaseEnterId = "PleaseEnterId";
	//不能邀请你自己
	public static string CannotInviteThisId = "CannotInviteThisId";
	//邀请成功
	public static string SuccessInvite = "SuccessInvite";
	//角色
	public static string Roles = "Roles";
	//弓
	public static string Bows = "Bows";
	//去充值
	public static string Recharge = "Recharge";
	//购买
	public static string Buy = "Buy";
	//需要购买
	public static string NeedBuy = "NeedBuy";
	//使用中
	public static string InUsing = "InUsing";
	//力量
	public static string Power = "Power";
	//移动速度
	public static string Agile = "Agile";
	//准确度
	public static string Accuracy = "Accuracy";
	//加载中
	public static string Loading = "Loading";
	//金币不足
	public static string NotEnoughGold = "NotEnoughGold";
	//购买成功
	public static string BuySuccess = "BuySuccess";
	//数据还在加载中
	public static string NoData = "NoData";
	//暂无勋章
	public static string NoHonor = "NoHonor";
	//场景加载中
	public static string PlaySceneLoading = "PlaySceneLoading";
	//角色加载中
	public static string PlayRolesLoading = "PlayRolesLoading";
	//数据加载中
	public static string PlayDataLoading = "PlayDataLoading";
	//场景加载完成
	public static string PlaySceneLoadFinish = "PlaySceneLoadFinish";
	//角色加载完成
	public static string PlayRolesLoadFinish = "PlayRolesLoadFinish";
	//数据加载完成
	public static string PlayDataLoadFinish = "PlayDataLoadFinish";
	//极速模式说明
	public static string PlayFastModelTip = "PlayFastModelTip";
	//限时模式说明
	public static string PlayTimeModelTip = "PlayTimeModelTip";
	//定量模式说明
	public static string PlayArrowModelTip = "PlayArrowModelTip";
	//结果异常
	public static string PlayResultNotGood = "PlayResultNotGood";
	//正在脱机模式进行游戏
	public static string PlayYouPlayInWorkOffModel = "PlayYouPlayInWorkOffModel";
	//组队加入房间
	public static string PlayInTeamOrder = "PlayInTeamOrder";
	//射中鸟的数量最多的
	public static string PlayShootPhoenxNum = "PlayShootPhoenxNum";
	//规定上限的玩家人数
	public static string PlayDefineManyPlayer = "PlayDefineManyPlayer";
	//完成情况
	public static string PlayMissComplete = "PlayMissComplete";
	//本轮结果
	public static string PlayThisResult = "PlayThisResult";
	//广告已经跑了
	public static string PlayAdIsGone = "PlayAdIsGone";
	//获得额外金币
	public static string PlayAdGetGold = "PlayAdGetGold";
	//看广告翻倍金币
	public static string PlayWatchAd = "PlayWatchAd";
	//看广告随机翻倍
	public static string PlayWatchAdGetRandomGold = "PlayWatchAdGetRandomGold";
	//再试一次
	public static string PlayRetry = "PlayRetry";
	//确认购买金币
	public static string ShopAreYouSureBuyGold = "ShopAreYouSureBuyGold";
	//正在生成订单
	public static string ShopProducingOrder = "ShopProducingOrder";
	//生成订单失败
	public static string ShopCreateOrderFail = "ShopCreateOrderFail";
	//支付成功正在同步数据
	public static string ShopPaySuccessSyncData = "ShopPaySuccessSyncData";
	//取消订单
	public static string ShopCancelOrder = "ShopCancelOrder";
	//网络不佳
	public static string ShopNetPoorCancelOrder = "ShopNetPoorCancelOrder";
	//同步数据失败
	public static string ShopSyncDataFail = "ShopSyncDataFail";
	//取消订单失败
	public static string ShopCancelOrderFail = "ShopCancelOrderFail";
	//完成
	public static string ShopDoneSuccess = "ShopDoneSuccess";
	//安卓用户金币慢
	public static string ShopAndroidUserTellAdmin = "ShopAndroidUserTellAdmin";
	//取消
	public static string Cancel = "Cancel";
	//矿内巡逻
	public static string LoadingText1 = "LoadingText1";
	//我会在门口等着你哦
	public static string LoadingText2 = "LoadingText2";
	//月黑风高夜 穿梭杀人时
	public static string LoadingText3 = "LoadingText3";
	//江湖再见
	public static string LoadingText4 = "LoadingText4";
	//来去无影踪 一剑断出生
	public static string LoadingText5 = "LoadingText5";
	//挑战模式
	public static string ChallMode = "ChallMode";
	//挑战排行
	public static string ChallRanking = "ChallRanking";
	//排行
	public static string Ranking = "Ranking";
	//前往挑战
	public static string ChallGo = "ChallGo";
	//第n关
	public static string ChallLevelNum = "ChallLevelNum";
	//正在获取数据
	public static string ChallDataGetting = "ChallDataGetting";
	//等待统计结果
	public static string ChallFinishWaitUpdate = "ChallFinishWaitUpdate";
	//获取数据失败 请稍后再试
	public static string IsGetDataFailed = "IsGetDataFailed";
	//挑战成功
	public static string ChallSuccess = "ChallSuccess";
	//挑战失败
	public static string ChallFail = "ChallFail";
	//挑战成功 奖励金币以及继续挑战关卡任务
	public static string ChallSuccessMsg = "ChallSuccessMsg";
	//挑战成功 很抱歉本次挑战模式你以脱机模式进行 将不奖励金币及影响下次关卡挑战任务 是否放弃挑战或继续本次挑战
	public static string ChallSuccessWorkOffMsg = "ChallSuccessWorkOffMsg";
	//挑战失败 根据排名将可得一点金币奖励 是否开启下次挑战任务
	public static string ChallFailMsg = "ChallFailMsg";
	//中断挑战
	public static string ChallStop = "ChallStop";
	//中断将导致本轮挑战被取消 您确定要中断吗
	public static string ChallStopMsg = "ChallStopMsg";
	//挑战暂停
	public static string ChallPause = "ChallPause";
	//继续
	public static string Resume = "Resume";
	//暂停
	public static string Pause = "Pause";
	//重玩
	public static string Replay = "Replay";
	//退出
	public static string Exit = "Exit";
	//正在寻找广告
	public static string LookForAds = "LookForAds";
	//new rule1
	public static string NewRule1 = "NewRule1";
	//new rule2
	public static string NewRule2 = "NewRule2";
	//new rule3
	public static string NewRule3 = "NewRule3";
	//new rule4
	public static string NewRule4 = "NewRule4";
	//new rule5
	public static string NewRule5 = "NewRule5";
	//玩家交流QQ群
	public static string QQGroup = "QQGroup";
	//我玩捉影射鸟实力超强
	public static string PinglunText = "PinglunText";
	//点赞
	public static string PinglunGo = "PinglunGo";
	//残忍拒绝
	public static string PinglunNo = "PinglunNo";
}
