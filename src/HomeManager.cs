/*
 * Runs the home screen and its hand-off to a match. Awake caches every child Text, Image and
 * CircleImage and spawns the ads prefab once per run. Start then logs in, shows the offline model,
 * or fills the profile header, depending on what GameParam already holds. The login coroutine
 * posts signed device data, stores the returned user, refreshes the header and may fetch mail,
 * prompt an update or open the new-player rules. A mode button sets GameParam.gameModel and raises
 * goToGame, and FixedUpdate then plays a two-second fade, slide and zoom before loading the
 * Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeManager : MonoBehaviour {

	/// <summary>
	/// Only the first HomeManager to wake claims this; later ones leave it unchanged.
	/// </summary>
	public static HomeManager instance;

	private Text[] texts;
	private Image[] images;
	private CircleImage[] circleImages;

	/// <summary>
	/// Set by any mode button; FixedUpdate runs the transition while it is true and goGameTime is
	/// above zero.
	/// </summary>
	private bool goToGame = false;
	private float goGameTime = 2.0f;

	/// <summary>
	/// Cleared when a mode is chosen; the three limit-mode buttons check it, but the challenge
	/// button checks only goToGame.
	/// </summary>
	public bool canGo = true;

	public RectTransform backLeft;
	public RectTransform backRight;
	private Image backLeftColor;
	private Image backRightColor;

	public CircleImage[] headers;
	public Text myName;
	public Text myDengji;
	public Text zongPaiming;
	public Text zhouPaiming;

	public GameObject mailNum;

	public Image[] dengjiSprites;

	public WorkOff workOff;
	public NeedUpdate needUpdate;

	private AudioSource btnSouce;

	public GameObject pinglunObj;

	void Awake () {
		Application.targetFrameRate = 30;

		if (instance == null) {
			instance = this;
		}

		// Collected once here, before mailNum is hidden; objects inactive at this moment are not
		// returned, so they will not fade in the transition.
		texts = GetComponentsInChildren<Text> ();
		images = GetComponentsInChildren<Image> ();
		circleImages = GetComponentsInChildren<CircleImage> ();

		backLeftColor = backLeft.GetComponent<Image> ();
		backRightColor = backRight.GetComponent<Image> ();

		mailNum.SetActive (false);
		pinglunObj.SetActive (false);
		// GameParam.isLoadAds persists across scene loads, so returning home does not create a
		// second ads object.
		if (!GameParam.isLoadAds) {
			PrefabUtil.ProducePrefab ("Home/AdsHomeManager");
			GameParam.isLoadAds = true;
		}
		// LoadingManager reads toHome to pick its next scene, so clearing it here sends the next
		// Loading pass to GamePlay.
		GameParam.toHome = false;

		btnSouce = GetComponent<AudioSource> ();
	}

	public void PlayBtnSound(){
		SoundUtil.Play (btnSouce);
	}

	void Start () {
		HomeLanguage.instance.LoadData ();

		// No user means login has not succeeded yet; a user flagged as offline gets the offline
		// model instead of the header.
		if (GameParam.userInfo == null) {
			ReConnect ();
		} else if (GameParam.isWorkOff) {
			workOff.ShowWorkOffModel ();
		} else {
			workOff.HasLoginSuccess ();
			SetMyHead ();
		}
		AdsHomeManager.instance.ShowHomeBannerAds ();
	}

	void FixedUpdate () {
		if (goToGame && goGameTime > 0) {
			goGameTime -= Time.deltaTime;
			// Alpha falls by 3 per second, so a fully opaque element reaches zero after about 0.33
			// s of the two-second transition.
			for (int i = 0; i < texts.Length; i++) {
				texts [i].color = new Color (texts[i].color.r,texts[i].color.g,texts[i].color.b,texts[i].color.a - 3*Time.deltaTime);
			}
			for (int i = 0; i < images.Length; i++) {
				images [i].color = new Color (images[i].color.r,images[i].color.g,images[i].color.b,images[i].color.a - 3*Time.deltaTime);
			}
			for (int i = 0; i < circleImages.Length; i++) {
				circleImages [i].color = new Color (circleImages[i].color.r,circleImages[i].color.g,circleImages[i].color.b,circleImages[i].color.a - 3*Time.deltaTime);
			}

			// The left panel slides right at 400 units per second and snaps to x = -300, y = 10;
			// starting from -700 it arrives after one second.
			if (backLeft.localPosition.x < -300) {
				backLeft.localPosition += new Vector3 (400 * Time.deltaTime, 0, 0);
				if (backLeft.localPosition.x >= -300) {
					backLeft.localPosition = new Vector3 (-300, 10, 0);
				}
			}
			if (backRight.localPosition.x > 300) {
				backRight.localPosition -= new Vector3 (400 * Time.deltaTime, 0, 0);
				if (backRight.localPosition.x <= 300) {
					backRight.localPosition = new Vector3 (300, 10, 0);
				}
			}

			// These two panels gain opacity at 3.5 per second while their RGB is forced to white.
			backLeftColor.color = new Color (1,1,1, backLeftColor.color.a + 3.5f*Time.deltaTime);
			backRightColor.color = new Color (1,1,1, backRightColor.color.a + 3.5f*Time.deltaTime);

			// The orthographic size shrinks by 2.5 per second, so about 5 units over the full two
			// seconds.
			Camera.main.orthographicSize -= Time.deltaTime * 2.5f;

			// goGameTime is never reset, so the transition and scene load happen once per scene
			// instance.
			if (goGameTime <= 0) {
				SceneManager.LoadScene (Scenes.Loading);
			}
		}
	}

	public void GoToLimitTimeModel() {
		if (!canGo) {
			return;
		}
		if (goToGame) {
			return;
		}
		GameParam.gameModel = GameModel.LimitTime;
		goToGame = true;
		canGo = false;
	}

	public void GoToLimitArrowModel() {
		if (!canGo) {
			return;
		}
		if (goToGame) {
			return;
		}
		GameParam.gameModel = GameModel.LimitArrow;
		goToGame = true;
		canGo = false;
	}

	public void GoToLimitFastModel() {
		if (!canGo) {
			return;
		}
		if (goToGame) {
			return;
		}
		GameParam.gameModel = GameModel.LimitFast;
		goToGame = true;
		canGo = false;
	}

	/// <summary>
	/// Unlike the limit modes, this ignores canGo, so it works even after canGo was cleared
	/// elsewhere.
	/// </summary>
	public void GoToChallangeModel() {
		if (goToGame) {
			return;
		}
		GameParam.gameModel = GameModel.Challenge;
		goToGame = true;
		canGo = false;
	}

	IEnumerator LoginUser() {
		workOff.ShowConnecting ();
		WWWForm form = new WWWForm();
		Dictionary<string,string> postMap = new Dictionary<string, string>();
		postMap.Add ("deviceType",CommUtil.GetDeviceType().ToString());
		postMap.Add ("deviceTag",CommUtil.GetDeviceTag());
		postMap.Add ("userZone", Application.systemLanguage.ToString() );
		postMap.Add ("lang",PrefsUtil.GetLanguage().ToString());
		// The data string is built before appKey is added, so the key goes only into the
		// signature.
		string data = HttpUtil.PostMap2Data(postMap);

		postMap.Add("appKey",Constants.AppKey);
		string sign = HttpUtil.BuildSign (postMap);

		form.AddField ("data",data);
		form.AddField ("sign",sign);

		WWW postData = new WWW (Constants.UrlServer+"/account/login.do",form);
		yield return postData;
		// A transport error and a non-200 code both end in the same connect-failure display.
		if (postData.error != null) {
			//提示网络不给力，重新尝试
			NetworkIsNotEnable ();
		} else {
			Result<UserInfo> resultData = JsonUtility.FromJson<Result<UserInfo>> (postData.text);
			if (resultData.code == 200) {
				GameParam.userInfo = resultData.data;
				GameParam.myLevelInfo = null;

				workOff.ShowConnectSuccess ();

				SetMyHead ();

				// Mail is fetched only when no list is cached, so a failed fetch is retried on the
				// next login.
				if (GameParam.mailList == null) {
					StartCoroutine (RequestMail());
				}
				if (Constants.Version < GameParam.userInfo.version) {
					needUpdate.ShowUpdateInfo ();
				}

				HomeLanguage.instance.LoadDataAfter ();

				if (!PrefsUtil.GetFirstLookRule ()) {
					NewPlayerRule.instance.OpenNewPlayerRule ();
				}
			} else {
				NetworkIsNotEnable ();
			}
		}
	}

	/// <summary>
	/// Overall and weekly ranks each show the best positive rank of the three modes; for bird 0,
	/// time 50 and arrow 12 the result is 12. Zero or 100000 and above shows "-".
	/// </summary>
	void SetMyHead(){
		if (GameParam.userInfo == null) {
			return;
		}
		myName.text = GameParam.userInfo.nickname;
		DengjiEntity dengjiEntity = DengjiUtil.getDengji (GameParam.userInfo.levelScore);
		myDengji.text = dengjiEntity.dengjiName;
		myDengji.color = dengjiEntity.dengjiColor;
		for (int i = 0; i < dengjiSprites.Length; i++) {
			dengjiSprites [i].sprite = dengjiEntity.dengjiIcon;
		}

		int zongpai = 0;
		if (GameParam.userInfo.birdRank > 0) {
			zongpai = GameParam.userInfo.birdRank;
		}
		if (GameParam.userInfo.timeRank > 0) {
			if (zongpai == 0 || GameParam.userInfo.timeRank < zongpai) {
				zongpai = GameParam.userInfo.timeRank;
			}
		}
		if (GameParam.userInfo.arrowRank > 0) {
			if (zongpai == 0 || GameParam.userInfo.arrowRank < zongpai) {
				zongpai = GameParam.userInfo.arrowRank;
			}
		}
		if (zongpai == 0 || zongpai >= 100000) {
			zongPaiming.text = "-";
		} else {
			zongPaiming.text = zongpai + "";
		}
		int zhoupai = 0;
		if (GameParam.userInfo.weekBirdRank > 0) {
			zhoupai = GameParam.userInfo.weekBirdRank;
		}
		if (GameParam.userInfo.weekTimeRank > 0) {
			if (zhoupai == 0 || GameParam.userInfo.weekTimeRank < zhoupai) {
				zhoupai = GameParam.userInfo.weekTimeRank;
			}
		}
		if (GameParam.userInfo.weekArrowRank > 0) {
			if (zhoupai == 0 || GameParam.userInfo.weekArrowRank < zhoupai) {
				zhoupai = GameParam.userInfo.weekArrowRank;
			}
		}
		if (zhoupai == 0 || zhoupai >= 100000) {
			zhouPaiming.text = "-";
		} else {
			zhouPaiming.text = zhoupai + "";
		}
			
		// Alpha is reset to 1 so the header images become visible once their sprite is set.
		Sprite headerSprite = Resources.Load (CommUtil.GetHeaderById (GameParam.userInfo.lastUseRoleId),typeof(Sprite)) as Sprite;

		for (int i = 0; i < headers.Length; i++) {
			headers [i].sprite = headerSprite;
			headers [i].color = new Color (1,1,1,1);
		}

		Notice.instance.ShowMsg (GameParam.userInfo.notice);
	}

	/// <summary>
	/// Needs GameParam.userInfo; any failure leaves mailList unchanged.
	/// </summary>
	IEnumerator RequestMail() {
		WWWForm form = new WWWForm();
		Dictionary<string,string> postMap = new Dictionary<string, string>();
		postMap.Add ("uid",GameParam.userInfo.userId+"");
		string data = HttpUtil.PostMap2Data(postMap);

		postMap.Add("appKey",Constants.AppKey);
		string sign = HttpUtil.BuildSign (postMap);

		form.AddField ("data",data);
		form.AddField ("sign",sign);

		WWW postData = new WWW (Constants.UrlServer+"/mail/listMail.do",form);
		yield return postData;
		if (postData.error == null) {
			Result<List<MailInfo>> resultData = JsonUtility.FromJson<Result<List<MailInfo>>> (postData.text);
			if (resultData.code == 200) {
				GameParam.mailList = resultData.data;
				ShowMailNum ();
			}
		}
	}

	/// <summary>
	/// Counts entries with isRead == 0 and hides the badge when there are none; mailList must be
	/// non-null.
	/// </summary>
	public void ShowMailNum() {
		int unReadNum = 0;
		for (int i = 0; i < GameParam.mailList.Count; i++) {
			if (GameParam.mailList [i].isRead == 0) {
				unReadNum++;
			}
		}
		if (unReadNum > 0) {
			mailNum.SetActive (true);
			mailNum.GetComponentInChildren<Text> ().text = unReadNum + "";
		} else {
			mailNum.SetActive (false);
		}
	}

	private void NetworkIsNotEnable(){
		workOff.ShowConnectFail ();
	}

	public void ReConnect() {
		// Skips the request when the device reports no network and shows the failure right away.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			NetworkIsNotEnable ();
		} else {
			StartCoroutine (LoginUser ());
		}
	}

	public void GoWorkOff() {
		workOff.ShowWorkOffModel ();
	}
}
