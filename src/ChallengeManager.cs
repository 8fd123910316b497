/*
 * Runs one challenge level taken from GameParam.chapLevel: Init copies its starting limit, then
 * FixedUpdate counts seconds down in LimitTime mode or ArrowDrop counts arrows down in LimitArrow
 * mode. ShootBird, ArrowLost and JudgeShootTopGroup update each task's progress, and ShootBird and
 * JudgeShootTopGroup pass through TaskChanged, which may end the level early. At the limit,
 * control stops and, two seconds later, the level succeeds if every task is met or else the buy
 * panel opens. A purchase the server accepts raises the limit and resumes play; giving up or
 * succeeding ends the game through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Challenge mode: the level's limit (seconds or arrows), its tasks as play goes on, the offer to
/// buy more at the limit, and the level's success (recorded on the server, or locally offline) or
/// failure.
/// </summary>
public class ChallengeManager : MonoBehaviour {

	/// <summary>
	/// Only the first Awake sets this; ArrowShoot and GameManager reach the challenge through it.
	/// </summary>
	public static ChallengeManager instance;

	//远距离的鸟: 与射手的水平距离
	public const float FarAwayDistance = 15f;
	//高空的鸟: 比射手高出的距离
	public const float HighAwayHeight = 9f;
	//高速飞行的鸟: 水平速度
	public const float HighSpeed = 15f;
	//购买 buyNumLow, buyNumMid, buyNumHigh 的价格(金币)
	public static readonly long[] BuyPrices = { 10, 20, 30 };

	/// <summary>
	/// GameManager.CanControl reads this in challenge mode; here ReachLimit and an early finish
	/// clear it, and only an accepted purchase sets it again.
	/// </summary>
	public bool canControl = false;
	/// <summary>
	/// True while the buy panel is up: Buy and GiveUp do nothing otherwise, and GameManager.Pause
	/// refuses to pause while it is set.
	/// </summary>
	public bool buying = false;

	public GameObject challengeObj;
	public GameObject timeIcon;
	public GameObject arrowIcon;
	public Text limitText;
	public Text[] taskTexts;
	public Text pauseText;

	//任务未完成 购买界面
	public GameObject stopObj;
	public Text stopTitle;
	public Text stopMsg;
	public Text[] buyTexts;

	//挑战结果界面
	public GameObject resultObj;
	public Text resultTitle;
	public Text resultMsg;

	private ChapLevel chapLevel;
	private int limitNum;
	/// <summary>
	/// Seconds left before the next one-second tick of limitNum in LimitTime mode.
	/// </summary>
	private float timeUpdate = 1f;
	/// <summary>
	/// Stops the countdown at the limit and keeps TaskChanged from calling Success a second time.
	/// </summary>
	private bool isEnd = false;

	void Awake() {
		if (instance == null) {
			instance = this;
		}
	}

	public void Init() {
		chapLevel = GameParam.chapLevel;
		limitNum = chapLevel.initNum;
		challengeObj.SetActive(true);
		timeIcon.SetActive(GameModel.LimitTime.Equals(chapLevel.gameModel));
		arrowIcon.SetActive(GameModel.LimitArrow.Equals(chapLevel.gameModel));
		for (int i = 0; i < taskTexts.Length; i++) {
			// Hides task lines the level does not use, e.g. three texts and two tasks hide the
			// third.
			taskTexts[i].gameObject.SetActive(i < chapLevel.chapTaskList.Count);
		}
		ShowLimit();
		ShowTasks();
		pauseText.text = LangUtil.GetValue(LangKey.Pause);
		GameUIManager.instance.GameStopText.text = LangUtil.GetValue(LangKey.ChallPause);
		GameUIManager.instance.resumeText.text = LangUtil.GetValue(LangKey.Resume);
		GameUIManager.instance.replayText.text = LangUtil.GetValue(LangKey.Replay);
		GameUIManager.instance.exitText.text = LangUtil.GetValue(LangKey.Exit);
	}

	void FixedUpdate() {
		if (!canControl || isEnd || !GameModel.LimitTime.Equals(chapLevel.gameModel)) {
			return;
		}
		// Accumulates frame time and takes one from limitNum per full second, e.g. 90 becomes 89
		// and shows "1:29".
		timeUpdate -= Time.deltaTime;
		if (timeUpdate <= 0) {
			timeUpdate = 1f;
			limitNum--;
			ShowLimit();
			if (limitNum <= 0) {
				ReachLimit();
			}
		}
	}

	//玩家射出一支箭
	public void ArrowDrop() {
		if (!GameModel.LimitArrow.Equals(chapLevel.gameModel)) {
			return;
		}
		limitNum--;
		ShowLimit();
		if (limitNum <= 0) {
			ReachLimit();
		}
	}

	/// <summary>
	/// The player's arrow took a bird; birdNum is how many that arrow carries now.
	/// </summary>
	public void ShootBird(BaseBird bird, int birdNum, PeopleAction shooter) {
		float offsetX = bird.transform.position.x - shooter.transform.position.x;
		float height = bird.transform.position.y - shooter.transform.position.y;
		// Flying toward the archer: its horizontal speed points from its side to the archer's.
		bool faceToFace = offsetX * bird.GetSpeedRight() < 0;
		foreach (ChapTask task in chapLevel.chapTaskList) {
			switch (task.chapTaskType) {
			case ChapTaskType.ShootNum:
				task.taskDo++;
				break;
			case ChapTaskType.ShootSomeBirdNum:
				if (task.birdType.Equals(bird.GetBirdType())) {
					task.taskDo++;
				}
				break;
			case ChapTaskType.ShootGetScore:
				// Progress is the archer's whole score, replaced each time rather than added to.
				task.taskDo = shooter.myScore;
				break;
			case ChapTaskType.ShootDoubleBird:
				if (birdNum == 2) {
					task.taskDo++;
				}
				break;
			case ChapTaskType.ShootNoDrop:
				// One run is judeTotal arrows in a row that each took a bird.
				if (birdNum == 1) {
					task.judegDo++;
					if (task.judegDo >= task.judeTotal) {
						task.taskDo++;
						task.judegDo = 0;
					}
				}
				break;
			case ChapTaskType.ShootFarAway:
				if (Mathf.Abs(offsetX) >= FarAwayDistance) {
					task.taskDo++;
				}
				break;
			case ChapTaskType.ShootHighAway:
				if (height >= HighAwayHeight) {
					task.taskDo++;
				}
				break;
			case ChapTaskType.ShootHighSpeedBird:
				if (Mathf.Abs(bird.GetSpeedRight()) >= HighSpeed) {
					task.taskDo++;
				}
				break;
			case ChapTaskType.ShootFaceToFace:
				if (faceToFace) {
					task.taskDo++;
				}
				break;
			case ChapTaskType.ShootFaceToBack:
				if (!faceToFace) {
					task.taskDo++;
				}
				break;
			}
		}
		TaskChanged();
	}

	//玩家的箭没有射中小鸟就落地或飞出屏幕
	public void ArrowLost() {
		foreach (ChapTask task in chapLevel.chapTaskList) {
			if (ChapTaskType.ShootNoDrop.Equals(task.chapTaskType)) {
				task.judegDo = 0;
			}
		}
	}

	//小组排名
	public void JudgeShootTopGroup(int mingci) {
		foreach (ChapTask task in chapLevel.chapTaskList) {
			if (ChapTaskType.ShootGroupOrder.Equals(task.chapTaskType)) {
				task.taskDo = mingci;
			}
		}
		TaskChanged();
	}

	private void TaskChanged() {
		ShowTasks();
		// Without ifSoonEnd the tasks are only judged once the limit is reached.
		if (chapLevel.ifSoonEnd && !isEnd && AllTaskDone()) {
			isEnd = true;
			canControl = false;
			Success();
		}
	}

	private bool AllTaskDone() {
		foreach (ChapTask task in chapLevel.chapTaskList) {
			// With ifTotalThanDo the task needs taskDo of at least taskTotal; otherwise taskDo
			// must stay at or below it, e.g. group rank 3 against a total of 5 passes. An empty
			// task list counts as done.
			if (task.ifTotalThanDo ? task.taskDo < task.taskTotal : task.taskDo > task.taskTotal) {
				return false;
			}
		}
		return true;
	}

	private void ShowTasks() {
		for (int i = 0; i < taskTexts.Length && i < chapLevel.chapTaskList.Count; i++) {
			ChapTask task = chapLevel.chapTaskList[i];
			string taskName = Language.Chinese.Equals(PrefsUtil.GetLanguage()) ? task.chineseName : task.englishName;
			taskTexts[i].text = taskName + " " + task.taskDo + "/" + task.taskTotal;
		}
	}

	private void ShowLimit() {
		if (GameModel.LimitTime.Equals(chapLevel.gameModel)) {
			// Shown as minutes and zero-padded seconds, e.g. 125 becomes "2:05".
			limitText.text = limitNum / 60 + ":" + (limitNum % 60).ToString("00");
		} else {
			limitText.text = limitNum + string.Empty;
		}
	}

	private void ReachLimit() {
		isEnd = true;
		canControl = false;
		StartCoroutine(JudgeAtLimit());
	}

	//等最后射出的箭落地后判定
	private IEnumerator JudgeAtLimit() {
		// WaitForSeconds runs on scaled time, so a pause during it lengthens the wait.
		yield return new WaitForSeconds(2f);
		if (AllTaskDone()) {
			Success();
		} else {
			ShowStop();
		}
	}

	private int BuyNum(int index) {
		if (index == 0) {
			return chapLevel.buyNumLow;
		}
		// Index 1 gives the mid amount and any other index the high one.
		return index == 1 ? chapLevel.buyNumMid : chapLevel.buyNumHigh;
	}

	private void ShowStop() {
		buying = true;
		stopObj.SetActive(true);
		stopTitle.text = LangUtil.GetValue(LangKey.ChallStop);
		string unit = LangUtil.GetValue(GameModel.LimitTime.Equals(chapLevel.gameModel) ? LangKey.Time : LangKey.Arrows);
		stopMsg.text = string.Format(LangUtil.GetValue(LangKey.ChallStopMsg), unit);
		for (int i = 0; i < buyTexts.Length; i++) {
			// Each button's index also picks its price from BuyPrices, which holds three prices.
			buyTexts[i].text = "+" + BuyNum(i) + " : " + BuyPrices[i] + " " + LangUtil.GetValue(LangKey.Gold);
		}
	}

	//购买 0:buyNumLow 1:buyNumMid 2:buyNumHigh
	public void Buy(int index) {
		if (!buying) {
			return;
		}
		// Checked locally first; the server's answer can still refuse the purchase.
		if (GameParam.userInfo.goldNum < BuyPrices[index]) {
			stopMsg.text = LangUtil.GetValue(LangKey.NotEnoughGold);
			return;
		}
		stopMsg.text = LangUtil.GetValue(LangKey.IsSendingData);
		StartCoroutine(SendBuyNum(index));
	}

	private IEnumerator SendBuyNum(int index) {
		Dictionary<string, string> postMap = new Dictionary<string, string>();
		postMap.Add("uid", GameParam.userInfo.userId + string.Empty);
		postMap.Add("gold", BuyPrices[index] + string.Empty);
		WWW postData = HttpUtil.Post("/challenge/buyNum.do", postMap);
		yield return postData;
		if (postData.error != null) {
			stopMsg.text = LangUtil.GetValue(LangKey.IsSendDataFailed);
			yield break;
		}
		Result<long> result = JsonUtility.FromJson<Result<long>>(postData.text);
		if (result.code != 200) {
			stopMsg.text = LangUtil.GetValue(LangKey.NotEnoughGold);
			yield break;
		}
		// The new gold total comes from the server rather than being subtracted here.
		GameParam.userInfo.goldNum = result.data;
		limitNum += BuyNum(index);
		ShowLimit();
		stopObj.SetActive(false);
		buying = false;
		// Clearing isEnd and refilling timeUpdate lets the countdown and the limit checks start
		// again from a full second.
		isEnd = false;
		timeUpdate = 1f;
		canControl = true;
	}

	//放弃购买
	public void GiveUp() {
		if (!buying) {
			return;
		}
		buying = false;
		stopObj.SetActive(false);
		// Marking the game over keeps GameManager.Pause from opening its panel over the result.
		GameManager.instance.SetGameOver(true);
		resultObj.SetActive(true);
		resultTitle.text = LangUtil.GetValue(LangKey.ChallFail);
		resultMsg.text = LangUtil.GetValue(LangKey.ChallFailMsg);
	}

	private void Success() {
		GameManager.instance.SetGameOver(true);
		resultObj.SetActive(true);
		resultTitle.text = LangUtil.GetValue(LangKey.ChallSuccess);
		// Offline, the level is stored in prefs and the level info gets order 0, as no server
		// ranking exists.
		if (GameParam.isWorkOff) {
			PrefsUtil.SetWorkOffLevel(chapLevel.levelNo);
			GameParam.myLevelInfo = new MyLevelInfo() { order = 0, level = chapLevel.levelNo };
			resultMsg.text = string.Format(LangUtil.GetValue(LangKey.ChallSuccessWorkOffMsg), chapLevel.levelNo);
		} else {
			resultMsg.text = LangUtil.GetValue(LangKey.IsSendingData);
			StartCoroutine(SendPassLevel());
		}
	}

	private IEnumerator SendPassLevel() {
		Dictionary<string, string> postMap = new Dictionary<string, string>();
		postMap.Add("uid", GameParam.userInfo.userId + string.Empty);
		postMap.Add("level", chapLevel.levelNo + string.Empty);
		WWW postData = HttpUtil.Post("/challenge/passLevel.do", postMap);
		yield return postData;
		// A network error and a non-200 code both end on the failure message, leaving myLevelInfo
		// unchanged while the game stays over.
		Result<MyLevelInfo> result = postData.error == null ? JsonUtility.FromJson<Result<MyLevelInfo>>(postData.text) : null;
		if (result != null && result.code == 200) {
			GameParam.myLevelInfo = result.data;
			resultMsg.text = string.Format(LangUtil.GetValue(LangKey.ChallSuccessMsg), result.data.level, result.data.order);
		} else {
			resultMsg.text = LangUtil.GetValue(LangKey.IsSendDataFailed);
		}
	}
}
