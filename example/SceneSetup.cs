/*
 * Builds the Home, Loading and GamePlay scenes in code. Each builder is registered with the engine
 * under its scene name, and the prefab set goes through Engine.Build. Each builder creates objects
 * with Make's helpers and wires by hand the script fields that need a particular shape. It then
 * calls Fill, which gives only empty public fields new children, so anything set before Fill is
 * kept. Home fills the HomeLanguage labels window by window using name prefixes, wakes every
 * object, and then hides its windows. GamePlay lays out the HUD, controls and result board, plus
 * the world's spawn points, perches, floor and screen edges.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
    /// <summary>
    /// The scenes Home, Loading and GamePlay and the prefabs, built in code the way Unity's scene and
    /// prefab files would hold them: the components the scripts reach, the fields they read, tags,
    /// colliders and array lengths. Art is a blank placeholder Sprite.
    /// </summary>
    public static class SceneSetup
    {
        /// <summary>
        /// Registers the three scene builders under their Scenes names and runs Prefabs.Register
        /// through Engine.Build. Game.Start calls this before loading Home.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene(Scenes.Home, Home);
            Engine.RegisterScene(Scenes.Loading, Loading);
            Engine.RegisterScene(Scenes.GamePlay, GamePlay);
            Engine.Build(Prefabs.Register);
        }

        /// <summary>
        /// The MainCamera tag is what Camera.main looks up, and GamePlay uses it to reach this
        /// object. size is the orthographic half-height in world units.
        /// </summary>
        private static void MainCamera(float size, float y)
        {
            GameObject cam = Obj("Main Camera").At(0, y);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>().orthographicSize = size;
        }

        // Home ------------------------------------------------------------------------------------------

        private static void Home()
        {
            MainCamera(5, 0);
            HomeManager home = Add<HomeManager>("Home");
            home.gameObject.AddComponent<AudioSource>();
            HomeLanguage lang = Add<HomeLanguage>("HomeLanguage");
            BackGroundFront back = Add<BackGroundFront>("BackGround");
            // Sending starts hidden and gets its fields from Fill. This one instance is handed to
            // every window that has a sending field, and to Honor directly.
            Sending sending = Fill(Add<Sending>("Sending", null, false));
            Notice notice = Fill(Add<Notice>("Notice"));
            // msgText comes from Fill. Make.Obj gives every object a RectTransform, so its size
            // can be set to 400 × 30 here.
            notice.msgText.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 30);
            // WorkOff and NeedUpdate start hidden.
            WorkOff workOff = Add<WorkOff>("WorkOff", null, false);
            NeedUpdate needUpdate = Add<NeedUpdate>("NeedUpdate", null, false);
            Weather(true);

            // The home screen and its buttons; those that need the server hide offline.
            Transform h = home.transform;
            // The two backgrounds sit 500 units to each side of the home screen's centre, each
            // with its own Image.
            home.backLeft = Obj("backLeft", h).At(-500, 10).GetComponent<RectTransform>();
            home.backLeft.gameObject.AddComponent<Image>();
            home.backRight = Obj("backRight", h).At(500, 10).GetComponent<RectTransform>();
            home.backRight.gameObject.AddComponent<Image>();
            // The review button is shared: WorkOff and Pinglun get this same object below.
            home.pinglunObj = Panel("reviewBtn", h, true, "[review]");
            home.workOff = workOff;
            home.needUpdate = needUpdate;
            // Collects the buttons that need the server. The list becomes WorkOff's
            // workOffHideObjs.
            var online = new List<GameObject>();
            // Each button is a panel under the home screen. The label it returns is what the
            // matching HomeLanguage field holds.
            Text Button(string name, bool needsServer)
            {
                GameObject b = Panel(name, h);
                if (needsServer) online.Add(b);
                return LabelOf(b);
            }
            lang.timeModelText = Button("timeModeBtn", false);
            lang.arrowModelText = Button("arrowModeBtn", false);
            lang.fastModelText = Button("fastModeBtn", false);
            lang.challModeText = Button("challModeBtn", false);
            lang.challRankingText = Button("challRankingBtn", true);
            lang.settingText = Button("settingBtn", false);
            lang.shareText = Button("shareBtn", false);
            lang.rulesText = Button("rulesBtn", false);
            lang.checkInText = Button("checkInBtn", true);
            lang.mailText = Button("mailBtn", true);
            lang.shopText = Button("shopBtn", true);
            lang.honorText = Button("honorBtn", true);
            lang.invitationText = Button("inviteBtn", true);
            lang.totalRankingText = Button("totalRankingBtn", true);
            lang.weekRankingText = Button("weekRankingBtn", true);
            // The mail count badge sits under the mail button, which is the parent of mailText.
            home.mailNum = Panel("mailNum", lang.mailText.transform.parent);
            // This runs after the named fields are set, so only the rest are filled. headers gets
            // two elements and dengjiSprites one; any other null array field gets a zero-length
            // array.
            Fill(home, null, ("headers", 2), ("dengjiSprites", 1));

            workOff.reConnectBtn = Panel("reconnectBtn", h);
            lang.reconnectText = LabelOf(workOff.reConnectBtn);
            workOff.pinglunObj = home.pinglunObj;
            workOff.workOffHideObjs = online.ToArray();
            // myBtns gets two panels, whose labels become the reconnect text and the offline-mode
            // text.
            Fill(workOff, null, ("myBtns", 2));
            lang.reconnectBtnText = LabelOf(workOff.myBtns[0]);
            lang.offlineModeText = LabelOf(workOff.myBtns[1]);

            // The update prompt's texts and its two buttons sit inside NeedUpdate.
            lang.updateTipText = Label(needUpdate.transform, "updateTip");
            lang.noThanksText = LabelOf(Panel("noThanksBtn", needUpdate.transform));
            lang.yesGoText = LabelOf(Panel("yesGoBtn", needUpdate.transform));

            // The windows; each has woken once (its static instance is set), then is hidden.
            var windows = new List<HomeApi>();
            // Adds a window and gives it the shared background. If the type has a sending field,
            // it also gets the shared Sending. The window is recorded for hiding, and only then
            // filled, so those two fields are kept.
            T Window<T>(params (string, int)[] arrays) where T : HomeApi
            {
                T w = Add<T>(typeof(T).Name);
                typeof(T).GetField("backGroundFront").SetValue(w, back);
                typeof(T).GetField("sending")?.SetValue(w, sending);
                windows.Add(w);
                return Fill(w, null, arrays);
            }

            User user = Add<User>("User");
            // nickNameInput is a GameObject carrying the InputField, which is the shape Game.Type
            // accepts for "type User.nickNameInput ...".
            user.nickNameInput = Obj("nickNameInput", user.transform);
            user.nickNameInput.AddComponent<InputField>();
            lang.userWriteNameText = Label(user.nickNameInput.transform, "placeholder");
            user.backGroundFront = back;
            // User is added to windows by hand. Fill makes sureBtn and nickNameButton as panels,
            // whose labels are read next.
            windows.Add(Fill(user));
            lang.userSureText = LabelOf(user.sureBtn);
            lang.userEditText = LabelOf(user.nickNameButton);
            // Fills only the HomeLanguage fields whose names start with "user", under the User
            // window. The three set above are kept, and userDengjiName gets one element. Prefix
            // fills like this must come before the final Fill(lang, h), or these labels would land
            // on the home screen.
            Fill(lang, "user", user.transform, ("userDengjiName", 1));

            Mail mail = Add<Mail>("Mail");
            // The mail list makes its rows from a hidden MailNeirong template; see Rows.
            mail.mailAchieveManage = Rows<MailAchieveManage, MailNeirong>(Obj("list", mail.transform));
            // The detail view starts hidden, with its text and date labels.
            mail.mailDetailObj = Obj("detail", mail.transform, false);
            mail.mailDetailText = Label(mail.mailDetailObj.transform, "text");
            mail.mailDetailDate = Label(mail.mailDetailObj.transform, "date");
            mail.backGroundFront = back;
            windows.Add(Fill(mail));
            lang.mailListText = Label(mail.transform, "title");

            CheckIn checkIn = Window<CheckIn>();
            // Window<CheckIn> gave items no length, so the 30 days, day1 to day30, are assigned
            // here.
            checkIn.items = Enumerable.Range(1, 30).Select(day => CheckInDay(checkIn.transform, day)).ToArray();
            // checkBtn and todayHasCheck are panels made by the Fill inside Window.
            lang.signBtnTexts = new[] { LabelOf(checkIn.checkBtn) };
            lang.signTipText = LabelOf(checkIn.todayHasCheck);

            Invite invite = Window<Invite>();
            lang.inviteInviteHimText = LabelOf(Panel("inviteBtn", invite.transform));
            // The prefix fills place the remaining invite and share labels inside their own
            // windows. Fields already set, such as shareText, are kept.
            Fill(lang, "invite", invite.transform);

            Share share = Window<Share>();
            lang.shareCopyText = LabelOf(Panel("copyBtn", share.transform));
            Fill(lang, "share", share.transform);

            Setting setting = Window<Setting>();
            // The two language options get fixed labels here. HomeLanguage is given only the
            // control and view option labels.
            LabelOf(setting.langOp1).text = "中文";
            LabelOf(setting.langOp2).text = "ENGLISH";
            lang.settingFixedText = LabelOf(setting.controlOp1);
            lang.settingFreeText = LabelOf(setting.controlOp2);
            lang.settingSwitchText = LabelOf(setting.controlOp3);
            lang.settingStaticText = LabelOf(setting.viewOp1);
            lang.settingBiggerText = LabelOf(setting.viewOp2);
            lang.settingBiggestText = LabelOf(setting.viewOp3);
            lang.settingLanguageText = Label(setting.transform, "languageTitle");
            lang.settingControlText = Label(setting.transform, "controlTitle");
            lang.settingAimText = Label(setting.transform, "aimTitle");
            lang.qqGroupText = Label(setting.transform, "contact");

            Honor honor = Add<Honor>("Honor");
            // The no-honor panel starts hidden, and its label is the no-honor text.
            honor.noJz = Panel("noJz", honor.transform, false);
            honor.backGroundFront = back;
            honor.sending = sending;
            windows.Add(Fill(honor));
            lang.honorNoHonorText = LabelOf(honor.noJz);
            lang.honorListText = Label(honor.transform, "title");

            Paiming paiming = Add<Paiming>("Paiming");
            paiming.backGroundFront = back;
            windows.Add(paiming);
            var loadingTexts = new List<Text>();
            // Each board is a hidden panel holding a loading panel and a row list. Its loading
            // label is collected for HomeLanguage.
            AchieveManage Board(string name, out GameObject loading)
            {
                Transform panel = Obj(name, paiming.transform, false).transform;
                loading = Panel("loading", panel);
                loadingTexts.Add(LabelOf(loading));
                return Rows<AchieveManage, PaimingNeirong>(Obj("list", panel));
            }
            // The out argument writes each loading panel straight into Paiming's matching field.
            paiming.zongFastAchieveManage = Board("zongFast", out paiming.zongFastLoading);
            paiming.zongTimeAchieveManage = Board("zongTime", out paiming.zongTimeLoading);
            paiming.zongArrowAchieveManage = Board("zongArrow", out paiming.zongArrowLoading);
            paiming.zhouFastAchieveManage = Board("zhouFast", out paiming.zhouFastLoading);
            paiming.zhouTimeAchieveManage = Board("zhouTime", out paiming.zhouTimeLoading);
            paiming.zhouArrowAchieveManage = Board("zhouArrow", out paiming.zhouArrowLoading);
            // Filled after the six boards, so only the fields still empty are made. fastObj,
            // timeObj and arrowObj come out as panels, and their labels are read next.
            Fill(paiming);
            lang.rankFastBtnText = LabelOf(paiming.fastObj);
            lang.rankTimeBtnText = LabelOf(paiming.timeObj);
            lang.rankArrowBtnText = LabelOf(paiming.arrowObj);

            ChallRanking challRanking = Add<ChallRanking>("ChallRanking");
            challRanking.backGroundFront = back;
            windows.Add(challRanking);
            // ChallRanking's single board has a visible loading panel placed directly on the
            // window.
            GameObject challLoading = Panel("loading", challRanking.transform);
            loadingTexts.Add(LabelOf(challLoading));
            challRanking.zongFastLoading = challLoading;
            challRanking.zongFastAchieveManage = Rows<AchieveManage, PaimingNeirong>(Obj("list", challRanking.transform));
            // Seven loading labels in all: the six Paiming boards in order, then ChallRanking's.
            lang.loadingDataText = loadingTexts.ToArray();
            lang.challRankingText2 = Label(challRanking.transform, "title");

            Challange challange = Add<Challange>("Challange");
            challange.backGroundFront = back;
            windows.Add(challange);
            // sendingData carries a Text. gameData holds the go button, the task panel and the
            // rank button.
            challange.sendingDataObj = Obj("sendingData", challange.transform);
            challange.sendingDataObj.AddComponent<Text>();
            challange.gameDataObj = Obj("gameData", challange.transform);
            Transform data = challange.gameDataObj.transform;
            GameObject goBtn = Panel("goBtn", data);
            GameObject taskPanel = Obj("taskPanel", data);
            challange.finishDoneHide = new[] { goBtn, taskPanel };
            challange.finishDoneShow = Panel("allCleared", challange.transform, false);
            // Three task Texts are made under the task panel and hidden at once.
            Fill(challange, taskPanel.transform, ("tasks", 3));
            foreach (Text task in challange.tasks) task.gameObject.SetActive(false);
            lang.challGoText = LabelOf(goBtn);
            lang.challRankText = LabelOf(Panel("rankBtn", data));
            lang.challWaitUpdateText = LabelOf(challange.finishDoneShow);

            // pics gets five panels, whose labels carry the five rule texts.
            NewPlayerRule rule = Window<NewPlayerRule>(("pics", 5));
            lang.newPlayerRuleText1 = LabelOf(rule.pics[0]);
            lang.newPlayerRuleText2 = LabelOf(rule.pics[1]);
            lang.newPlayerRuleText3 = LabelOf(rule.pics[2]);
            lang.newPlayerRuleText4 = LabelOf(rule.pics[3]);
            lang.newPlayerRuleText5 = LabelOf(rule.pics[4]);

            Pinglun pinglun = Add<Pinglun>("Pinglun");
            pinglun.backGroundFront = back;
            // btnObj is the same object as home.pinglunObj.
            pinglun.btnObj = home.pinglunObj;
            windows.Add(Fill(pinglun));
            lang.pinglunGoText = LabelOf(Panel("goBtn", pinglun.transform));
            lang.pinglunNoText = LabelOf(Panel("doneBtn", pinglun.transform));

            Shop shop = Add<Shop>("Shop");
            shop.backGroundFront = back;
            windows.Add(shop);
            shop.goldNum = Label(shop.transform, "goldNum");
            lang.shopRolesText = Label(shop.transform, "rolesTitle");
            // Eight role items with ids 0–7 and five arrow items with ids 0–4, matching the archer
            // and arrow prefabs Prefabs registers.
            shop.roleItems = Enumerable.Range(0, 8).Select(id => ShopItem<ShopRoleItem>(shop.transform, id)).ToArray();
            lang.shopBowsText = Label(shop.transform, "bowsTitle");
            shop.arrowItems = Enumerable.Range(0, 5).Select(id => ShopItem<ShopArrowItem>(shop.transform, id)).ToArray();
            lang.shopRechargeText = LabelOf(Panel("rechargeBtn", shop.transform));
            shop.detailObj = Obj("detail", shop.transform);
            // Fields Shop still lacks, such as the buy, cancel, sure and retry buttons, are made
            // under the detail object. goldNum was set above and is kept.
            Fill(shop, shop.detailObj.transform);
            lang.shopBuyBtnText = LabelOf(shop.buyBtn);
            lang.shopCancelBtnText = LabelOf(shop.cancelBtn);
            lang.shopSureBtnText = LabelOf(shop.sureBtn);
            lang.shopRetryBtnText = LabelOf(shop.retryBtn);

            // Labels not named above sit on the home screen.
            Fill(lang, h);

            // Every object wakes while still active, so each window's Awake runs. The windows and
            // the shared background are hidden only afterwards.
            Engine.AwakeObjects();
            foreach (HomeApi w in windows) w.gameObject.SetActive(false);
            back.gameObject.SetActive(false);
        }

        /// <summary>A list that makes rows from a hidden row template: MailAchieveManage or AchieveManage.</summary>
        private static TList Rows<TList, TRow>(GameObject list) where TList : Component where TRow : Component
        {
            // TList and TRow are MailAchieveManage with MailNeirong, or AchieveManage with
            // PaimingNeirong. The list's prefabItem, scroRect and group fields are set by name
            // through reflection.
            TList rows = list.AddComponent<TList>();
            // The template row stays hidden under the list, with an Image and a filled row
            // component.
            GameObject row = Obj("row", list.transform, false);
            row.AddComponent<Image>();
            Fill(row.AddComponent<TRow>());
            typeof(TList).GetField("prefabItem").SetValue(rows, row);
            typeof(TList).GetField("scroRect").SetValue(rows, list.AddComponent<ScrollRect>());
            typeof(TList).GetField("group").SetValue(rows, Add<GridLayoutGroup>("grid", list.transform));
            return rows;
        }

        private static CheckInNeirong CheckInDay(Transform parent, int day)
        {
            // Each day is an Image with a disabled TweenScale, a gold label and icon, and a "[x]"
            // panel. Game.Show prints that panel's label while it is active.
            CheckInNeirong item = Add<CheckInNeirong>("day" + day, parent);
            item.gameObject.AddComponent<Image>();
            item.gameObject.AddComponent<TweenScale>().enabled = false;
            Transform gold = Obj("gold", item.transform).transform;
            item.goldNum = Label(gold, "goldNum");
            item.goldImage = Add<Image>("goldImage", gold);
            item.hasCheckObj = Panel("checked", item.transform, true, "[x]");
            return Fill(item);
        }

        private static T ShopItem<T>(Transform parent, int id) where T : MonoBehaviour
        {
            T item = Add<T>(typeof(T).Name + id, parent);
            // Role items get their id in roleId and arrow items in arrowId. Each item gets one
            // Image on itself in images, and role items also get a CircleImage child named head.
            typeof(T).GetField(typeof(T) == typeof(ShopRoleItem) ? "roleId" : "arrowId").SetValue(item, id);
            typeof(T).GetField("images").SetValue(item, new[] { item.gameObject.AddComponent<Image>() });
            if (typeof(T) == typeof(ShopRoleItem)) Add<CircleImage>("head", item.transform);
            return Fill(item);
        }

        private static void Weather(bool isHome)
        {
            // Home passes true and GamePlay false.
            WeatherManager weather = Add<WeatherManager>("Weather");
            weather.isHome = isHome;
            // Two hidden night objects, a world SpriteRenderer and a UI Image, followed by hidden
            // rain and visible water.
            weather.nightObjs = new[] { Obj("night", weather.transform, false), Obj("nightSky", weather.transform, false) };
            weather.nightObjs[0].AddComponent<SpriteRenderer>();
            weather.nightObjs[1].AddComponent<Image>();
            weather.rain = Obj("rain", weather.transform, false);
            weather.water = Obj("water", weather.transform);
            Fill(weather);
        }

        // Loading ---------------------------------------------------------------------------------------

        private static void Loading()
        {
            MainCamera(5, 0);
            // The loading screen is a camera plus a LoadingManager with every empty field filled.
            Fill(Add<LoadingManager>("Loading"));
        }

        // GamePlay --------------------------------------------------------------------------------------

        private static void GamePlay()
        {
            // A larger view, orthographic size 8, centred 5 units up.
            MainCamera(8, 5);
            // Found through the MainCamera tag that MainCamera sets.
            GameObject cam = Camera.main.gameObject;
            CameraMove cameraMove = cam.AddComponent<CameraMove>();

            // Woken first: the others reach it from their own Awake.
            ChallengeManager challenge = Add<ChallengeManager>("ChallengeManager");
            challenge.challengeObj = Obj("challenge", challenge.transform, false);
            challenge.stopObj = Obj("stop", challenge.transform, false);
            challenge.resultObj = Obj("result", challenge.transform, false);
            challenge.stopTitle = Label(challenge.stopObj.transform, "title");
            challenge.stopMsg = Label(challenge.stopObj.transform, "msg");
            challenge.buyTexts = Enumerable.Range(0, 3).Select(i => LabelOf(Panel("buyBtn" + i, challenge.stopObj.transform))).ToArray();
            challenge.resultTitle = Label(challenge.resultObj.transform, "title");
            challenge.resultMsg = Label(challenge.resultObj.transform, "msg");

            GameManager manager = Add<GameManager>("GameManager");
            // The pause panel starts hidden. The pause title and the resume, replay and exit
            // buttons are placed in it below.
            manager.pauseObj = Obj("pause", manager.transform, false);

            GameUIManager ui = Add<GameUIManager>("GameUI");
            Transform u = ui.transform;
            ui.challengeManager = challenge;
            ui.GameStopText = Label(manager.pauseObj.transform, "title");
            ui.resumeText = LabelOf(Panel("resumeBtn", manager.pauseObj.transform));
            ui.replayText = LabelOf(Panel("replayBtn", manager.pauseObj.transform));
            ui.exitText = LabelOf(Panel("exitBtn", manager.pauseObj.transform));
            ui.limitTimeModel = Obj("limitTime", u, false);
            // The three mode panels start hidden, with starting texts of score 0 and 3:00, then
            // score 0, then 0'0".
            ui.scoreText = Label(ui.limitTimeModel.transform, "score", "0");
            ui.timeText = Label(ui.limitTimeModel.transform, "time", "3:00");
            ui.limitArrowModel = Obj("limitArrow", u, false);
            ui.arrowScoreText = Label(ui.limitArrowModel.transform, "score", "0");
            ui.arrowNumText = Label(ui.limitArrowModel.transform, "arrows");
            ui.limitFastModel = Obj("limitFast", u, false);
            ui.fastBirdText = Label(ui.limitFastModel.transform, "birds");
            ui.fastTimeText = Label(ui.limitFastModel.transform, "time", "0'0\"");

            // The controls: the walk buttons and the fixed pad (Fixed aim), the free pad, the switch.
            Transform controls = Obj("controls", u).transform;
            ui.buttonPresseds = new[] { Add<OnButtonPressed>("walkLeft", controls), Add<OnButtonPressed>("walkRight", controls) };
            // Only the second walk button is marked toRight.
            ui.buttonPresseds[1].toRight = true;
            ui.shootStayPress = Add<OnShootStayPressed>("fixedPad", controls);
            // The fixed pad has a centre point and a hidden aim arrow.
            ui.shootStayPress.basePointer = Obj("center", ui.shootStayPress.transform).GetComponent<RectTransform>();
            ui.shootStayPress.moveArrow = Obj("aimArrow", ui.shootStayPress.transform, false).GetComponent<RectTransform>();
            ui.shootPress = Add<OnShootPressed>("freePad", controls);
            ui.changeModelObj = Obj("switch", controls);
            ui.freeModel = Panel("toFree", ui.changeModelObj.transform);
            ui.stayModel = Panel("toFixed", ui.changeModelObj.transform);
            challenge.pauseText = LabelOf(Panel("pauseBtn", controls));
            // Runs after pauseText is set, so it is kept. taskTexts gets three labels under
            // challengeObj.
            Fill(challenge, challenge.challengeObj.transform, ("taskTexts", 3));

            // The score boards (six rows, and the player's own row).
            ui.scoreBoard = Obj("board", u, false);
            ui.ids = Labels(ui.scoreBoard.transform, "id", 6);
            ui.names = Labels(ui.scoreBoard.transform, "name", 6);
            ui.scores = Labels(ui.scoreBoard.transform, "score", 6);
            // Row numbers 1 to 6, set once at build time.
            for (int i = 0; i < 6; i++) ui.ids[i].text = (i + 1) + string.Empty;
            ui.scoreBoardSmall = Obj("boardSmall", u, false);
            ui.idSmall = Label(ui.scoreBoardSmall.transform, "id");
            ui.nameSmall = Label(ui.scoreBoardSmall.transform, "name");
            ui.scoreSmall = Label(ui.scoreBoardSmall.transform, "score");
            // boardBack is the only image in needHiddenImages.
            ui.needHiddenImages = new[] { Add<Image>("boardBack", ui.scoreBoard.transform) };

            // The curtain while the scene loads.
            ui.bengban = Add<Image>("curtain", u);
            Transform curtain = ui.bengban.transform;
            // The three mode titles start hidden, while the tip and the three load texts are
            // visible.
            ui.timeImageTitle = Add<Image>("timeTitle", curtain, false);
            ui.arrowImageTitle = Add<Image>("arrowTitle", curtain, false);
            ui.fastImageTitle = Add<Image>("fastTitle", curtain, false);
            ui.textTitle = Label(curtain, "tip");
            ui.loadTitles = new[] { Label(curtain, "load0"), Label(curtain, "load1"), Label(curtain, "load2") };

            // The result board, shown with its way back at game over.
            ui.backHomeBtn = Obj("result", u, false);
            Transform r = ui.backHomeBtn.transform;
            ui.chengjiText = Label(r, "title");
            ui.chengjiNum = Label(r, "result");
            ui.tishi = Label(r, "tip");
            ui.workOffTip = Obj("workOffTip", r, false);
            ui.workOffTip.AddComponent<Text>();
            ui.addGameObj1 = Obj("teamBonus", r);
            ui.addGameObj1Tip = Label(ui.addGameObj1.transform, "tip");
            ui.addLevel1 = Label(ui.addGameObj1.transform, "level");
            ui.addGold1 = Label(ui.addGameObj1.transform, "gold");
            GameObject phoenix = Obj("phoenixBonus", r);
            ui.addGameObj2Tip = Label(phoenix.transform, "tip");
            ui.addLevel2 = Label(phoenix.transform, "level");
            ui.addGold2 = Label(phoenix.transform, "gold");
            ui.addGoldObj = Obj("gained", r, false);
            ui.addLevelNum = Label(ui.addGoldObj.transform, "level");
            ui.addGoldNum = Label(ui.addGoldObj.transform, "gold");
            ui.workOffHideObjs = new[] { ui.addGameObj1, phoenix, ui.tishi.gameObject };
            ui.resendBtn = Panel("resendBtn", r, false);
            ui.sureBtn = Panel("sureBtn", r, false);
            ui.videoBtn = Obj("videoBtn", r, false);
            ui.adText1 = Label(ui.videoBtn.transform, "text1");
            ui.adText2 = Label(ui.videoBtn.transform, "text2");
            ui.gameOverHiddens = new[] { controls.gameObject, ui.scoreBoard, ui.scoreBoardSmall };
            // Comes last, so the many fields set above are kept.
            Fill(ui, u);

            // The world: spawn points, perches, the floor and the screen's edges.
            BirdBuildManager birds = Add<BirdBuildManager>("Birds");
            // Pairs the numbers into positions: Points("black", -35, 13, 145, 13) makes black0 at
            // (-35, 13) and black1 at (145, 13).
            Transform[] Points(string name, params float[] xy) => Enumerable.Range(0, xy.Length / 2)
                .Select(i => Obj(name + i, birds.transform).At(xy[2 * i], xy[2 * i + 1]).transform).ToArray();
            // Five little, four blue, two black and two red spawn points.
            birds.bird1Pointers = Points("little", -30, 6, 10, 8, 50, 7, 90, 9, 130, 6);
            birds.bird2Pointers = Points("blue", -20, 10, 40, 11, 100, 10, 140, 12);
            birds.bird3Pointers = Points("black", -35, 13, 145, 13);
            birds.bird4Pointers = Points("red", -38, 12, 146, 12);
            PeopleBuildManager people = Add<PeopleBuildManager>("People");
            people.cameraMove = cameraMove;
            // Six archer points, at x = 10, 28, 46, 64, 82 and 100 on y = 0.
            people.peoplePoints = Enumerable.Range(0, 6).Select(i => Obj("point" + i, people.transform).At(10 + 18 * i, 0).transform).ToArray();
            AddScoreManager scores = Add<AddScoreManager>("Scores");
            // Each score popup comes back hidden, and its shadow child is written to the matching
            // field through out.
            scores.scoreEntity = Popup("score1", scores.transform, out scores.scoreChildEntity);
            scores.scoreEntity2 = Popup("score2", scores.transform, out scores.scoreChildEntity2);
            Weather(false);

            // x, y pairs for nine perches, from perch0 at (-25, 4) to perch8 at (135, 4).
            float[] perches = { -25, 4, -5, 5, 15, 3.5f, 35, 5, 55, 4, 75, 5, 95, 3.5f, 115, 5, 135, 4 };
            for (int i = 0; i < perches.Length; i += 2)
            {
                GameObject perch = Obj("perch" + i / 2).At(perches[i], perches[i + 1]);
                perch.tag = Tags.IdlePoint;
                perch.AddComponent<IdleTrigger>();
                // Each perch is tagged IdlePoint and carries IdleTrigger and a 2 × 2 trigger.
                Trigger(perch, 2, 2);
            }
            // The floor trigger is 400 wide around x = 55, so it spans -145 to 255, past the edges
            // at -70 and 180. Make.Tag on the returned collider tags its object Floor.
            Trigger(Obj("floor").At(55, -1.5f), 400, 1).Tag(Tags.Floor);
            // The left edge at x = -70 and the right edge at 180 are each 200 tall. The top edge
            // at y = 80 is 400 wide. Each is a trigger carrying OutScreen.
            foreach (var (x, y, width, height) in new[] { (-70f, 20f, 2f, 200f), (180f, 20f, 2f, 200f), (55f, 80f, 400f, 2f) })
                Trigger(Obj("outScreen").At(x, y), width, height).gameObject.AddComponent<OutScreen>();
        }

        private static GameObject Popup(string name, Transform parent, out GameObject child)
        {
            // A hidden TextMesh with a TextMesh shadow child. No PeopleAction is above them, so
            // Game.Show prints their text while they are active.
            GameObject entity = Obj(name, parent, false);
            entity.AddComponent<TextMesh>();
            entity.AddComponent<MeshRenderer>();
            child = Obj("shadow", entity.transform);
            child.AddComponent<TextMesh>();
            child.AddComponent<MeshRenderer>();
            return entity;
        }

        /// <summary>
        /// Public because Prefabs uses it too. The box is a trigger of the given size.
        /// </summary>
        public static BoxCollider2D Trigger(GameObject go, float width, float height)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = true;
            return box;
        }
    }
}
