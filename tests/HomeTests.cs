using GameServer;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Home screen's jobs through the real Home scene and the server stand-in.</summary>
public class HomeTests
{
    [Fact]
    public void LoginShowsThePlayerNoticeAndMailAndTheGuideOnTheFirstRunOnly()
    {
        using var s = new Session(options: new ServerOptions { Notice = "Big match tonight" });
        s.Start().Do("wait 1");
        UserInfo user = GameParam.userInfo;
        Assert.Equal(user.nickname, s.Text("Home/myName"));
        // A new account shows the name and colour that DengjiUtil.getDengji returns for 0, and "-"
        // in place of a total rank.
        Assert.Equal(DengjiUtil.getDengji(0).dengjiName, s.Text("Home/myDengji"));
        Assert.Equal("-", s.Text("Home/zongPaiming"));
        Assert.Equal("Big match tonight", s.Text("Notice/msgText"));
        Assert.Equal("1", s.Text("Home/mailBtn/mailNum/Text"));
        Assert.Equal(DengjiUtil.getDengji(0).dengjiColor, HomeManager.instance.myDengji.color);
        Assert.Equal(Session.Lang(LangKey.NewRule1), s.Text("NewPlayerRule/pics0/Text"));
        s.Do("click NewPlayerRule.ChangePic");
        Assert.Equal(Session.Lang(LangKey.NewRule2), s.Text("NewPlayerRule/pics1/Text"));
        // The guide has five pages. One click has reached the second page, and four more close the
        // guide, which also sets canGo.
        for (int i = 0; i < 4; i++) s.Do("click NewPlayerRule.ChangePic");
        Assert.False(NewPlayerRule.instance.gameObject.activeSelf);
        Assert.True(HomeManager.instance.canGo);

        // A second Start on the same phone and prefs finds the same userId and does not show the
        // guide again.
        s.Start().Do("wait 1");
        Assert.Equal(user.userId, GameParam.userInfo.userId);
        Assert.False(NewPlayerRule.instance.gameObject.activeSelf);
    }

    [Fact]
    public void ANewerServerVersionPromptsForTheUpdate()
    {
        // A server version one above Constants.Version shows the update prompt and keeps canGo
        // false until YesGo is clicked.
        using var s = new Session(options: new ServerOptions { Version = Constants.Version + 1 });
        s.Start().Do("wait 1");
        Assert.Equal(Session.Lang(LangKey.UpdateTip), s.Text("NeedUpdate/updateTip"));
        Assert.False(HomeManager.instance.canGo);
        s.Do("click NeedUpdate.YesGo");
        // YesGo opens Constants.AndroidUrl, which the host logs with the "[open] " prefix, and
        // then closes the prompt.
        Assert.Contains("[open] " + Constants.AndroidUrl, s.Output);
        Assert.Null(s.Text("NeedUpdate/updateTip"));
        Assert.True(HomeManager.instance.canGo);
    }

    [Fact]
    public void NoServerOfflinePlayThenReconnect()
    {
        using var s = new Session();
        // With the server stopped before the start, the connection fails and the WorkOff tip
        // appears instead of Home.
        s.StopServer();
        s.Start().Do("wait 1");
        Assert.Equal(Session.Lang(LangKey.ConnectException), s.Text("WorkOff/tip"));
        Assert.False(HomeManager.instance.canGo);
        // Going offline sets isWorkOff and uses the local nickname "You". It hides the mail button
        // and shows the reconnect button.
        s.Do("click HomeManager.GoWorkOff");
        Assert.True(GameParam.isWorkOff);
        Assert.Equal("You", GameParam.userInfo.nickname);
        Assert.Null(s.Text("Home/mailBtn/Text"));
        Assert.Equal("RECONNECT", s.Text("Home/reconnectBtn/Text"));

        // StartServer reopens the same port, so ReConnect reaches it: the account name comes back,
        // along with mail, and the reconnect button goes.
        s.StartServer();
        s.Do("click HomeManager.ReConnect", "wait 1");
        Assert.False(GameParam.isWorkOff);
        Assert.StartsWith("Archer", s.Text("Home/myName"));
        Assert.Equal("MAIL", s.Text("Home/mailBtn/Text"));
        Assert.Null(s.Text("Home/reconnectBtn/Text"));
    }
}

public class HomeWindowTests
{
    /// <summary>
    /// Posts a finished game straight to the server with zero level and gold scores and the given
    /// gameScore, signed as the client signs it, so boards and profiles can be primed without
    /// playing a round.
    /// </summary>
    private static string Result(Session s, string mode, long score) => s.Post("/game/sendGameResult.do",
        "gameType", mode, "uid", GameParam.userInfo.userId + "", "useArrowId", "0", "useRoleId", "0",
        "levelScore", "0", "goldScore", "0", "gameScore", score + "");

    [Fact]
    public void ProfileFormatsScoresAndANewNicknameIsCutAndSaved()
    {
        using var s = new Session();
        s.Login();
        Result(s, "LimitFast", 125);
        Result(s, "LimitTime", 260);
        s.Login().Do("click User.OpenUser");
        // The LimitFast score is shown as minutes and seconds: 125 = 2 × 60 + 5 gives 2'5".
        // LimitTime shows 260 as it is, and a mode with no result shows "-".
        Assert.Equal("2'5\"", s.Text("User/zongBird"));
        Assert.Equal("260", s.Text("User/zongTime"));
        Assert.Equal("-", s.Text("User/zongArrow"));
        // The 11-character nickname typed here is kept as its first 8 characters, both on Home and
        // after logging in again.
        s.Do("click User.ModifyNickName", "type User.nickNameInput abc弓箭手很厉害的人", "click User.CloseUser", "wait 0.5");
        Assert.Equal("abc弓箭手很厉", s.Text("Home/myName"));
        s.Login();
        Assert.Equal("abc弓箭手很厉", s.Text("Home/myName"));
        // Opening the editor and closing it again without typing sends no second update, so the
        // log still holds only one updateUser.do request.
        s.Do("click User.OpenUser", "click User.ModifyNickName", "click User.CloseUser", "wait 0.5");
        Assert.Equal(1, s.Requests("/account/updateUser.do"));
        Assert.False(User.instance.gameObject.activeSelf);
    }

    [Fact]
    public void CheckInMarksTodayAndASecondTryIsRefused()
    {
        using var s = new Session();
        s.Login().Do("click CheckIn.OpenCheckIn");
        // The window lists 30 days, the second day pays 2 gold, and the first item's TweenScale is
        // enabled before checking in.
        Assert.Equal(30, CheckIn.instance.items.Length);
        Assert.Equal("+2", s.Text("CheckIn/day2/gold/goldNum"));
        Assert.True(CheckIn.instance.items[0].GetComponent<TweenScale>().enabled);
        s.Do("click CheckIn.ClickCheckIn", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.SignSuccess), s.Text("Sending/tip"));
        s.Do("click CheckIn.OpenCheckIn");
        // Once checked in, the window shows the come-tomorrow text instead of the check button and
        // marks day 1 alone as checked.
        Assert.Equal(Session.Lang(LangKey.TodayHasSignComeTomorrow), s.Text("CheckIn/todayHasCheck/Text"));
        Assert.Null(s.Text("CheckIn/checkBtn/Text"));
        Assert.Equal("[x]", s.Text("CheckIn/day1/checked/Text"));
        Assert.Null(s.Text("CheckIn/day2/checked/Text"));
        s.Login();
        Assert.False(GameParam.userInfo.canCheck);
        Assert.Equal(1, GameParam.userInfo.checkDay);
        // After logging in again the account reports canCheck false and checkDay 1, and a second
        // server check-in is refused with code 409.
        Assert.Contains("\"code\":409", s.Post("/checkin/checkIn.do", "uid", GameParam.userInfo.userId + ""));

        // Checked in elsewhere since the login, or no connection: the failure is shown.
        s.Login("phone-2").Post("/checkin/checkIn.do", "uid", GameParam.userInfo.userId + "");
        s.Do("click CheckIn.OpenCheckIn", "click CheckIn.ClickCheckIn", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.IsSendDataFailed), s.Text("Sending/tip"));
        s.Login("phone-3").StopServer();
        s.Do("click CheckIn.OpenCheckIn", "click CheckIn.ClickCheckIn", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.IsSendDataFailed), s.Text("Sending/tip"));
    }

    [Fact]
    public void InviteByGameIdBringsGoldAndRefusesAnUnknownId()
    {
        using var s = new Session();
        s.Login("phone-2");
        // The friend's gameId and nickname are read from the phone-2 account before switching back
        // to phone-1.
        long friendId = GameParam.userInfo.gameId;
        string friend = GameParam.userInfo.nickname;
        s.Login("phone-1");
        long gold = GameParam.userInfo.goldNum;
        // An empty id sends no inviteUser.do request at all.
        s.Do("click Invite.OpenInvite", "click Invite.ClickInvite", "wait 0.5");
        Assert.Equal(0, s.Requests("/invite/inviteUser.do"));
        s.Do("type Invite.inputText " + friendId, "click Invite.ClickInvite", "wait 0.5");
        // A known id shows the success text with the friend's nickname, line breaks shown as " /
        // ", and adds 20 gold.
        Assert.Equal(string.Format(LangUtil.GetValue(LangKey.SuccessInvite), friend).Replace("\n", " / "), s.Text("Sending/tip"));
        Assert.Equal(gold + 20, GameParam.userInfo.goldNum);
        // The id 99 belongs to no account: the refusal text is shown and the gold stays at its
        // value after the invite.
        s.Do("type Invite.inputText 99", "click Invite.ClickInvite", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.CannotInviteThisId), s.Text("Sending/tip"));
        Assert.Equal(gold + 20, GameParam.userInfo.goldNum);
    }

    [Fact]
    public void ReadingAMailDropsTheBadgeAndIsKeptOnTheServer()
    {
        using var s = new Session();
        s.Login();
        Assert.Equal("1", s.Text("Home/mailBtn/mailNum/Text"));
        s.Do("click Mail.OpenMail");
        // The row shows the first mail's date, and opening its detail shows the mail's text.
        Assert.Equal(GameParam.mailList[0].date, s.Text("Mail/list/grid/row(Clone)/time"));
        s.Do("click MailNeirong#2.ShowDetail", "wait 0.5");
        Assert.Equal(GameParam.mailList[0].context, s.Text("Mail/detail/text"));
        s.Do("click BackGroundFront.HideBackGround");
        // Closing the detail removes the badge. After logging in again the server reports isRead
        // as 1, and the badge stays gone.
        Assert.Null(s.Text("Home/mailBtn/mailNum/Text"));
        s.Login();
        Assert.Equal(1, GameParam.mailList[0].isRead);
        Assert.Null(s.Text("Home/mailBtn/mailNum/Text"));
    }

    [Fact]
    public void RankingsListTheResultsTheServerHolds()
    {
        using var s = new Session();
        s.Login("phone-2");
        Result(s, "LimitFast", 200);
        Result(s, "LimitTime", 300);
        s.Login("phone-1");
        // Server state for the boards: phone-2 has LimitFast 200 and LimitTime 300, and phone-1
        // has LimitFast 125.
        Result(s, "LimitFast", 125);
        // Another board chosen while the list is on its way is not taken.
        s.Login("phone-1").Do("click Paiming.OpenPaiming Zong", "click Paiming.SelectGameModel LimitTime", "wait 0.5");
        Assert.Equal(new[] { "2'5\"", "3'20\"" }, s.Texts("Paiming/zongFast/list/grid/row(Clone)/score"));
        Assert.Equal(GameParam.userInfo.nickname, s.Text("Paiming/zongFast/list/grid/row(Clone)/name"));
        // The player's own row is tinted green (0, 0.75, 0), and birdOrder shows the player's
        // place as 1.
        Assert.Equal(new Color(0, 0.75f, 0, 1), Paiming.instance.zongFastAchieveManage.group.GetComponentsInChildren<PaimingNeirong>()[0].GetComponent<Image>().color);
        Assert.Equal("1", s.Text("Paiming/birdOrder"));
        s.Do("click Paiming.SelectGameModel LimitTime", "wait 0.5");
        // The LimitTime board holds only phone-2's 300, and LimitArrow has no results, so NoData
        // is shown.
        Assert.Equal(new[] { "300" }, s.Texts("Paiming/zongTime/list/grid/row(Clone)/score"));
        s.Do("click Paiming.SelectGameModel LimitArrow", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.NoData), s.Text("Paiming/zongArrow/loading/Text"));
        // Closed while a list is on its way, then opened again.
        s.Do("click BackGroundFront.HideBackGround", "click Paiming.OpenPaiming Zhou", "click BackGroundFront.HideBackGround",
            "click Paiming.OpenPaiming Zhou", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.WeekRanking), s.Text("Paiming/title"));
        Assert.Equal(2, s.Texts("Paiming/zhouFast/list/grid/row(Clone)/score").Count);
    }

    [Fact]
    public void ChallengeRankingOrdersByLevel()
    {
        using var s = new Session();
        s.Login("phone-2");
        // passLevel.do records cleared levels. phone-1 clears up to 2 and phone-2 only 1, so
        // phone-1 is listed first with place 1.
        s.Post("/challenge/passLevel.do", "uid", GameParam.userInfo.userId + "", "level", "1");
        s.Login("phone-1");
        s.Post("/challenge/passLevel.do", "uid", GameParam.userInfo.userId + "", "level", "1");
        s.Post("/challenge/passLevel.do", "uid", GameParam.userInfo.userId + "", "level", "2");
        s.Do("click ChallRanking.OpenChallRanking", "wait 0.5");
        Assert.Equal(new[] { "LV 2", "LV 1" }, s.Texts("ChallRanking/list/grid/row(Clone)/score"));
        Assert.Equal(new[] { "1", "2" }, s.Texts("ChallRanking/list/grid/row(Clone)/mingci"));
    }

    [Fact]
    public void ChallengeInfoShowsTheNextLevelOnlineOfflineAndAllCleared()
    {
        using var s = new Session();
        s.Login().Do("click Challange.OpenChallange", "wait 0.5");
        // A new account sees level 1 with a 120-second limit, shown as 2'0", its first task, and
        // "-" as its place.
        Assert.Equal("LEVEL 1", s.Text("Challange/gameData/taskPanel/levelName"));
        Assert.Equal("2'0\"", s.Text("Challange/gameData/taskPanel/limitNum"));
        Assert.Equal("1. GET SCORE 150", s.Text("Challange/gameData/taskPanel/tasks0"));
        Assert.Equal("-", s.Text("Challange/gameData/taskPanel/levelOrder"));
        s.Do("click BackGroundFront.HideBackGround", "click Setting.OpenSetting", "click Setting.ChoseLanguage Chinese",
            "click BackGroundFront.HideBackGround", "click Challange.OpenChallange");
        // Switching the language to Chinese in the settings relabels the task text the next time
        // the window opens.
        Assert.Equal("1. 至少得分150分", s.Text("Challange/gameData/taskPanel/tasks0"));

        s.StopServer();
        PrefsUtil.SetWorkOffLevel(2);
        s.Start().Do("wait 1", "click HomeManager.GoWorkOff", "click Challange.OpenChallange");
        // Offline, the window uses the work-off level saved in PrefsUtil. A stored 2 shows the
        // third level and its task.
        Assert.Equal("第 3 关", s.Text("Challange/gameData/taskPanel/levelName"));
        Assert.Equal("1. 射击5只黄鸟", s.Text("Challange/gameData/taskPanel/tasks0"));
        PrefsUtil.SetWorkOffLevel(Constants.ChallengeMax);
        s.Start().Do("wait 1", "click HomeManager.GoWorkOff", "click Challange.OpenChallange");
        // At Constants.ChallengeMax the all-cleared text replaces the task panel.
        Assert.Equal(Session.Lang(LangKey.ChallFinishWaitUpdate), s.Text("Challange/allCleared/Text"));
        Assert.Null(s.Text("Challange/gameData/taskPanel/tasks0"));
    }

    [Fact]
    public void HonoursShowOneMedalPerCountOrNone()
    {
        using var s = new Session();
        s.Login("phone-2").Do("click Honor.OpenHonor");
        // An account with no results shows the NoHonor text and an empty grid.
        Assert.Equal(Session.Lang(LangKey.NoHonor), s.Text("Honor/noJz/Text"));
        Assert.Equal(0, Honor.instance.grid.childCount);
        s.Login("phone-1");
        Result(s, "LimitTime", 300);
        s.Login("phone-1").Do("click Honor.OpenHonor");
        Assert.Null(s.Text("Honor/noJz/Text"));
        // One LimitTime result for phone-1 yields exactly the month, season and year medals at
        // count 1, in that order.
        Assert.Equal(new[] { "Dengji/honorMonth1", "Dengji/honorSeason1", "Dengji/honorYear1" },
            Honor.instance.grid.GetComponentsInChildren<Image>().Select(i => i.sprite.name));
    }

    [Fact]
    public void SettingsRelabelHomeAtOnceAndAreSaved()
    {
        using var s = new Session();
        s.Login().Do("click Setting.OpenSetting", "click Setting.ChoseLanguage Chinese", "click Setting.ChoseControl Free", "click Setting.ChoseView Biggest");
        // The settings label on Home changes as soon as Chinese is chosen, and the chosen control
        // option's image turns grey (0.7).
        Assert.Equal(LangValue.ChineseMap[LangKey.Settings], s.Text("Home/settingBtn/Text"));
        Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 1), Setting.instance.controlOp2.GetComponent<Image>().color);
        s.Login();
        Assert.Equal(LangValue.ChineseMap[LangKey.Settings], s.Text("Home/settingBtn/Text"));
        // After logging in again the language stays Chinese, and the prefs hold Free, switch Off
        // and Biggest.
        Assert.Equal(ControlModel.Free, PrefsUtil.GetControlModel());
        Assert.Equal(ControlSwitch.Off, PrefsUtil.GetControlSwitch());
        Assert.Equal(View.Biggest, PrefsUtil.GetView());
    }

    [Fact]
    public void ShareLinkCarriesTheGameIdAndCopyGoesThroughAndroid()
    {
        using var s = new Session();
        s.Login().Do("click Share.OpenShare");
        // The link is ShareUrl plus "?g=" and the Base64 of the gameId's text. For example, gameId
        // 1234 gives "?g=MTIzNA==".
        string link = Constants.ShareUrl + "?g=" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(GameParam.userInfo.gameId + ""));
        Assert.Equal("[" + link + "]", s.Text("Share/inputText"));
        Assert.Equal("0", s.Text("Share/myShareGold"));
        s.Do("click Share.ClickCopy");
        // Copying makes exactly one recorded AndroidJavaObject call, whose text ends with the
        // share phrase followed by the link.
        Assert.EndsWith(", " + LangUtil.GetValue(LangKey.ShootBirdIsSoFunny) + link + ")", AndroidJavaObject.Calls.Single());
        Assert.Equal(Session.Lang(LangKey.CopySuccess), s.Text("Sending/tip"));

        s.StopServer();
        s.Start().Do("wait 1", "click HomeManager.GoWorkOff", "click Share.OpenShare");
        // Offline, the link has no query and the shared gold stays 0.
        Assert.Equal("[" + Constants.ShareUrl + "]", s.Text("Share/inputText"));
        Assert.Equal("0", s.Text("Share/myShareGold"));
    }

    [Fact]
    public void ReviewPromptOpensTheStoreAndHidesForGoodOnceDone()
    {
        using var s = new Session();
        s.Login();
        Assert.Equal("[review]", s.Text("Home/reviewBtn/Text"));
        s.Do("click Pinglun.OpenPinglun");
        // The review text is formatted with the player's gameId, and its line breaks are shown as
        // " / ".
        Assert.Equal(string.Format(LangUtil.GetValue(LangKey.PinglunText), GameParam.userInfo.gameId).Replace("\n", " / "), s.Text("Pinglun/context"));
        s.Do("click Pinglun.GoToPinglun");
        Assert.Contains("[open] " + Constants.AppStoreBBSUrl, s.Output);
        s.Do("click Pinglun.HasDone");
        // HasDone hides the review button, and it stays hidden after the next login.
        Assert.Null(s.Text("Home/reviewBtn/Text"));
        s.Login();
        Assert.Null(s.Text("Home/reviewBtn/Text"));
    }
}
