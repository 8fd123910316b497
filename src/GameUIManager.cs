/*
 * Runs the in-game HUD for the LimitTime, LimitArrow, LimitFast and Challenge models. Awake picks
 * the panels, titles and score boards from GameParam.gameModel and the saved preferences, and
 * Start runs three timed loading labels. FixedUpdate counts down mengbanTime, fades the bengban
 * overlay, then unlocks control and drives the mode clock. Gameplay reports through AddScore,
 * ResetArrowNum and ResetBirdNum; when time, arrows or birds run out, ShowGameOverBoard works out
 * the bonus and SendGameResult posts the result. A successful reply updates GameParam.userInfo and
 * enables a rewarded video, whose completion posts SendGameResultAddGold with the returned game
 * id.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only by the first instance to wake, so a later instance leaves it pointing at
    /// the earlier one.
    /// </summary>
    public static GameUIManager instance;

    /// <summary>
    /// Copied from GameParam.gameModel in Awake; nearly every mode branch below compares against
    /// this copy.
    /// </summary>
    public GameModel gameModel;

    public GameObject limitTimeModel;

    public GameObject limitArrowModel;
    
    public GameObject limitFastModel;

    public GameObject backHomeBtn;

    /// <summary>
    /// In LimitTime this counts remaining seconds down. In LimitFast Awake resets it to 0 and it
    /// counts elapsed seconds up, and that value becomes the submitted gameScore.
    /// </summary>
    private int totalTime = Constants.GamePlayTotalTime;
    /// <summary>
    /// Arrows left in LimitArrow; ResetArrowNum subtracts from it and ends the game once it drops
    /// below 1.
    /// </summary>
    private int arrowNum = Constants.GamePlayArrowNum;
    /// <summary>
    /// Grows with every AddScore call in any mode and is submitted as gameScore outside LimitFast;
    /// below 50 the result is not uploaded.
    /// </summary>
    private int scoreNum = 0;

    /// <summary>
    /// Time left until the next one-second clock tick. Starting at 0 means the first FixedUpdate
    /// after the intro ticks at once, so LimitTime loses its first second immediately.
    /// </summary>
    private float timeUpdate = 0f;
    public Text scoreText;
    public Text timeText;
    public Text arrowScoreText;
    public Text arrowNumText;
    public Text fastBirdText;
    public Text fastTimeText;
    
    /// <summary>
    /// The move buttons, the tap shoot button and the hold shoot button; SetUIControl binds them
    /// and CheckControlModel decides which ones are visible.
    /// </summary>
    public OnButtonPressed[] buttonPresseds;
    public OnShootPressed shootPress;
    public OnShootStayPressed shootStayPress;

    public GameObject freeModel;
    public GameObject stayModel;

    /// <summary>
    /// Rows of the big board: after ReflashBoard sorts, row i shows the player ranked i+1. The
    /// length of names caps how many players are displayed.
    /// </summary>
    public Text[] ids;
    public Text[] names;
    public Text[] scores;

    /// <summary>
    /// Single-row board showing only the local player's rank, name and score.
    /// </summary>
    public Text idSmall;
    public Text nameSmall;
    public Text scoreSmall;

    public Text[] changeModelTexts;
    public Image[] changeModelImages;

    public GameObject changeModelObj;

    /// <summary>
    /// Players found by tag in InitScoreBoard; ReflashBoard reorders this array in place into
    /// descending score order.
    /// </summary>
    private PeopleAction[] peopleActions;

    public GameObject scoreBoard;
    public GameObject scoreBoardSmall;

    public Image[] needHiddenImages;
    /// <summary>
    /// While true, FixedUpdate fades the board text and needHiddenImages out; while false, it fades
    /// them back in. ShowGameOverBoard clears it so the board reappears.
    /// </summary>
    public bool needHidden = false;

    public bool canControl = false;//是否可控制游戏(开始动画结束后才可控制)

    public Text chengjiNum;

    public Text tishi;

    public GameObject addGameObj1;
    public Text addGameObj1Tip;
    public Text addGameObj2Tip;
    public Text addLevel1;
    public Text addGold1;

    public Text addLevel2;
    public Text addGold2;

    public GameObject addGoldObj;
    public Text addLevelNum;
    public Text addGoldNum;

    public GameObject resendBtn;
    public GameObject sureBtn;

    /// <summary>
    /// Objects switched off when the game-over board appears.
    /// </summary>
    public GameObject[] gameOverHiddens;

    public Image bengban;
    public Image fastImageTitle;
    public Image timeImageTitle;
    public Image arrowImageTitle;
    public Text textTitle;
    public Text[] loadTitles;

    /// <summary>
    /// Seconds of intro. While it is above 0 the clocks and ReflashBoard do nothing. The overlay
    /// fades during its last second, and when it reaches 0 control is unlocked.
    /// </summary>
    private float mengbanTime = 6f;

    /// <summary>
    /// Reply from SendGameResult. It stays null until an upload succeeds, and HandleShowResult only
    /// requests the video gold when it is set.
    /// </summary>
    private GameResult gameResult;

    /// <summary>
    /// Each red bird counted here adds 2 level and 1 gold at game over.
    /// </summary>
    public int shootRedBirdNum = 0;

    /// <summary>
    /// Local player's rank, written by ReflashBoard. The starting value 6 yields no rank bonus,
    /// because 4-6 and 3-6 both clamp to 0.
    /// </summary>
    private int myMingci = 6;

    /// <summary>
    /// Bonus level and gold worked out locally in ShowGameOverBoard. They are sent as levelScore
    /// and goldScore and added again to userInfo after a successful upload.
    /// </summary>
    private int extrAddScore = 0;
    private int extrAddGold = 0;

    public GameObject workOffTip;

    public GameObject[] workOffHideObjs;

    public Text chengjiText;

    /// <summary>
    /// Shown only after a successful upload, so gameResult exists when the video finishes; it is
    /// hidden as soon as an ad starts.
    /// </summary>
    public GameObject videoBtn;

    public VideoMsg videoMsg;

    public Text adText1;
    public Text adText2;

    public ChallengeManager challengeManager;
    
    public Text GameStopText;
    public Text resumeText;
    public Text exitText;
    public Text replayText;

    /// <summary>
    /// Binds every move button to the player and both shoot buttons to the arrow manager, whichever
    /// control model is active. CheckControlModel only toggles visibility, so switching models
    /// later needs no rebinding.
    /// </summary>
    public void SetUIControl(ArrowManager arrowManager,PeopleAction peopleAction){
        for(int i=0;i<this.buttonPresseds.Length;i++){
            this.buttonPresseds[i].peopleAction = peopleAction;
        }
        this.shootPress.arrowManager = arrowManager;
        this.shootStayPress.arrowManager = arrowManager;
    }

    /// <summary>
    /// Each label waits only on a random delay and then turns green. The windows are 2–3, 3–4 and
    /// 4–5 seconds, so the labels finish in order and all finish by 5 s, which is when the 6 s
    /// intro starts its final one-second fade.
    /// </summary>
    private IEnumerator FinishedLoadScene()
    {
        yield return new WaitForSeconds(Random.Range(2f, 3f));
        this.loadTitles[0].color = new Color(0f, 1f, 0f, 1f);
        this.loadTitles[0].text = LangUtil.GetValue(LangKey.PlaySceneLoadFinish);
        
    }

    private IEnumerator FinishedLoadRole()
    {
        yield return new WaitForSeconds(Random.Range(3f, 4f));
        this.loadTitles[1].color = new Color(0f, 1f, 0f, 1f);
        this.loadTitles[1].text = LangUtil.GetValue(LangKey.PlayRolesLoadFinish);
    }
    
    private IEnumerator FinishedLoadData()
    {
        yield return new WaitForSeconds(Random.Range(4f, 5f));
        this.loadTitles[2].color = new Color(0f, 1f, 0f, 1f);
        this.loadTitles[2].text = LangUtil.GetValue(LangKey.PlayDataLoadFinish);
    }

    /// <summary>
    /// Runs after Awake, so the label texts written there are already in place when the coroutines
    /// start.
    /// </summary>
    void Start(){
        StartCoroutine(FinishedLoadScene());
        StartCoroutine(FinishedLoadRole());
        StartCoroutine(FinishedLoadData());
        
        AdsHomeManager.instance.ShowLoad2PlayTopBannerAds();
    }
    
    /// <summary>
    /// Sets up the UI for the current mode before any Start runs. It also resolves the singleton,
    /// which gameplay code reaches through instance.
    /// </summary>
    void Awake(){
        if(null == instance){
            instance = this;
        }
        this.gameModel = GameParam.gameModel;
        
        this.loadTitles[0].text = LangUtil.GetValue(LangKey.PlaySceneLoading);
        this.loadTitles[1].text = LangUtil.GetValue(LangKey.PlayRolesLoading);
        this.loadTitles[2].text = LangUtil.GetValue(LangKey.PlayDataLoading);
        
        this.adText1.text = LangUtil.GetValue(LangKey.PlayWatchAd);
        this.adText2.text = LangUtil.GetValue(LangKey.PlayWatchAdGetRandomGold);

        if(GameModel.LimitTime.Equals(gameModel)){
            limitTimeModel.SetActive(true);
            scoreBoard.SetActive(true);
            scoreBoardSmall.SetActive(true);
            this.totalTime = Constants.GamePlayTotalTime;//限时模式固定
            this.timeImageTitle.gameObject.SetActive(true);
            this.textTitle.text = LangUtil.GetValue(LangKey.PlayTimeModelTip);
        }else if(GameModel.LimitArrow.Equals(gameModel)){
            limitArrowModel.SetActive(true);
            scoreBoard.SetActive(true);
            scoreBoardSmall.SetActive(true);
            this.arrowImageTitle.gameObject.SetActive(true);
            this.textTitle.text = LangUtil.GetValue(LangKey.PlayArrowModelTip);
        }else if(GameModel.LimitFast.Equals(gameModel)){
            limitFastModel.SetActive(true);
            scoreBoard.SetActive(false);
            scoreBoardSmall.SetActive(false);
            // LimitFast measures elapsed time, so its clock starts from zero instead of the fixed
            // total.
            this.totalTime = 0;
            this.fastImageTitle.gameObject.SetActive(true);
            this.textTitle.text = LangUtil.GetValue(LangKey.PlayFastModelTip);
            this.addGameObj1.SetActive(false);
            // LimitFast hides the rank bonus row, and the second row's tip text is replaced.
            this.addGameObj2Tip.text = LangUtil.GetValue(LangKey.PlayMissComplete);
        }else if(GameModel.Challenge.Equals(gameModel)){
            if(GameParam.chapLevel.ifSingle){
                scoreBoard.SetActive(false);
                scoreBoardSmall.SetActive(false);
            }else{
                scoreBoard.SetActive(true);
                scoreBoardSmall.SetActive(true);
            }
            this.textTitle.gameObject.SetActive(false);
			// Challenge setup is handed to ChallengeManager here, inside Awake.
			challengeManager.Init();
        }
        // With 0 the arrow count is unchanged. In LimitArrow this only writes the starting count
        // to arrowNumText; in other modes it does nothing.
        ResetArrowNum(0);//初始化箭的数量

        // Pause-menu texts are filled here only outside Challenge mode.
        if(!GameModel.Challenge.Equals(gameModel)){
            this.GameStopText.text = LangUtil.GetValue(LangKey.ChallPause);
            this.resumeText.text = LangUtil.GetValue(LangKey.Resume);
            this.replayText.text = LangUtil.GetValue(LangKey.Replay);
            this.exitText.text = LangUtil.GetValue(LangKey.Exit);
        }

        // This block sets the final board visibility and overrides what the mode branches above
        // chose. LimitFast hides both boards, and Challenge hides both when ifShowBoard is false.
        // Otherwise exactly one board shows, picked by the saved Big or Small preference; for
        // example, a single-player Challenge with ifShowBoard true still ends up showing one
        // board.
        if(!GameModel.LimitFast.Equals(gameModel)){
            if(GameModel.Challenge.Equals(gameModel)){
                if(!GameParam.chapLevel.ifShowBoard){
                    scoreBoard.SetActive(false);
                    scoreBoardSmall.SetActive(false);
                }else{
                    if(BoardScoreModel.Big.Equals(PrefsUtil.GetBoardScoreModel())){
                        scoreBoard.SetActive(true);
                        scoreBoardSmall.SetActive(false);
                    }else{
                        scoreBoard.SetActive(false);
                        scoreBoardSmall.SetActive(true);
                    }
                }
            }else{
                if(BoardScoreModel.Big.Equals(PrefsUtil.GetBoardScoreModel())){
                    scoreBoard.SetActive(true);
                    scoreBoardSmall.SetActive(false);
                }else{
                    scoreBoard.SetActive(false);
                    scoreBoardSmall.SetActive(true);
                }
            }
        }else{
            scoreBoard.SetActive(false);
            scoreBoardSmall.SetActive(false);
        }
        
        CheckControlModel();

        this.chengjiText.text = LangUtil.GetValue(LangKey.PlayThisResult);
        this.sureBtn.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.Sure);
        this.resendBtn.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.PlayRetry);

        // Counts plays per scene load. The count sets the banner cadence in FixedUpdate and the
        // interstitial cadence in ShowGameOverBoard.
        GameParam.gamePlayNum++;
    }

    /// <summary>
    /// Flips the saved preference first, so CheckControlModel reads the new value.
    /// </summary>
    public void ChangeControlModel(){
        PrefsUtil.ChangeControlModel();
        CheckControlModel();
    }

    /// <summary>
    /// Stay shows the move buttons and the hold shoot button, and any other model shows only the
    /// tap shoot button. The freeModel and stayModel objects are always shown opposite to the
    /// current model.
    /// </summary>
    private void CheckControlModel(){
        if(ControlModel.Stay.Equals(PrefsUtil.GetControlModel())){
            for(int i=0;i<this.buttonPresseds.Length;i++){
                this.buttonPresseds[i].gameObject.SetActive(true);
            }
            this.shootStayPress.gameObject.SetActive(true);
            this.shootPress.gameObject.SetActive(false);
            this.stayModel.SetActive(false);
            this.freeModel.SetActive(true);
        }else{
            for(int i=0;i<this.buttonPresseds.Length;i++){
                this.buttonPresseds[i].gameObject.SetActive(false);
            }
            this.shootStayPress.gameObject.SetActive(false);
            this.shootPress.gameObject.SetActive(true);
            this.stayModel.SetActive(true);
            this.freeModel.SetActive(false);
        }
        // With the switch Off the model toggle is hidden entirely; otherwise its two labels are
        // localized.
        if(ControlSwitch.Off.Equals(PrefsUtil.GetControlSwitch())){
            this.changeModelObj.SetActive(false);
        }else{
            this.changeModelObj.SetActive(true);
            this.freeModel.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.Free);
            this.stayModel.GetComponentInChildren<Text>().text = LangUtil.GetValue(LangKey.Fixed);
        }
    }

    /// <summary>
    /// LimitFast has no board, so the toggle is ignored there and the preference is left unchanged.
    /// </summary>
    public void ChangeBigOrSmallBoard(){
        if(!GameModel.LimitFast.Equals(gameModel)){
            PrefsUtil.ChangeBoardScoreModel();
            if(BoardScoreModel.Big.Equals(PrefsUtil.GetBoardScoreModel())){
                scoreBoard.SetActive(true);
                scoreBoardSmall.SetActive(false);
            }else{
                scoreBoard.SetActive(false);
                scoreBoardSmall.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rows follow the order the tag search returns until the first ReflashBoard sorts them. Only
    /// as many players as there are name rows are captured.
    /// </summary>
    public void InitScoreBoard(){
        if(!GameModel.LimitFast.Equals(gameModel)){
            GameObject[] pobjs = GameObject.FindGameObjectsWithTag(Tags.Player);
            this.peopleActions = new PeopleAction[pobjs.Length];
            for(int i=0;i<pobjs.Length;i++){
                if(i>=this.names.Length){
                    break;
                }
                this.peopleActions[i] = pobjs[i].GetComponentInChildren<PeopleAction>();
                this.names[i].text = this.peopleActions[i].myName;
                this.scores[i].text = this.peopleActions[i].myScore+"";
            }
        }
    }

    /// <summary>
    /// Three phases run each step: the intro countdown and fade, the board fade driven by
    /// needHidden, and, once the intro is over, the mode clock.
    /// </summary>
    void FixedUpdate(){
        if(mengbanTime>0){
            this.mengbanTime-=Time.deltaTime;
            // Alpha drops by deltaTime each step, so an overlay starting at alpha 1 reaches about
            // 0 over this last second. The load labels keep their green or default colour while
            // fading.
            if(this.mengbanTime<1){
                this.bengban.color = new Color(1f,1f,1f,bengban.color.a-Time.deltaTime);
				if(GameModel.LimitTime.Equals(gameModel)){
					this.timeImageTitle.color = new Color(1f,1f,1f,timeImageTitle.color.a-Time.deltaTime);
				}else if(GameModel.LimitArrow.Equals(gameModel)){
					this.arrowImageTitle.color = new Color(1f,1f,1f,arrowImageTitle.color.a-Time.deltaTime);
				}else if(GameModel.LimitFast.Equals(gameModel)){
					this.fastImageTitle.color = new Color(1f,1f,1f,fastImageTitle.color.a-Time.deltaTime);
				}
                this.textTitle.color = new Color(1f,1f,1f,textTitle.color.a-Time.deltaTime);
                for(int i=0;i<this.loadTitles.Length;i++){
                    this.loadTitles[i].color = new Color(loadTitles[i].color.r,loadTitles[i].color.g,loadTitles[i].color.b,
                    loadTitles[i].color.a-Time.deltaTime);
                }
            }
            // This runs on exactly one step, because mengbanTime never rises again and the outer
            // check then fails.
            if(this.mengbanTime<=0){
                this.bengban.gameObject.SetActive(false);
                // In Challenge mode the unlock goes to ChallengeManager's flag instead of this
                // one.
                if(GameModel.Challenge.Equals(GameParam.gameModel)){
                    ChallengeManager.instance.canControl = true;
                }else{
                    this.canControl = true;
                }
                
                // Banner cadence: with openPlayAdBetween = 3, the banner shows when gamePlayNum %
                // 3 == 2, that is on plays 2, 5, 8…, and ads are removed on all other plays.
                if(GameParam.userInfo.openPlayAd && GameParam.userInfo.openPlayAdBetween>0){
                    if(GameParam.gamePlayNum % GameParam.userInfo.openPlayAdBetween == GameParam.userInfo.openPlayAdBetween-1){
                        AdsHomeManager.instance.ShowPlayBottomBannerAds();
                    }else{
                        AdsHomeManager.instance.RemoveAds();
                    }
                }else{
                    AdsHomeManager.instance.RemoveAds();
                }
            }
        }
        // Alpha moves at 2 per second, so a full fade takes about half a second. Only element 0 is
        // checked, so all rows move together. Images fade back in only up to 0.65, not 1.
        if(!GameModel.LimitFast.Equals(this.gameModel)){
            if(this.needHidden){
                if(this.ids[0].color.a>0f){
                    for(int i=0;i<this.ids.Length;i++){
                        this.ids[i].color = new Color(ids[i].color.r,ids[i].color.g,ids[i].color.b,ids[i].color.a-2f*Time.deltaTime);
                    }
                }
            }else{
                if(this.ids[0].color.a<1f){
                    for(int i=0;i<this.ids.Length;i++){
                        this.ids[i].color = new Color(ids[i].color.r,ids[i].color.g,ids[i].color.b,ids[i].color.a+2f*Time.deltaTime);
                    }
                }
            }
            if(this.needHidden){
                if(this.names[0].color.a>0f){
                    for(int i=0;i<this.names.Length;i++){
                        this.names[i].color = new Color(names[i].color.r,names[i].color.g,names[i].color.b,names[i].color.a-2f*Time.deltaTime);
                    }
                }
            }else{
                if(this.names[0].color.a<1f){
                    for(int i=0;i<this.names.Length;i++){
                        this.names[i].color = new Color(names[i].color.r,names[i].color.g,names[i].color.b,names[i].color.a+2f*Time.deltaTime);
                    }
                }
            }
            if(this.needHidden){
                if(this.scores[0].color.a>0f){
                    for(int i=0;i<this.scores.Length;i++){
                        this.scores[i].color = new Color(scores[i].color.r,scores[i].color.g,scores[i].color.b,scores[i].color.a-2f*Time.deltaTime);
                    }
                }
            }else{
                if(this.scores[0].color.a<1f){
                    for(int i=0;i<this.scores.Length;i++){
                        this.scores[i].color = new Color(scores[i].color.r,scores[i].color.g,scores[i].color.b,scores[i].color.a+2f*Time.deltaTime);
                    }
                }
            }
            
            if(this.needHidden){
                if(this.idSmall.color.a>0f){
                    this.idSmall.color = new Color(idSmall.color.r,idSmall.color.g,idSmall.color.b,idSmall.color.a-2f*Time.deltaTime);
                    this.nameSmall.color = new Color(nameSmall.color.r,nameSmall.color.g,nameSmall.color.b,nameSmall.color.a-2f*Time.deltaTime);
                    this.scoreSmall.color = new Color(scoreSmall.color.r,scoreSmall.color.g,scoreSmall.color.b,scoreSmall.color.a-2f*Time.deltaTime);
                }
            }else{
                if(this.idSmall.color.a<1f){
                    this.idSmall.color = new Color(idSmall.color.r,idSmall.color.g,idSmall.color.b,idSmall.color.a+2f*Time.deltaTime);
                    this.nameSmall.color = new Color(nameSmall.color.r,nameSmall.color.g,nameSmall.color.b,nameSmall.color.a+2f*Time.deltaTime);
                    this.scoreSmall.color = new Color(scoreSmall.color.r,scoreSmall.color.g,scoreSmall.color.b,scoreSmall.color.a+2f*Time.deltaTime);
                }
            }
            
            if(this.needHidden){
                if(this.needHiddenImages[0].color.a>0f){
                    for(int i=0;i<this.needHiddenImages.Length;i++){
                        this.needHiddenImages[i].color = new Color(needHiddenImages[i].color.r,needHiddenImages[i].color.g,
                        needHiddenImages[i].color.b,needHiddenImages[i].color.a-2*Time.deltaTime);
                    }
                }
            }else{
                if(this.needHiddenImages[0].color.a<0.65f){
                    for(int i=0;i<this.needHiddenImages.Length;i++){
                        this.needHiddenImages[i].color = new Color(needHiddenImages[i].color.r,needHiddenImages[i].color.g,
                        needHiddenImages[i].color.b,needHiddenImages[i].color.a+2*Time.deltaTime);
                    }
                }
            }
        }
        // Everything below is the mode clock, which stays frozen until the intro ends.
        if(mengbanTime>0){
            return;
        }
        // Once a second totalTime drops by one and the label refreshes; at exactly 0 the game ends
        // and control is locked.
        if(GameModel.LimitTime.Equals(gameModel)){
            if(totalTime>0){
                if(this.timeUpdate>0){
                    this.timeUpdate-=Time.deltaTime;
                }else{
                    this.timeUpdate=1f;
                    this.totalTime--;
                    UpdateTimeNum();
					if(totalTime==0){
                        GameManager.instance.SetGameOver(true);
                        canControl = false;
						StartCoroutine(ShowGameOverBoard());
					}
                }
            }
        }else if(GameModel.LimitFast.Equals(gameModel)){
            // The LimitFast clock counts up while birds remain. It stops when ResetBirdNum brings
            // the total below 1, which also ends the game.
            if(BirdBuildManager.instance.totalBirdNum>0){
                if(this.timeUpdate>0){
                    this.timeUpdate-=Time.deltaTime;
                }else{
                    this.timeUpdate=1f;
                    this.totalTime++;
                    UpdateFastTimeNum();
                }
            }
        }
    }

    /// <summary>
    /// Formats elapsed seconds as minutes'seconds" without zero padding: 75 gives 1'15" and 65
    /// gives 1'5".
    /// </summary>
    private void UpdateFastTimeNum(){
        int minute = 0;
        if(totalTime>=60){
            minute = totalTime/60;
        }
        int seconds = totalTime%60;
        this.fastTimeText.text = minute+"'"+seconds+"\"";
    }

    /// <summary>
    /// Formats remaining seconds as m:ss: 65 gives "1:05" and 130 gives "2:10".
    /// </summary>
    private void UpdateTimeNum(){
        int minute = 0;
        if(totalTime>=60){
            minute = totalTime/60;
        }
        int seconds = totalTime%60;
        string str = "";
        if(seconds<10){
            str = minute + ":0"+seconds;
        }else{
            str = minute + ":"+seconds;
        }
        this.timeText.text = str;
    }

    /// <summary>
    /// The total always accumulates, but only the LimitTime and LimitArrow labels show it.
    /// ShowGameOverBoard later copies one of these labels as the final result.
    /// </summary>
    public void AddScore(int num){
        this.scoreNum+=num;
        if(GameModel.LimitTime.Equals(gameModel)){
            this.scoreText.text = string.Empty+scoreNum;
        }else if(GameModel.LimitArrow.Equals(gameModel)){
            this.arrowScoreText.text = string.Empty+scoreNum;
        }
    }

    /// <summary>
    /// Subtracts the arrows just used: for example, with 1 left and a drop of 1 the count reaches
    /// 0, so game over is set, control is locked and the board coroutine starts.
    /// </summary>
    public void ResetArrowNum(int dropArrowNum){
        if(GameModel.LimitArrow.Equals(gameModel)){
            this.arrowNum = this.arrowNum - dropArrowNum;
            this.arrowNumText.text = string.Empty+arrowNum;
            if(arrowNum<1){
                //展示gameOver页面
                GameManager.instance.SetGameOver(true);
                canControl = false;
                StartCoroutine(ShowGameOverBoard());
            }
        }
    }

    /// <summary>
    /// In LimitFast, birdNum is added to the shared bird total, so the total falls below 1 only
    /// when birdNum is negative enough; for example, 1 + (-1) = 0 ends the game. In other modes the
    /// argument is ignored and the board is only re-ranked.
    /// </summary>
    public void ResetBirdNum(int birdNum){
        if(GameModel.LimitFast.Equals(gameModel)){//限时飞行模式
            BirdBuildManager.instance.totalBirdNum = BirdBuildManager.instance.totalBirdNum+birdNum;
            this.fastBirdText.text = string.Empty+BirdBuildManager.instance.totalBirdNum;
            if(BirdBuildManager.instance.totalBirdNum<1){
                //展示gameOver页面
                GameManager.instance.SetGameOver(true);
                canControl = false;
                StartCoroutine(ShowGameOverBoard());
            }
        }else{
            ReflashBoard();
        }
    }

    /// <summary>
    /// Does nothing during the intro or when a Challenge level hides the board.
    /// </summary>
    private void ReflashBoard(){
        
        if(mengbanTime>0){
            return;
        }
        if(GameModel.Challenge.Equals(gameModel) && !GameParam.chapLevel.ifShowBoard){
            return;
        }
        if(!GameModel.LimitFast.Equals(gameModel)){
            PeopleAction tempPeople = null;
            // Insertion sort by descending myScore. Player i moves in front of the first earlier
            // player with a strictly lower score, so ties keep their order. For example, scores
            // [3,5,4] become [5,3,4] at i=1 and then [5,4,3] at i=2.
            for(int i=0;i<this.peopleActions.Length;i++){
                for(int j=0;j<i;j++){
                    if(this.peopleActions[i].myScore>this.peopleActions[j].myScore){
                        tempPeople = this.peopleActions[i];
                        for(int k = i;k>j;k--){
                            this.peopleActions[k] = this.peopleActions[k-1];
                        }
                        this.peopleActions[j] = tempPeople;
                        break;
                    }
                }
            }

            for(int i=0;i<this.peopleActions.Length;i++){
                if(i>=this.names.Length){
                    break;
                }
                this.names[i].text = this.peopleActions[i].myName;
                this.scores[i].text = this.peopleActions[i].myScore+"";
                // The local player's row is green and the others are white. Existing alpha is kept
                // so the needHidden fade is not disturbed, and the small board and myMingci are
                // updated from this row.
                if(this.peopleActions[i].isMe){
                    this.names[i].color = new Color(0f,1f,0f,this.names[i].color.a);
                    this.scores[i].color = new Color(0f,1f,0f,this.scores[i].color.a);
                    this.ids[i].color = new Color(0f,1f,0f,this.ids[i].color.a);
                    this.idSmall.text = (i+1)+"";
					myMingci = i+1;
                    this.nameSmall.text = this.peopleActions[i].myName;
                    this.scoreSmall.text = this.peopleActions[i].myScore+"";
                    // In Challenge mode every refresh passes the current rank to ChallengeManager.
                    if(GameModel.Challenge.Equals(GameParam.gameModel)){
                        ChallengeManager.instance.JudgeShootTopGroup(myMingci);
                    }
                }else{
                    this.names[i].color = new Color(1f,1f,1f,this.names[i].color.a);
                    this.scores[i].color = new Color(1f,1f,1f,this.scores[i].color.a);
                    this.ids[i].color = new Color(1f,1f,1f,this.ids[i].color.a);
                }
            }
        }
    }

    /// <summary>
    /// Waits 1.5 s after game over, copies the mode's result label into chengjiNum and brings the
    /// board back by clearing needHidden.
    /// </summary>
    private IEnumerator ShowGameOverBoard(){
        yield return new WaitForSeconds(1.5f);
        if(GameModel.LimitFast.Equals(gameModel)){
            this.chengjiNum.text = fastTimeText.text;
        }else if(GameModel.LimitArrow.Equals(gameModel)){
            this.chengjiNum.text = arrowScoreText.text;
        }else{
            this.chengjiNum.text = scoreText.text;
        }
        for(int i=0;i<gameOverHiddens.Length;i++){
            gameOverHiddens[i].SetActive(false);
        }
        this.needHidden = false;
        tishi.text = LangUtil.GetValue(LangKey.IsSendingData);

        backHomeBtn.SetActive(true);

		// When isWorkOff is set, nothing is uploaded and only the tip and the confirm button
		// appear.
		if(!GameParam.isWorkOff){
            bool ifSend = true;
            if(!GameModel.LimitFast.Equals(this.gameModel)){
                // Outside LimitFast, a score under 50 skips the upload and shows the tip with the
                // confirm button instead.
                if(this.scoreNum<50){
                    ifSend = false;
                    this.workOffTip.SetActive(true);
                    workOffTip.GetComponent<Text>().text = LangUtil.GetValue(LangKey.PlayResultNotGood);
                    for(int i=0;i<workOffHideObjs.Length;i++){
                        workOffHideObjs[i].SetActive(false);
                    }
                    sureBtn.SetActive(true);
                }else{
                    addGameObj1Tip.text = string.Format(LangUtil.GetValue(LangKey.PlayInTeamOrder),myMingci);
                    addGameObj2Tip.text = string.Format(LangUtil.GetValue(LangKey.PlayShootPhoenxNum),shootRedBirdNum);
                    // Rank bonus for the level is 4 - rank and for gold is 3 - rank, both clamped
                    // at 0. Rank 1 gives +3 and +2, rank 2 gives +2 and +1, rank 3 gives +1 and 0,
                    // and rank 4 or lower gives nothing.
                    int orderScore = 4-myMingci;
                    if(orderScore<0){
                        orderScore = 0;
                    }
                    int orderGold = 3-myMingci;
                    if(orderGold<0){
                        orderGold = 0;
                    }
                    addLevel1.text = "+"+orderScore;
                    addGold1.text = "+"+orderGold;
                    extrAddScore+=orderScore;
                    extrAddGold+=orderGold;

                    // Red-bird bonus: for example, 5 birds give +10 level and +5 gold.
                    int phoenixScore = shootRedBirdNum*2;
                    int phoenixGold = shootRedBirdNum;
                    addLevel2.text = "+"+phoenixScore;
                    addGold2.text = "+"+phoenixGold;
                    extrAddScore+=phoenixScore;
                    extrAddGold+=phoenixGold;
                }
            }else{
                // LimitFast always earns a fixed +2 level and +1 gold, and its result is always
                // sent.
                addLevel2.text = "+2";
                addGold2.text = "+1";
                extrAddScore+=2;
                extrAddGold+=1;
            }
            if(ifSend){
                StartCoroutine(SendGameResult());
            }
		}else{
			this.workOffTip.SetActive(true);
            workOffTip.GetComponent<Text>().text = LangUtil.GetValue(LangKey.PlayYouPlayInWorkOffModel);
            for(int i=0;i<workOffHideObjs.Length;i++){
                workOffHideObjs[i].SetActive(false);
            }
			sureBtn.SetActive(true);
		}

        //展示banner
        AdsHomeManager.instance.ShowPlayBottomBannerAds();
        // Interstitial on every fourth play, when gamePlayNum % 4 == 3, for example plays 3, 7,
        // 11.
        if(GameParam.gamePlayNum % 4 ==3){
            AdsHomeManager.instance.ShowPlayEndInsertAds();
        }
    }

    /// <summary>
    /// Hides the button as soon as the ad starts, so one result can request the video gold only
    /// once from here. If no ad is ready, a message is shown and the button stays.
    /// </summary>
    public void PlayVideoAds(){
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            videoBtn.SetActive(false);
        }else{
            this.videoMsg.ShowMsg(LangUtil.GetValue(LangKey.PlayAdIsGone));
        }
    }

    /// <summary>
    /// Only a finished ad after a successful upload triggers the gold request; skipped or failed
    /// ads do nothing.
    /// </summary>
    private void HandleShowResult (ShowResult result) {
        switch (result)
        {
            case ShowResult.Finished:

                if(this.gameResult!=null){
                    this.videoMsg.ShowMsg(LangUtil.GetValue(LangKey.IsSendingData));
                    StartCoroutine(SendGameResultAddGold());
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    /// <summary>
    /// Signs only the game id plus appKey. appKey is added after data is built, so it enters the
    /// signature but not the sent data. On code 200 the server's gold amount is shown and added to
    /// goldNum.
    /// </summary>
    private IEnumerator SendGameResultAddGold(){
        WWWForm form = new WWWForm();
        Dictionary<string,string> postMap = new Dictionary<string,string>();
        postMap.Add("id",this.gameResult.gameId+"");
        string data = HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey",Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);
        form.AddField("data",data);
        form.AddField("sign",sign);
        WWW postData = new WWW(Constants.UrlServer+"/game/sendGameResultAddGold.do",form);
        yield return postData;
        if(postData.error!=null){
            this.videoMsg.ShowMsg(LangUtil.GetValue(LangKey.IsSendDataFailed));
        }else{
            Result<long> result = JsonUtility.FromJson<Result<long>>(postData.text);
            if(200==result.code){
                this.videoMsg.ShowMsg(string.Format(LangUtil.GetValue(LangKey.PlayAdGetGold),result.data));
                GameParam.userInfo.goldNum+=result.data;
            }else{
                this.videoMsg.ShowMsg(LangUtil.GetValue(LangKey.IsSendDataFailed));
            }
        }
    }

    //返回首页
    public void BackToHome(){
        // Leaving is blocked while ChallengeManager reports a purchase in progress.
        if(GameModel.Challenge.Equals(GameParam.gameModel) && ChallengeManager.instance.buying){
            return;
        }
		// Resets Challenge task progress: judegDo goes to 0, ShootGroupOrder tasks go back to 6
		// (the same starting value as myMingci), and every other task goes to 0.
		if(GameModel.Challenge.Equals(GameParam.gameModel) && GameParam.chapLevel != null){//还原挑战值状态
			foreach(ChapTask chapTask in GameParam.chapLevel.chapTaskList){
                chapTask.judegDo = 0;
				if(ChapTaskType.ShootGroupOrder.Equals(chapTask.chapTaskType)){
					chapTask.taskDo = 6;
				}else{
					chapTask.taskDo = 0;
				}
			}
		}
        // Restores normal time before leaving, so the next scene does not inherit a changed time
        // scale.
        Time.timeScale = 1;
        // This flag is the only difference from Retry; both load the Loading scene.
        GameParam.toHome = true;
        SceneManager.LoadScene(Scenes.Loading);
    }

    /// <summary>
    /// Same guard and task reset as BackToHome, but leaves toHome false.
    /// </summary>
    public void Retry(){
        if(GameModel.Challenge.Equals(GameParam.gameModel) && ChallengeManager.instance.buying){
            return;
        }
		if(GameModel.Challenge.Equals(GameParam.gameModel) && GameParam.chapLevel != null){//还原挑战值状态
			foreach(ChapTask chapTask in GameParam.chapLevel.chapTaskList){
                chapTask.judegDo = 0;
				if(ChapTaskType.ShootGroupOrder.Equals(chapTask.chapTaskType)){
					chapTask.taskDo = 6;
				}else{
					chapTask.taskDo = 0;
				}
			}
		}
        Time.timeScale = 1;
        GameParam.toHome = false;
        SceneManager.LoadScene(Scenes.Loading);
    }

    /// <summary>
    /// Hides both buttons while resending. SendGameResult shows sureBtn again at the end, and
    /// resendBtn as well if the upload fails.
    /// </summary>
    public void ResendGameRecord(){
        this.sureBtn.SetActive(false);
        this.resendBtn.SetActive(false);
        //展示“数据传输中...”
        tishi.text = LangUtil.GetValue(LangKey.IsSendingData);
        StartCoroutine(SendGameResult());
    }

    /// <summary>
    /// Posts mode, user, equipment, the local bonuses and the score (elapsed seconds in LimitFast,
    /// scoreNum otherwise). It is signed the same way as SendGameResultAddGold.
    /// </summary>
    private IEnumerator SendGameResult(){
        WWWForm form = new WWWForm();
        Dictionary<string,string> postMap = new Dictionary<string,string>();
        postMap.Add("gameType",GameParam.gameModel.ToString());
        postMap.Add("uid",GameParam.userInfo.userId+"");
        postMap.Add("useArrowId",GameParam.userInfo.lastUseArrowId+"");
        postMap.Add("useRoleId",GameParam.userInfo.lastUseRoleId+"");
        postMap.Add("levelScore",this.extrAddScore+"");
        postMap.Add("goldScore",this.extrAddGold+"");
        long myresult = 0;
        if(GameModel.LimitFast.Equals(gameModel)){
            postMap.Add("gameScore",totalTime+"");
            myresult = totalTime;
        }else{
            postMap.Add("gameScore",scoreNum+"");
            myresult = scoreNum;
        }
        string data = HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey",Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);
        form.AddField("data",data);
        form.AddField("sign",sign);
        WWW postData = new WWW(Constants.UrlServer+"/game/sendGameResult.do",form);
        yield return postData;
        if(postData.error!=null){
            this.tishi.text = LangUtil.GetValue(LangKey.IsSendDataFailed);
            this.resendBtn.SetActive(true);
        }else{
            Result<GameResult> result = JsonUtility.FromJson<Result<GameResult>>(postData.text);
            if(200==result.code){
                gameResult = result.data;
                // Share of players beaten: with playerTotal 200 and playerCurrent 10, the result
                // is 190*100/200 = 95.0. A zero total counts as 100.
                float defeatPercent = 0f;
                if(gameResult.playerTotal == 0){
                    defeatPercent = 100f;
                }else{
                    defeatPercent = (gameResult.playerTotal - gameResult.playerCurrent)*100f/gameResult.playerTotal;
                }
                // playerCurrent 0 means first place, since the stored rank is playerCurrent+1.
                if(gameResult.playerCurrent == 0){
                    //构建公告
                    string msg = this.BuildNoticeMsg(GameParam.gameModel.ToString(),myresult);
                    //写入userInfo中
                    GameParam.userInfo.notice = msg;
                }
                //构建成绩历史
                if(GameModel.LimitFast.Equals(GameParam.gameModel)){
                    // Keeps the personal best for the mode. A lower rank wins, and 0 means no rank
                    // yet; the score is stored together with the rank.
                    if(gameResult.playerCurrent+1<GameParam.userInfo.birdRank || GameParam.userInfo.birdRank==0){
                        GameParam.userInfo.birdRank = gameResult.playerCurrent+1;
                        GameParam.userInfo.birdScore = myresult;
                    }
                }else if(GameModel.LimitTime.Equals(GameParam.gameModel)){
                    if(gameResult.playerCurrent+1<GameParam.userInfo.timeRank || GameParam.userInfo.timeRank==0){
                        GameParam.userInfo.timeRank = gameResult.playerCurrent+1;
                        GameParam.userInfo.timeScore = myresult;
                    }
                }else if(GameModel.LimitArrow.Equals(GameParam.gameModel)){
                    if(gameResult.playerCurrent+1<GameParam.userInfo.arrowRank || GameParam.userInfo.arrowRank==0){
                        GameParam.userInfo.arrowRank = gameResult.playerCurrent+1;
                        GameParam.userInfo.arrowScore = myresult;
                    }
                }
                // The percentage is shown with one decimal, for example "95.0".
                tishi.text = string.Format(LangUtil.GetValue(LangKey.PlayDefineManyPlayer),string.Format("{0:f1}",defeatPercent));
                this.addLevelNum.text = "+"+gameResult.getLevel;
                this.addGoldNum.text = "+"+gameResult.getGold;
                addGoldObj.SetActive(true);
                resendBtn.SetActive(false);

                // Adds the server's gains plus the locally computed bonuses.
                GameParam.userInfo.goldNum+=(gameResult.getGold+this.extrAddGold);
                GameParam.userInfo.levelScore+=(gameResult.getLevel+this.extrAddScore);
                this.videoBtn.SetActive(true);
            }else{
                tishi.text = LangUtil.GetValue(LangKey.IsSendDataFailed);
                this.resendBtn.SetActive(true);
            }
        }
        // Runs after both success and failure, so the player can always confirm.
        this.sureBtn.SetActive(true);
    }

    /// <summary>
    /// The "English" language picks the English text and any other language picks the Chinese one.
    /// LimitFast scores are shown as minutes'seconds", for example 125 gives 2'5". For Challenge or
    /// any other type msg stays null, and that null is what the caller stores.
    /// </summary>
    private string BuildNoticeMsg(string gameType,long gameScore){
        string lang = PrefsUtil.GetLanguage().ToString();
        string timeStr = string.Empty;//时间
        string msg = null;
        if("LimitFast".Equals(gameType)){
            long myminute = gameScore/60;
            long myseconds = gameScore%60;
            timeStr = myminute+"'"+myseconds+"\"";
        }
        if("English".Equals(lang)){
            if("LimitFast".Equals(gameType)){
                msg = "Congratulations to 『" + GameParam.userInfo.nickname + "』 who has got score "+ timeStr +" broken the higherst record and becomes the legendary player  in the single mode";
            }else if("LimitTime".Equals(gameType)){
                msg = "Congratulations to 『" + GameParam.userInfo.nickname + "』 who has got score "+ gameScore +" broken the higherst record and becomes the legendary player  in the time mode";
            }else if("LimitArrow".Equals(gameType)){
                msg = "Congratulations to 『" + GameParam.userInfo.nickname + "』 who has got score "+ gameScore +" broken the higherst record and becomes the legendary player  in the arrow mode";
            }
        }else{
            if("LimitFast".Equals(gameType)){
                msg = "恭喜 『" + GameParam.userInfo.nickname + "』 在竞速模式中获得 "+timeStr+" 的成绩,打破了最高记录,成为传说中的射手";
            }else if("LimitTime".Equals(gameType)){
                msg = "恭喜 『" + GameParam.userInfo.nickname + "』 在限时模式中获得 "+gameScore+" 分的成绩,打破了最高记录,成为传说中的射手";
            }else if("LimitArrow".Equals(gameType)){
                msg = "恭喜 『" + GameParam.userInfo.nickname + "』 在限箭模式中获得 "+gameScore+" 分的成绩,打破了最高记录,成为传说中的射手";
            }
        }
        return msg;
    }
}
