using UnityEngine;
using UnityEngine.UI;

public class HomeLanguage : MonoBehaviour
{

    public static HomeLanguage instance;

    /// <summary>
    /// 设置
    /// </summary>
    public Text settingText;

    /// <summary>
    /// 分享
    /// </summary>
    public Text shareText;

    /// <summary>
    /// 签到
    /// </summary>
    public Text checkInText;

    /// <summary>
    /// 重新链接
    /// </summary>
    public Text reconnectText;

    /// <summary>
    /// 邮件
    /// </summary>
    public Text mailText;

    /// <summary>
    /// 商城
    /// </summary>
    public Text shopText;

    /// <summary>
    /// 规则
    /// </summary>
    public Text rulesText;

    /// <summary>
    /// 等级——荣誉
    /// </summary>
    public Text honorText;

    /// <summary>
    /// 邀请
    /// </summary>
    public Text invitationText;

    /// <summary>
    /// 总榜
    /// </summary>
    public Text totalRankingText;

    /// <summary>
    /// 周榜
    /// </summary>
    public Text weekRankingText;

    /// <summary>
    /// 速速射
    /// </summary>
    public Text fastModelText;

    /// <summary>
    /// 时间射
    /// </summary>
    public Text timeModelText;

    /// <summary>
    /// 箭头射
    /// </summary>
    public Text arrowModelText;

    /// <summary>
    /// 提示更新
    /// </summary>
    public Text updateTipText;

    /// <summary>
    /// 不了，谢谢
    /// </summary>
    public Text noThanksText;

    /// <summary>
    /// 立即更新
    /// </summary>
    public Text yesGoText;

    /// <summary>
    /// 尝试连接
    /// </summary>
    public Text reconnectBtnText;

    /// <summary>
    /// 离线模式
    /// </summary>
    public Text offlineModeText;

    /// <summary>
    /// 昵称
    /// </summary>
    public Text userNickNameText;

    /// <summary>
    /// 级别
    /// </summary>
    public Text userLevelText;

    /// <summary>
    /// 分数
    /// </summary>
    public Text userScoreText;

    /// <summary>
    /// 金币
    /// </summary>
    public Text userGoldText;

    /// <summary>
    /// 我的最高纪录
    /// </summary>
    public Text userMyTopScoreText;

    /// <summary>
    /// 本周最高纪录
    /// </summary>
    public Text userWeekTopScoreText;


    /// <summary>
    /// 我的最高纪录---速速射
    /// </summary>
    public Text userSingleText;

    /// <summary>
    /// 我的最高纪录---时间射
    /// </summary>
    public Text userTimeText;

    /// <summary>
    /// 我的最高纪录--箭头射
    /// </summary>
    public Text userArrowsText;

    /// <summary>
    /// 本周最高纪录---速速射
    /// </summary>
    public Text userSingle2Text;

    /// <summary>
    /// 本周最高纪录---时间射
    /// </summary>
    public Text userTime2Text;

    /// <summary>
    /// 本周最高纪录--箭头射
    /// </summary>
    public Text userArrows2Text;

    /// <summary>
    /// 游戏昵称输入框
    /// </summary>
    public Text userWriteNameText;

    /// <summary>
    /// 编辑
    /// </summary>
    public Text userEditText;

    /// <summary>
    /// 确定
    /// </summary>
    public Text userSureText;

    /// <summary>
    /// 段位的名字
    /// </summary>
    public Text[] userDengjiName;

    /// <summary>
    /// 高大上
    /// </summary>
    public Text honorListText;

    /// <summary>
    /// 邮件
    /// </summary>
    public Text mailListText;

    /// <summary>
    /// 金币
    /// </summary>
    public Text shareGoldText;

    /// <summary>
    /// 每邀请一位玩家，您将能获得
    /// </summary>
    public Text shareTip1Text;

    /// <summary>
    /// 好友注册后所获得的金币
    /// </summary>
    public Text shareTip2Text;

    /// <summary>
    /// 复制
    /// </summary>
    public Text shareCopyText;

    /// <summary>
    /// 签到按钮上面的字
    /// </summary>
    public Text[] signBtnTexts;

    /// <summary>
    /// 今日已签到明天再来吧
    /// </summary>
    public Text signTipText;

    /// <summary>
    /// 语言 设置
    /// </summary>
    public Text settingLanguageText;

    /// <summary>
    /// 操控
    /// </summary>
    public Text settingControlText;

    /// <summary>
    /// 瞄准
    /// </summary>
    public Text settingAimText;

    /// <summary>
    /// 固定
    /// </summary>
    public Text settingFixedText;

    /// <summary>
    /// 自由
    /// </summary>
    public Text settingFreeText;

    /// <summary>
    /// 换箭
    /// </summary>
    public Text settingSwitchText;

    /// <summary>
    /// 静态
    /// </summary>
    public Text settingStaticText;

    /// <summary>
    /// 更大
    /// </summary>
    public Text settingBiggerText;

    /// <summary>
    /// 最大
    /// </summary>
    public Text settingBiggestText;

    /// <summary>
    /// 邀请他
    /// </summary>
    public Text inviteInviteHimText;

    /// <summary>
    /// 每邀请一个
    /// </summary>
    public Text inviteEveryInviteOneText;

    /// <summary>
    /// 您的游戏中的id为
    /// </summary>
    public Text inviteYourGameIdText;

    /// <summary>
    /// 请填写您的朋友的游戏ID
    /// </summary>
    public Text invitePleaseEnterIdText;

    /// <summary>
    /// 角色
    /// </summary>
    public Text shopRolesText;

    /// <summary>
    /// 弓箭
    /// </summary>
    public Text shopBowsText;

    /// <summary>
    /// 充值
    /// </summary>
    public Text shopRechargeText;

    /// <summary>
    /// 速速射
    /// </summary>
    public Text rankFastBtnText;

    /// <summary>
    /// 时间射
    /// </summary>
    public Text rankTimeBtnText;

    /// <summary>
    /// 箭头射
    /// </summary>
    public Text rankArrowBtnText;

    /// <summary>
    /// 正在获取数据
    /// </summary>
    public Text[] loadingDataText;

    /// <summary>
    /// 没有段位
    /// </summary>
    public Text honorNoHonorText;


    /// <summary>
    /// 确定   购买成功 
    /// </summary>
    public Text shopSureBtnText;

    /// <summary>
    /// 取消   支付方式
    /// </summary>
    public Text shopCancelBtnText;

    /// <summary>
    /// 重试    购买失败
    /// </summary>
    public Text shopRetryBtnText;

    /// <summary>
    /// 购买    听说购买有限制了需要刷新
    /// </summary>
    public Text shopBuyBtnText;

    /// <summary>
    /// 关卡挑战按钮
    /// </summary>
    public Text challModeText;

    /// <summary>
    /// 挑战模式的排行榜
    /// </summary>
    public Text challRankingText;

    public Text challRankingText2;

    /// <summary>
    /// 前往挑战
    /// </summary>
    public Text challGoText;

    /// <summary>
    /// 挑战界面的排行按钮
    /// </summary>
    public Text challRankText;

    /// <summary>
    /// 恭喜通关 数据更新中，请稍候。。。
    /// </summary>
    public Text challWaitUpdateText;

    /// <summary>
    /// 新手引导里面的内容
    /// </summary>
    public Text newPlayerRuleText1;

    public Text newPlayerRuleText2;

    public Text newPlayerRuleText3;

    public Text newPlayerRuleText4;

    public Text newPlayerRuleText5;

    /// <summary>
    /// QQ群
    /// </summary>
    public Text qqGroupText;

    public Text pinglunGoText;
    public Text pinglunNoText;

    void Awake()
    {
        if (null == instance)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Labels for the home page, settings and sharing are always set; the rest are set only when
    /// online.
    /// </summary>
    public void LoadData()
    {
        qqGroupText.text = LangUtil.GetValue(LangKey.QQGroup);

        // 挑战
        challModeText.text = LangUtil.GetValue(LangKey.ChallMode);
        challRankingText.text = LangUtil.GetValue(LangKey.ChallRanking);
        challRankingText2.text = LangUtil.GetValue(LangKey.ChallRanking);
        challGoText.text = LangUtil.GetValue(LangKey.ChallGo);
        challRankText.text = LangUtil.GetValue(LangKey.Ranking);
        challWaitUpdateText.text = LangUtil.GetValue(LangKey.ChallFinishWaitUpdate);

        // 首页
        settingText.text = LangUtil.GetValue(LangKey.Settings);
        shareText.text = LangUtil.GetValue(LangKey.Share);
        checkInText.text = LangUtil.GetValue(LangKey.CheckIn);
        reconnectText.text = LangUtil.GetValue(LangKey.Reconnect);
        mailText.text = LangUtil.GetValue(LangKey.Mail);
        shopText.text = LangUtil.GetValue(LangKey.Shop);
        rulesText.text = LangUtil.GetValue(LangKey.Rules);
        honorText.text = LangUtil.GetValue(LangKey.Honor);
        invitationText.text = LangUtil.GetValue(LangKey.Invitation);
        totalRankingText.text = LangUtil.GetValue(LangKey.TotalRanking);
        weekRankingText.text = LangUtil.GetValue(LangKey.WeekRanking);
        timeModelText.text = LangUtil.GetValue(LangKey.TimeModel);
        arrowModelText.text = LangUtil.GetValue(LangKey.ArrowModel);
        fastModelText.text = LangUtil.GetValue(LangKey.FastModel);

        updateTipText.text = LangUtil.GetValue(LangKey.UpdateTip);
        noThanksText.text = LangUtil.GetValue(LangKey.NoThanks);
        yesGoText.text = LangUtil.GetValue(LangKey.YesGo);
        reconnectBtnText.text = LangUtil.GetValue(LangKey.Reconnect);
        offlineModeText.text = LangUtil.GetValue(LangKey.OfflineMode);

        // 设置
        settingLanguageText.text = LangUtil.GetValue(LangKey.Language);
        settingControlText.text = LangUtil.GetValue(LangKey.Control);
        settingAimText.text = LangUtil.GetValue(LangKey.Aim);
        settingFixedText.text = LangUtil.GetValue(LangKey.Fixed);
        settingFreeText.text = LangUtil.GetValue(LangKey.Free);

        settingSwitchText.text = LangUtil.GetValue(LangKey.Switch);
        settingStaticText.text = LangUtil.GetValue(LangKey.Static);
        settingBiggerText.text = LangUtil.GetValue(LangKey.Bigger);
        settingBiggestText.text = LangUtil.GetValue(LangKey.Biggest);
        shareCopyText.text = LangUtil.GetValue(LangKey.Copy);
        shareGoldText.text = LangUtil.GetValue(LangKey.Gold);
        shareTip1Text.text = LangUtil.GetValue(LangKey.EveryOneClickUrlGetOne);

        shareTip2Text.text = LangUtil.GetValue(LangKey.EveryDayGet10Gold);

        // In offline mode the profile, check-in, invite, shop, ranking, rules and review labels
        // are left as they are, as those screens depend on server data.
        if(GameParam.isWorkOff)
        {
            return;
        }

        // 个人信息
        userNickNameText.text = LangUtil.GetValue(LangKey.NickName);
        userLevelText.text = LangUtil.GetValue(LangKey.Level);
        userScoreText.text = LangUtil.GetValue(LangKey.Score);
        userGoldText.text = LangUtil.GetValue(LangKey.Gold);
        userMyTopScoreText.text = LangUtil.GetValue(LangKey.MyTopScore);
        userWeekTopScoreText.text = LangUtil.GetValue(LangKey.WeekTopScore);

        userSingleText.text = LangUtil.GetValue(LangKey.Single);
        userTimeText.text = LangUtil.GetValue(LangKey.Time);
        userArrowsText.text = LangUtil.GetValue(LangKey.Arrows);

        userSingle2Text.text = LangUtil.GetValue(LangKey.Single);
        userTime2Text.text = LangUtil.GetValue(LangKey.Time);
        userArrows2Text.text = LangUtil.GetValue(LangKey.Arrows);

        userWriteNameText.text = LangUtil.GetValue(LangKey.PleaseWriteName);
        userSureText.text = LangUtil.GetValue(LangKey.Sure);
        userEditText.text = LangUtil.GetValue(LangKey.Edit);

        honorListText.text = LangUtil.GetValue(LangKey.Honor);
        mailListText.text = LangUtil.GetValue(LangKey.Mail);

        // 签到
        for (int i = 0; i < signBtnTexts.Length; i++)
        {
            signBtnTexts[i].text = LangUtil.GetValue(LangKey.CheckIn);
        }
        signTipText.text = LangUtil.GetValue(LangKey.TodayHasSignComeTomorrow);

        // 邀请
        inviteInviteHimText.text = LangUtil.GetValue(LangKey.InviteHim);
        inviteEveryInviteOneText.text = LangUtil.GetValue(LangKey.EveryInviteOne);
        inviteYourGameIdText.text = LangUtil.GetValue(LangKey.YourGameId);
        invitePleaseEnterIdText.text = LangUtil.GetValue(LangKey.PleaseEnterId);

        // 商品
        shopRolesText.text = LangUtil.GetValue(LangKey.Roles);
        shopBowsText.text = LangUtil.GetValue(LangKey.Bows);
        shopRechargeText.text = LangUtil.GetValue(LangKey.Recharge);

        // 排行
        rankFastBtnText.text = LangUtil.GetValue(LangKey.FastModel);
        rankTimeBtnText.text = LangUtil.GetValue(LangKey.TimeModel);
        rankArrowBtnText.text = LangUtil.GetValue(LangKey.ArrowModel);
        for (int i = 0; i < loadingDataText.Length; i++)
        {
            loadingDataText[i].text = LangUtil.GetValue(LangKey.Loading);
        }

        // 成就
        honorNoHonorText.text = LangUtil.GetValue(LangKey.NoHonor);

        // 商城的购买提示内容
        shopSureBtnText.text = LangUtil.GetValue(LangKey.Sure);
        shopCancelBtnText.text = LangUtil.GetValue(LangKey.Cancel);
        shopRetryBtnText.text = LangUtil.GetValue(LangKey.PlayRetry);
        shopBuyBtnText.text = LangUtil.GetValue(LangKey.Buy);

        // 新手规则
        newPlayerRuleText1.text = LangUtil.GetValue(LangKey.NewRule1);
        newPlayerRuleText2.text = LangUtil.GetValue(LangKey.NewRule2);
        newPlayerRuleText3.text = LangUtil.GetValue(LangKey.NewRule3);
        newPlayerRuleText4.text = LangUtil.GetValue(LangKey.NewRule4);
        newPlayerRuleText5.text = LangUtil.GetValue(LangKey.NewRule5);

        // 评论

        pinglunGoText.text = LangUtil.GetValue(LangKey.PinglunGo);
        pinglunNoText.text = LangUtil.GetValue(LangKey.PinglunNo);

    }

    /// <summary>
    /// The rank names depend on levelScore, so they are set after the user info arrives; this is
    /// skipped in offline mode.
    /// </summary>
    public void LoadDataAfter()
    {
        if (GameParam.isWorkOff)
        {
            return;
        }

        // 各自的段位名字，因为是后获取的所以更改一下部分
        for (int i = 0; i < userDengjiName.Length; i++)
        {
            userDengjiName[i].text = DengjiUtil.getLangName(GameParam.userInfo.levelScore);
        }
    }

}
