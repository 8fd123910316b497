/*
 * Builds two static lookup tables, one English and one Chinese, that map each LangKey constant to
 * the text shown in menus, dialogs and loading screens. Both are filled once, in the static
 * constructor, which the runtime runs before the first read of either field, normally the first
 * LangUtil.GetValue call. LangUtil asks PrefsUtil for the language and then queries exactly one
 * table with TryGetValue, so a key absent from that table comes back as null. Several values are
 * composite format strings with {0} and {1} slots that callers fill with string.Format, and some
 * contain \n to split a label over lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no instance state; every member is static, so an instance of the class gives nothing. The
/// tables are plain public fields with no readonly guard and no locking, so any code can add,
/// change or remove entries at run time, and LangUtil sees the change on its next lookup.
/// Dictionary supports many readers at once, but not a write running alongside other reads or
/// writes, so changes after start-up should happen on one thread while nothing else reads the
/// tables.
/// </summary>
public class LangValue
{
    /// <summary>
    /// English text keyed by LangKey constants; LangUtil reads it only when PrefsUtil reports
    /// Language.English. Keys use the default string comparer, which is ordinal and case-sensitive,
    /// so a lookup must pass the exact LangKey value: a key that differs only in letter case is a
    /// miss and yields null. Assigning a new dictionary to this field replaces the whole English
    /// table for every later lookup.
    /// </summary>
    public static Dictionary<string, string> EnglishMap;

    /// <summary>
    /// Chinese text keyed by the same kind of constants. LangUtil falls back to this table for
    /// every language other than English, so users see it whenever the saved language is anything
    /// but English, or nothing is saved and the device language name contains Chinese. A key added
    /// to EnglishMap but not here reads as null for those users; for example, a new LangKey.Foo
    /// entered only in the English initializer shows null text once the language is Chinese.
    /// </summary>
    public static Dictionary<string, string> ChineseMap;

    /// <summary>
    /// Runs once, before the first access to EnglishMap or ChineseMap. Each collection initializer
    /// calls Add for every pair, so two entries whose LangKey constants hold the same string throw
    /// ArgumentException, and a null key throws ArgumentNullException. Either exception ends the
    /// constructor early; the runtime wraps it in TypeInitializationException, and every later
    /// access to LangValue throws again, so one bad entry disables all text lookups in both
    /// languages. EnglishMap is built first, so a failure in its block means the Chinese block
    /// never runs.
    /// </summary>
    static LangValue()
    {
        // A placeholder value takes its arguments in the same order as its Chinese counterpart,
        // even where the words around them move. For ShopAreYouSureBuyGold, {0} is the price and
        // {1} the gold amount: string.Format with 6 and 60 gives ARE YOU SURE TO BUY 60 GOLD WITH
        // 6.00CNY?, while the Chinese text puts the price first. Passing fewer arguments than the
        // highest slot needs throws FormatException, and a literal brace inside a value would have
        // to be written doubled. EveryOneClickUrlGetOne and EveryDayGet10Gold end in a space so
        // text joined after them stays apart.
        EnglishMap = new Dictionary<string, string>
        {
            { LangKey.Settings, "SETTINGS"},
            { LangKey.Share, "SHARE"},
            { LangKey.CheckIn, "SIGN IN"},
            { LangKey.Reconnect, "RECONNECT"},
            { LangKey.Mail, "MAIL"},
            { LangKey.Shop, "SHOP"},
            { LangKey.Rules, "RULES"},
            { LangKey.Honor, "HONOR LIST"},
            { LangKey.Invitation, "INVITE"},
            { LangKey.TotalRanking, "TOTAL"},
            { LangKey.WeekRanking, "WEEK"},
            { LangKey.FastModel, "SINGLE"},
            { LangKey.TimeModel, "TIME"},
            { LangKey.ArrowModel, "ARROW"},
            { LangKey.UpdateTip, "FOUND THE NEW VERSION OF THE GAME,GO TO UPDATE IT?"},
            { LangKey.NoThanks, "NO"},
            { LangKey.YesGo, "YES"},
            { LangKey.TryToConnect, "TRYING TO CONNECT THE NETWORK..."},
            { LangKey.ConnectException, "NETWORK CONNECTION FAILED, PLEASE CHECK THE NETWORK"},
            { LangKey.OfflineMode, "OFFLINE"},
            { LangKey.NickName, "NAME"},
            { LangKey.Level, "LEVEL"},
            { LangKey.Score, "SCORE"},
            { LangKey.Gold, "GOLD"},
            { LangKey.MyTopScore, "MY HIGHEST SCORE"},
            { LangKey.WeekTopScore, "HIGHEST LAST WEEK"},
            { LangKey.Single, "SINGLE"},
            { LangKey.Time, "TIME"},
            { LangKey.Arrows, "ARROW"},
            { LangKey.PleaseWriteName, "ENTER NAME"},
            { LangKey.Sure, "OK"},
            { LangKey.Edit, "EDIT"},
            { LangKey.Copy, "COPY"},
            { LangKey.EveryOneClickUrlGetOne, "CLICKS A LINK YOU CAN GET A "},
            { LangKey.EveryDayGet10Gold, "ONE DAY CAN GET 10,HAVE GET "},
            { LangKey.CopySuccess, "COPY SUCCESSFULLY"},
            { LangKey.ShootBirdIsSoFunny, "SHOOT BIRDS IS SO FUNNY,WOULD YOU PLAY WITH ME? "},
            { LangKey.SignSuccess, "SIGN IN SUCCESSFULLY"},
            { LangKey.SignSuccessGetGold, "SUCCESSFULLY,GOT {0} GOLD"},
            { LangKey.IsSendingData, "SENDING DATA"},
            { LangKey.IsSendDataFailed, "SEND DATA FAILED"},
            { LangKey.IsGetDataFailed, "LOAD DATA ERROR..."},
            { LangKey.TodayHasSignComeTomorrow, "YOU HAVE SIGNED TODAY,PLEASE COME TOMORROW"},
            { LangKey.Language, "LANG"},
            { LangKey.Control, "CTRL"},
            { LangKey.Aim, "AIM"},
            { LangKey.Fixed, "FIXED"},
            { LangKey.Free, "FREE"},
            { LangKey.Switch, "SWITCH"},
            { LangKey.Static, "STATIC"},
            { LangKey.Bigger, "BIGGER"},
            { LangKey.Biggest, "BIGGEST"},
            { LangKey.InviteHim, "INVITE HIM"},
            { LangKey.EveryInviteOne, "INVITE ONE COULD GET GOLD"},
            { LangKey.YourGameId, "YOUR ID IS"},
            { LangKey.PleaseEnterId, "ENTER FRIEND'S ID"},
            { LangKey.CannotInviteThisId, "THIS ID IS INVALID"},
            { LangKey.SuccessInvite, "INVITE {0}\nGET 20 GOLD"},
            { LangKey.Roles, "ROLES"},
            { LangKey.Bows, "BOWS"},
            { LangKey.Recharge, "RCHG"},
            { LangKey.Buy, "BUY"},
            { LangKey.NeedBuy, "LOCKED"},
            { LangKey.InUsing, "IN USING"},
            { LangKey.Power, "POWER"},
            { LangKey.Agile, "AGILE"},
            { LangKey.Accuracy, "ACC"},
            { LangKey.Loading, "LOADING.."},
            { LangKey.NotEnoughGold, "NOT ENOUGH GOLD"},
            { LangKey.BuySuccess, "BUY SUCCESSFULY"},
            { LangKey.NoData, "NO DATA"},
            { LangKey.NoHonor, "YOU HAVE NO HONOR T.T"},
            { LangKey.PlaySceneLoading, "SCENE IS LOADING..."},
            { LangKey.PlayRolesLoading, "ROLE IS LOADING..."},
            { LangKey.PlayDataLoading, "DATA IS LOADING..."},
            { LangKey.PlaySceneLoadFinish, "SCENE HAS COMPLETED LOAD..."},
            { LangKey.PlayRolesLoadFinish, "ROLE HAS COMPLETED LOAD..."},
            { LangKey.PlayDataLoadFinish, "DATA HAS COMPLETED LOAD..."},
            { LangKey.PlayTimeModelTip, "HOW MANY SCORES CAN YOU GET IN 3 MINUTES"},
            { LangKey.PlayArrowModelTip, "HOW MANY SCORES CAN YOU GET BY 30 ARROWS"},
            { LangKey.PlayFastModelTip, "CAN YOU SHOOT ALL BIRDS IN THE SHORTEST TIME"},
            { LangKey.PlayResultNotGood, "SO LITTLE\nIT WILL NOT BE RECORDED"},
            { LangKey.PlayYouPlayInWorkOffModel, "YOU ARE IN OFFLINE MODE,IT WILL NOT BE RECORDED"},
            { LangKey.PlayInTeamOrder, "GET {0} IN GROUP"},
            { LangKey.PlayShootPhoenxNum, "SHOOT PHOENIX {0}"},
            { LangKey.PlayDefineManyPlayer, "DEFEAT {0}%"},
            { LangKey.PlayMissComplete, "MISSION COMPLETED"},
            { LangKey.PlayThisResult, "RESULT"},
            { LangKey.PlayRetry, "RETRY"},
            { LangKey.ShopAreYouSureBuyGold, "ARE YOU SURE TO BUY {1} GOLD WITH {0}.00CNY?"},
            { LangKey.ShopProducingOrder, "CREATING PURCHASE ORDER..."},
            { LangKey.ShopCreateOrderFail, "CREATE ORDER FAILED"},
            { LangKey.ShopPaySuccessSyncData, "THE PAYMENT IS MADE SUCCESSFULLY AND DATA IS BEING SYNCHRONIZED..."},
            { LangKey.ShopCancelOrder, "CANCELING THE ORDER..."},
            { LangKey.ShopNetPoorCancelOrder, "NETWORK ANOMALY,CANCELING THE ORDER..."},
            { LangKey.ShopSyncDataFail, "SYNC DATA FAILED, PLEASE TRY AGAIN OR CONTACT THE ADMINISTRATOR AFTER SCREENSHOTS"},
            { LangKey.ShopCancelOrderFail, "CANCEL ORDER FAILED"},
            { LangKey.ShopDoneSuccess, "SUCCESSFUL OPERATION"},
            { LangKey.ShopAndroidUserTellAdmin, "NO ANDROID RECHARGE CHANNELS\nPLEASE CONTACT THE ADMINISTRATOR TO RECHARGE"},
            { LangKey.Cancel, "CANCEL"},
            { LangKey.PlayAdIsGone, "THE AD IS GONE"},
            { LangKey.PlayAdGetGold, "YOU GET {0} GOLD MORE"},
            { LangKey.PlayWatchAd, "WATCH AD"},
            { LangKey.PlayWatchAdGetRandomGold, "WATCH AD TO GET 2~10\nGOLD RANDOMLY"},
            { LangKey.LoadingText1, "AD IS FOR ME TO MAKE A BETTER GAME!\nIF YOU ARE WILLING TO CLICK IT\nYOU ARE MY FOOD AND CLOTHING PARENTS ^.^"},
            { LangKey.LoadingText2, "LIFE IS SO CRUEL~\nNO AD NO FOOD ToT"},
            { LangKey.LoadingText3, "I HAVE SOME OLD ONES AND LITTLE ONES\nWATCH AD IS GOOD TO YOUR HEALTH ~.~"},
            { LangKey.LoadingText4, "CLICK THE AD\nTHEN GOOGLE WILL GIVE A LITTLE MONEY\nTO A POOR FAMILY FOR YOU -.-"},
            { LangKey.LoadingText5, "THE WORST THING IN THE WORLD IS\nTHE GAME WAS RELEASED,THE ADS DID NOT COME OUT AND POCKET HAS NO MONEY T.T"},
            { LangKey.ChallMode, "LEVEL"},
            { LangKey.ChallRanking, "LV RANKING"},
            { LangKey.Ranking, "RANKING"},
            { LangKey.ChallGo, "GO"},
            { LangKey.ChallLevelNum, "LEVEL {0}"},
            { LangKey.ChallDataGetting, "LOADING YOUR DATA..."},
            { LangKey.ChallFinishWaitUpdate, "COMPLETED ALL THE LEVELS, PLEASE WAIT FOR THE GAME TO UPDATE"},
            { LangKey.ChallSuccess, "LEVEL PASSED"},
            { LangKey.ChallFail, "LEVEL FAILED"},
            { LangKey.ChallSuccessMsg, "PASS THE LEVEL {0}\nRANKING {1}"},
            { LangKey.ChallFailMsg, "USE THE RIGHT ROLE\nTO PASS THE LEVEL"},
            { LangKey.ChallStop, "LEVEL HELP"},
            { LangKey.ChallStopMsg, "USE GOLD TO BUY {0}?"},
            { LangKey.ChallPause, "GAME PAUSE"},
            { LangKey.Resume, "RESUME"},
            { LangKey.Pause, "PAUSE"},
            { LangKey.Replay, "REPLAY"},
            { LangKey.Exit, "QUIT"},
            { LangKey.LookForAds, "SEARCHING AD..."},
            { LangKey.ChallSuccessWorkOffMsg, "CONGRATULATIONS\nPASS THE LEVEL {0}"},
            { LangKey.NewRule1, "IN FREE CONTROL\nSLIDE DOWN CAN MOVE"},
            { LangKey.NewRule2, "IN FREE CONTROL\nSLIDE UP CAN SHOOT"},
            { LangKey.NewRule3, "IT HAS A DEVIATION OF 2.5°\nA GOOD BOW IS LOWER"},
            { LangKey.NewRule4, "THE FRONTSIDE BIRD IS EASY TO SHOOT"},
            { LangKey.NewRule5, "THE BACKSIDE BIRD NEEDS MORE POWER TO SHOOT"},
            { LangKey.QQGroup, "MAIL:support@mail.example"},
            { LangKey.PinglunText, "Dear IOS user:\n" + 
                "Give us 5 star comment in APPSTORE, We'll reward you 300 golds. " +
                "Send the comment screenshot and your game ID to <support@mail.example>.\n" +
                "Your game ID is:{0}"
            },
            { LangKey.PinglunGo, "GO NOW"},
            { LangKey.PinglunNo, "DONE"}
            

        };

        // Needs the same keys as EnglishMap for a language switch to show complete text, because
        // LangUtil never falls back from one table to the other. ChallSuccessMsg takes {0} for the
        // levels passed and {1} for the ranking in both tables: string.Format with 12 and 3 gives
        // PASS THE LEVEL 12, a line break, then RANKING 3 in English. PinglunText is joined from
        // several literals with +, giving one string whose {0} receives the player's game ID. The
        // tabs that indent part of this block sit outside the string literals and change no value.
        ChineseMap = new Dictionary<string, string>
        {
            { LangKey.Settings, "设置"},
            { LangKey.Share, "分享有礼"},
            { LangKey.CheckIn, "签到"},
            { LangKey.Reconnect, "重新连接"},
            { LangKey.Mail, "邮件"},
            { LangKey.Shop, "神秘宝箱"},
            { LangKey.Rules, "新手规则"},
            { LangKey.Honor, "荣誉榜"},
            { LangKey.Invitation, "邀请有礼"},
            { LangKey.TotalRanking, "总排行"},
            { LangKey.WeekRanking, "周排行"},
            { LangKey.FastModel, "竞速模式"},
            { LangKey.TimeModel, "限时模式"},
            { LangKey.ArrowModel, "限箭模式"},
            { LangKey.UpdateTip, "发现游戏新版本,现在去更新吗?"},
            { LangKey.NoThanks, "暂时不用"},
            { LangKey.YesGo, "现在更新"},
            { LangKey.TryToConnect, "正在尝试连接网络..."},
            { LangKey.ConnectException, "网络连接异常 请检查网络或联系管理员"},
            { LangKey.OfflineMode, "离线模式"},
            { LangKey.NickName, "昵称"},
            { LangKey.Level, "等级"},
            { LangKey.Score, "积分"},
            { LangKey.Gold, "金币"},
            { LangKey.MyTopScore, "最高分数"},
            { LangKey.WeekTopScore, "上周最高"},
            { LangKey.Single, "竞速"},
            { LangKey.Time, "限时"},
            { LangKey.Arrows, "限箭"},
            { LangKey.PleaseWriteName, "请输入一个昵称"},
            { LangKey.Sure, "确定"},
            { LangKey.Edit, "修改"},
            { LangKey.Copy, "复制"},
            { LangKey.EveryOneClickUrlGetOne, "每个用户点击一次链接即可为您获得1枚"},
            { LangKey.EveryDayGet10Gold, "每天最多可获得10枚金币 您已累计获得"},
            { LangKey.CopySuccess, "已成功复制到剪贴板"},
            { LangKey.ShootBirdIsSoFunny, "小人射鸟真的是太好玩了啊,请和我来一起玩吧 "},
            { LangKey.SignSuccess, "签到成功"},
            { LangKey.SignSuccessGetGold, "签到成功 获得{0}枚金币"},
            { LangKey.IsSendingData, "正在发送数据"},
            { LangKey.IsSendDataFailed, "发送数据失败"},
            { LangKey.IsGetDataFailed, "获取数据失败,请稍后再试..."},
            { LangKey.TodayHasSignComeTomorrow, "今日已签到,请明日再来"},
            { LangKey.Language, "语言"},
            { LangKey.Control, "控制"},
            { LangKey.Aim, "瞄准"},
            { LangKey.Fixed, "固定模式"},
            { LangKey.Free, "自由模式"},
            { LangKey.Switch, "两者切换"},
            { LangKey.Static, "不放大"},
            { LangKey.Bigger, "稍微放大"},
            { LangKey.Biggest, "放大很多"},
            { LangKey.InviteHim, "我邀请了TA"},
            { LangKey.EveryInviteOne, "每成功推荐一位好友获得金币数量" },
            { LangKey.YourGameId, "您的游戏ID为"},
            { LangKey.PleaseEnterId, "请输入您的好友游戏ID"},
            { LangKey.CannotInviteThisId, "不能对该ID进行邀请"},
            { LangKey.SuccessInvite, "成功邀请 {0}\n获得20枚金币"},
            { LangKey.Roles, "角色"},
            { LangKey.Bows, "弓"},
            { LangKey.Recharge, "充值"},
            { LangKey.Buy, "购买"},
            { LangKey.NeedBuy, "需要购买"},
            { LangKey.InUsing, "使用中"},
            { LangKey.Power, "力量"},
            { LangKey.Agile, "敏捷"},
            { LangKey.Accuracy, "精准度"},
            { LangKey.Loading, "数据载入中.."},
            { LangKey.NotEnoughGold, "金币不够,请先进行充值"},
            { LangKey.BuySuccess, "购买成功"},
            { LangKey.NoData, "暂无数据"},
            { LangKey.NoHonor, "很遗憾,你还没有任何荣誉T.T"},
            { LangKey.PlaySceneLoading, "场景正在载入中..."},
            { LangKey.PlayRolesLoading, "角色正在载入中..."},
            { LangKey.PlayDataLoading, "数据正在载入中..."},

            { LangKey.PlaySceneLoadFinish, "场景载入已完成..."},
            { LangKey.PlayRolesLoadFinish, "角色载入已完成..."},
            { LangKey.PlayDataLoadFinish, "数据载入已完成..."},

            { LangKey.PlayTimeModelTip, "用时3分钟没有箭数限制,你能得多少分呢"},
            { LangKey.PlayArrowModelTip, "总共30只箭没有时间限制,你能射几只鸟呢"},
            { LangKey.PlayFastModelTip, "机智的你能不能用最短的时间射完所有的鸟"},
            { LangKey.PlayResultNotGood, "你的成绩很不理想\n本次结果不做记录"},
            { LangKey.PlayYouPlayInWorkOffModel, "你正在进行离线模式游玩\n本次成绩不做记录"},
            { LangKey.PlayInTeamOrder, "小组排名 {0} 位"},
            { LangKey.PlayShootPhoenxNum, "射杀凤凰 {0} 只"},
            { LangKey.PlayDefineManyPlayer, "打败 {0}% 的玩家"},
            { LangKey.PlayMissComplete, "完成本轮挑战"},
            { LangKey.PlayThisResult, "本次成绩"},
            { LangKey.PlayRetry, "重试"},

			{ LangKey.ShopAreYouSureBuyGold, "确定要用 {0}.00CNY 购买 {1}金币 吗?"},
			{ LangKey.ShopProducingOrder, "正在创建购买订单..."},
			{ LangKey.ShopCreateOrderFail, "创建订单失败"},
			{ LangKey.ShopPaySuccessSyncData, "支付成功,正在同步金币信息..."},
			{ LangKey.ShopCancelOrder, "您取消了操作,正在取消订单..."},
			{ LangKey.ShopNetPoorCancelOrder, "网络异常,正在取消订单..."},
			{ LangKey.ShopSyncDataFail, "同步金币信息失败,请重试或截图联系管理员"},
			{ LangKey.ShopCancelOrderFail, "取消订单失败"},
			{ LangKey.ShopDoneSuccess, "操作成功"},
			{ LangKey.ShopAndroidUserTellAdmin, "暂无ANDROID手机充值渠道\n请联系管理员进行充值"},
			{ LangKey.Cancel, "取消"},
			{ LangKey.PlayAdIsGone, "抱歉,广告丢了"},
			{ LangKey.PlayAdGetGold, "恭喜你,额外获得 {0}枚 金币"},
			{ LangKey.PlayWatchAd, "观看广告"},
			{ LangKey.PlayWatchAdGetRandomGold, "看广告 随机获得2~10枚金币"},
			{ LangKey.LoadingText1, "广告是为了让我能做更好的游戏!\n如果您还愿意点广告那就是我的衣食父母 ^.^"},
			{ LangKey.LoadingText2, "生活是如此的残酷~\n如果没有广告哪里还有饭吃 ToT"},
			{ LangKey.LoadingText3, "我的家里上有老,下有小\n各位玩家休息好,看看广告身体好 ~.~"},
			{ LangKey.LoadingText4, "这是一个广告\n点击一下Google将为你捐赠1毛钱给一个贫困家庭 -.-"},
			{ LangKey.LoadingText5, "天底下最悲催的事莫过于\n游戏发布了,广告没出来,口袋里没钱了 T.T"},

			{ LangKey.ChallMode, "挑战模式"},
			{ LangKey.ChallRanking, "挑战排行榜"},
			{ LangKey.Ranking, "排名"},
			{ LangKey.ChallGo, "去挑战"},
			{ LangKey.ChallLevelNum, "第 {0} 关"},
			{ LangKey.ChallDataGetting, "正在获取您的挑战模式数据..."},

			{ LangKey.ChallFinishWaitUpdate, "您已完成所有挑战,请耐心等待游戏的更新..."},

			{ LangKey.ChallSuccess, "挑战成功"},
			{ LangKey.ChallFail, "挑战失败"},
			{ LangKey.ChallSuccessMsg, "您目前成功挑战 {0} 关\n排名 {1}"},
			{ LangKey.ChallFailMsg, "不同关卡适合不同角色弓箭\n请再接再厉"},
			{ LangKey.ChallStop, "任务未完成"},
			{ LangKey.ChallStopMsg, "您可以花费金币购买{0}..."},
			{ LangKey.ChallPause, "游戏暂停"},
			{ LangKey.Resume, "继续"},
			{ LangKey.Pause, "暂停"},
			{ LangKey.Replay, "重玩"},
			{ LangKey.Exit, "退出"},
			{ LangKey.LookForAds, "正在寻找视频广告..."},
			{ LangKey.ChallSuccessWorkOffMsg, "您成功挑战 {0} 关\n您可以联网和其他玩家进行竞争"},
			{ LangKey.NewRule1, "自由操作模式下往下滑动即可\n对角色进行左右移动控制"},
			{ LangKey.NewRule2, "自由操作模式下往上滑动\n即准备射击"},
			{ LangKey.NewRule3, "射出去的箭有最多2.5°的偏差\n好的弓箭有精准度属性减少偏差值"},
			{ LangKey.NewRule4, "当鸟速与箭速相对时\n更容易射中目标"},
			{ LangKey.NewRule5, "当鸟速与箭速相向时候\n需要更快的箭速才能击中目标"},

            { LangKey.QQGroup, "QQ群:100000001"},

            { LangKey.PinglunText, "尊敬的IOS用户:\n" +
                "为感谢您对游戏的支持,您可以去APPSTORE对游戏进行五星好评,凭评论截图和您的游戏ID发送邮件至<support@mail.example>\n"+
			    "我们将赠送您 300 枚 游戏金币\n"+
			    "您的游戏ID为:{0}"},
            { LangKey.PinglunGo, "现在就去"},
            { LangKey.PinglunNo, "已评论"},

        };
    }
}
