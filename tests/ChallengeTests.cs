using UnityEngine;

/// <summary>Challenge mode through the real Challange window, GamePlay scene and server stand-in.</summary>
public class ChallengeTests
{
    /// <summary>Opens the challenge window at the given level (the ones before it passed) and starts it.</summary>
    private static Session Challenge(int level, bool online, Session s = null)
    {
        // A passed-in session keeps its state, which lets a test replay a level offline after
        // stopping the server.
        s ??= new Session(online);
        if (online)
        {
            s.Login();
            // For level 3 this posts passes for levels 1 and 2; for level 1 it posts nothing.
            for (int l = 1; l < level; l++) s.Post("/challenge/passLevel.do", "uid", GameParam.userInfo.userId + "", "level", l + "");
        }
        else
        {
            s.Start().Do("wait 1", "click HomeManager.GoWorkOff");
            // The saved offline level is the last one passed, so level 5 stores 4.
            PrefsUtil.SetWorkOffLevel(level - 1);
        }
        s.Do("click Challange.OpenChallange", "wait 0.5", "click HomeManager.GoToChallangeModel", "wait 13");
        Assert.Equal(level, GameParam.chapLevel.levelNo);
        return s;
    }

    private static void HitWhilePlaying(Session s)
    {
        // Keeps hitting the first bird until control ends; with no bird on screen it waits half a
        // second for one.
        while (ChallengeManager.instance.canControl)
        {
            BaseBird bird = PlayTests.Birds().FirstOrDefault();
            if (bird == null) s.Do("wait 0.5");
            else PlayTests.Hit(s, bird);
        }
    }

    [Fact]
    public void Level1PassedOnlineIsRecordedAndOfflineIsSavedLocally()
    {
        using var s = Challenge(1, online: true);
        // A fresh level 1 shows a two-minute limit and no score toward the 150 target.
        Assert.Equal("2:00", s.Text("ChallengeManager/challenge/limitText"));
        Assert.Equal("GET SCORE 150 0/150", s.Text("ChallengeManager/challenge/taskTexts0"));
        HitWhilePlaying(s);
        s.Do("wait 0.5");
        Assert.Equal("GET SCORE 150 " + PlayTests.Player().myScore + "/150", s.Text("ChallengeManager/challenge/taskTexts0"));
        Assert.Equal(Session.Lang(LangKey.ChallSuccess), s.Text("ChallengeManager/result/title"));
        // The message is formatted with 1 and 1, and the shown text has " / " where the message
        // has line breaks.
        Assert.Equal(string.Format(LangUtil.GetValue(LangKey.ChallSuccessMsg), 1, 1).Replace("\n", " / "), s.Text("ChallengeManager/result/msg"));
        s.Do("click GameUIManager.BackToHome", "wait 5", "click Challange.OpenChallange");
        // Passing level 1 online makes the window offer level 2.
        Assert.Equal("LEVEL 2", s.Text("Challange/gameData/taskPanel/levelName"));

        // With the server stopped, the same session plays level 1 offline, which gives the
        // work-off message and saves 1 locally.
        s.StopServer();
        Challenge(1, online: false, s);
        HitWhilePlaying(s);
        Assert.Equal(string.Format(LangUtil.GetValue(LangKey.ChallSuccessWorkOffMsg), 1).Replace("\n", " / "), s.Text("ChallengeManager/result/msg"));
        Assert.Equal(1, PrefsUtil.GetWorkOffLevel());
    }

    [Fact]
    public void Level2CountsArrowsAndEndsWithTheTwelfthBird()
    {
        using var s = Challenge(2, online: true);
        Assert.Equal("20", s.Text("ChallengeManager/challenge/limitText"));
        Assert.True(GameUIManager.instance.changeModelObj.activeSelf);
        for (int i = 0; i < 12; i++) PlayTests.Hit(s, PlayTests.Birds().First());
        // The limit of 20 counts arrows: twelve hits leave 8.
        Assert.Equal("8", s.Text("ChallengeManager/challenge/limitText"));
        // Play stops at the twelfth bird although arrows remain.
        Assert.False(ChallengeManager.instance.canControl);
        Assert.Equal(string.Format(LangUtil.GetValue(LangKey.ChallSuccessMsg), 2, 1).Replace("\n", " / "), s.Text("ChallengeManager/result/msg"));
        Assert.Equal(2, GameParam.myLevelInfo.level);
    }

    [Fact]
    public void AGroupLevelIsJudgedByThePlaceAtTheLimit()
    {
        using var s = Challenge(5, online: false);
        // A group level puts six PeopleAction objects in the scene and shows the scoreboard.
        Assert.Equal(6, Engine.Objects.Count(o => o.GetComponent<PeopleAction>() != null));
        Assert.True(GameUIManager.instance.scoreBoard.activeSelf);
        HitWhilePlaying(s);
        // No result shows the moment control ends; the place is judged after 2.5 more seconds.
        Assert.Null(s.Text("ChallengeManager/result/title"));
        s.Do("wait 2.5");
        ChapTask task = GameParam.chapLevel.chapTaskList.Single();
        Assert.Equal(GameUIManager.instance.idSmall.text, task.taskDo + "");
        // taskDo holds the place, which matches the small id text and must be in the top 3 to
        // pass.
        Assert.InRange(task.taskDo, 1, 3);
        Assert.Equal("GROUP TOP 3 " + task.taskDo + "/3", s.Text("ChallengeManager/challenge/taskTexts0"));
        Assert.Equal(Session.Lang(LangKey.ChallSuccess), s.Text("ChallengeManager/result/title"));
        Assert.Equal(5, PrefsUtil.GetWorkOffLevel());
    }

    [Fact]
    public void LostAtTheLimitAfterBuyingMoreTime()
    {
        using var s = Challenge(1, online: true);
        // 126 seconds runs past the 2:00 limit, so the stop panel offers more time.
        s.Do("wait 126");
        Assert.Equal(Session.Lang(LangKey.ChallStop), s.Text("ChallengeManager/stop/title"));
        Assert.Equal("+5 : 10 GOLD", s.Text("ChallengeManager/stop/buyBtn0/Text"));
        Assert.True(ChallengeManager.instance.buying);
        s.Do("click ChallengeManager.Buy 0", "wait 0.5");
        // Buying 5 more seconds for 10 gold leaves 90, so the account held 100 before.
        Assert.Equal(90, GameParam.userInfo.goldNum);
        Assert.True(ChallengeManager.instance.canControl);
        // Eight seconds runs past the five bought, so the stop panel comes back.
        s.Do("wait 8");
        Assert.Equal(Session.Lang(LangKey.ChallStop), s.Text("ChallengeManager/stop/title"));
        s.Do("click ChallengeManager.GiveUp");
        Assert.Equal(Session.Lang(LangKey.ChallFail), s.Text("ChallengeManager/result/title"));
        Assert.Equal(Session.Lang(LangKey.ChallFailMsg), s.Text("ChallengeManager/result/msg"));
        // Logging in again reloads from the server: the gold spent stays spent and no level is
        // recorded.
        s.Login();
        Assert.Equal(90, GameParam.userInfo.goldNum);
        Assert.Equal(0, GameParam.myLevelInfo?.level ?? 0);
    }

    [Fact]
    public void LostAtTheLimitWithoutTheGold()
    {
        using var s = Challenge(1, online: false);
        s.Do("wait 126", "click ChallengeManager.Buy 2");
        // Option 2 cannot be bought here and shows the not-enough-gold message instead.
        Assert.Equal(Session.Lang(LangKey.NotEnoughGold), s.Text("ChallengeManager/stop/msg"));
        // While the stop panel is up, going home and pausing do nothing: the scene stays GamePlay
        // and time keeps normal scale.
        s.Do("click GameUIManager.BackToHome", "wait 5", "click GameManager.Pause");
        Assert.Equal(Scenes.GamePlay, Engine.ActiveScene);
        Assert.Equal(1, Time.timeScale);
        s.Do("click ChallengeManager.GiveUp", "click GameManager.Pause");
        Assert.Equal(Session.Lang(LangKey.ChallFail), s.Text("ChallengeManager/result/title"));
        // Giving up ends the buying state, and pausing on the result screen still leaves time
        // scale at 1.
        Assert.False(ChallengeManager.instance.buying);
        Assert.Equal(1, Time.timeScale);
        s.Do("click GameUIManager.BackToHome", "wait 5");
        Assert.Equal(Scenes.Home, Engine.ActiveScene);
        // A lost level does not advance the saved offline level.
        Assert.Equal(0, PrefsUtil.GetWorkOffLevel());
    }
}

public class ChallengeRuleTests
{
    /// <summary>
    /// Each task has a total of 99, more than the hits here, and its type name as its English name,
    /// so the task text reads like "ShootNum 9/99".
    /// </summary>
    private static ChapTask Task(ChapTaskType type, BirdType bird = BirdType.LittleBird, int judeTotal = 0)
        => new ChapTask { chapTaskType = type, taskTotal = 99, ifTotalThanDo = true, birdType = bird, judeTotal = judeTotal, englishName = type.ToString() };

    [Fact]
    public void EachTaskCountsWhatPlayGives()
    {
        // Twelve birds, three of each of four types, with initNum 120 in LimitTime mode.
        var level = new ChapLevel
        {
            levelNo = 1, gameModel = GameModel.LimitTime, initNum = 120, ifSingle = true, ifShowScore = true,
            chapBirdList = new[] { BirdType.LittleBird, BirdType.BlueBird, BirdType.BlackBird, BirdType.RedBird }
                .Select(t => new ChapBird { birdType = t, numTotal = 3 }).ToList(),
            chapTaskList = new List<ChapTask>
            {
                Task(ChapTaskType.ShootNum), Task(ChapTaskType.ShootSomeBirdNum, BirdType.BlueBird), Task(ChapTaskType.ShootGetScore),
                Task(ChapTaskType.ShootDoubleBird), Task(ChapTaskType.ShootNoDrop, judeTotal: 3), Task(ChapTaskType.ShootFarAway),
                Task(ChapTaskType.ShootHighAway), Task(ChapTaskType.ShootFaceToFace), Task(ChapTaskType.ShootFaceToBack),
                Task(ChapTaskType.ShootHighSpeedBird),
            },
        };
        using var s = new Session();
        s.Login();
        GameParam.chapLevel = level;
        // Setting GameParam.chapLevel first makes the mode start with this hand-built level.
        s.Do("click HomeManager.GoToChallangeModel", "wait 13");
        int Done(ChapTaskType type) => level.chapTaskList.Single(t => t.chapTaskType == type).taskDo;
        var hits = new List<BaseBird>();
        // The birds not shot at wait far off, out of the arrows' way.
        void Park()
        {
            foreach (BaseBird bird in PlayTests.Birds()) bird.transform.position = new Vector3(400, 50, 0);
        }
        void Shoot(float after, params BaseBird[] birds)
        {
            // Parking first keeps arrows from hitting birds other than the targets.
            Park();
            PlayTests.Hit(s, after, birds);
            Assert.All(birds, b => Assert.True(b.isDead));
            hits.AddRange(birds);
        }

        Shoot(0, PlayTests.Birds().First(b => b.GetSpeedRight() < 0));
        Shoot(0, PlayTests.Birds().First(b => b.GetSpeedRight() > 0 && b.GetBirdType() == BirdType.BlueBird));
        // Two hits in a row give a streak of 2 toward the judeTotal of 3.
        Assert.Equal(2, level.chapTaskList.Single(t => t.chapTaskType == ChapTaskType.ShootNoDrop).judegDo);
        Park();
        // This shot is dragged with every bird parked, so it misses and the streak drops to 0.
        s.Do("drag OnShootStayPressed 0 0 30 60", "wait 4");
        Assert.Equal(0, level.chapTaskList.Single(t => t.chapTaskType == ChapTaskType.ShootNoDrop).judegDo);
        for (int i = 0; i < 3; i++) Shoot(0, PlayTests.Birds().First());
        // Three hits in a row fill the streak of 3 and count one no-drop task.
        Assert.Equal(1, Done(ChapTaskType.ShootNoDrop));
        Assert.Equal(0, Done(ChapTaskType.ShootFarAway) + Done(ChapTaskType.ShootHighAway));
        // Only this shot, hit after a 0.7-second delay, counts as both far and high.
        Shoot(0.7f, PlayTests.Birds().First());
        Assert.Equal(1, Done(ChapTaskType.ShootFarAway));
        Assert.Equal(1, Done(ChapTaskType.ShootHighAway));
        // The fastest bird is shot so that the high-speed count checked below is above zero.
        Shoot(0, PlayTests.Birds().OrderByDescending(b => Mathf.Abs(b.GetSpeedRight())).First());
        Shoot(0, PlayTests.Birds().Take(2).ToArray());
        // Two birds killed by one shot count as one double.
        Assert.Equal(1, Done(ChapTaskType.ShootDoubleBird));

        // The remaining counters must match the birds hit: left-flying ones count as face to face
        // and right-flying ones as face to back.
        Assert.Equal(hits.Count, Done(ChapTaskType.ShootNum));
        Assert.Equal(hits.Count(b => b.GetBirdType() == BirdType.BlueBird), Done(ChapTaskType.ShootSomeBirdNum));
        Assert.Equal(PlayTests.Player().myScore, Done(ChapTaskType.ShootGetScore));
        Assert.Equal(hits.Count(b => b.GetSpeedRight() < 0), Done(ChapTaskType.ShootFaceToFace));
        Assert.Equal(hits.Count(b => b.GetSpeedRight() > 0), Done(ChapTaskType.ShootFaceToBack));
        Assert.Equal(hits.Count(b => Mathf.Abs(b.GetSpeedRight()) >= ChallengeManager.HighSpeed), Done(ChapTaskType.ShootHighSpeedBird));
        Assert.True(Done(ChapTaskType.ShootHighSpeedBird) > 0 && Done(ChapTaskType.ShootFaceToFace) > 0 && Done(ChapTaskType.ShootFaceToBack) > 0);
        Assert.Equal("ShootNum " + hits.Count + "/99", s.Text("ChallengeManager/challenge/taskTexts0"));
    }
}
