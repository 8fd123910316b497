using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {

	private bool loadingEnd = false;

	private float loadingTime = 4;

	public Text tip;

	/// <summary>
	/// The int Random.Range excludes its upper bound, so roll falls in 0–99 and each of the five tips
	/// has a 20% chance.
	/// </summary>
	void Awake () {
		int roll = Random.Range (0, 100);
		if (roll < 20) {
			tip.text = LangUtil.GetValue (LangKey.LoadingText1);
		} else if (roll < 40) {
			tip.text = LangUtil.GetValue (LangKey.LoadingText2);
		} else if (roll < 60) {
			tip.text = LangUtil.GetValue (LangKey.LoadingText3);
		} else if (roll < 80) {
			tip.text = LangUtil.GetValue (LangKey.LoadingText4);
		} else {
			tip.text = LangUtil.GetValue (LangKey.LoadingText5);
		}
	}

	void Start () {
		AdsHomeManager.instance.ShowLoadingBannerAds ();
	}

	/// <summary>
	/// Counts down 4 s. loadingEnd makes sure LoadScene is called only once.
	/// </summary>
	void FixedUpdate () {
		if (loadingEnd) {
			return;
		}
		if (loadingTime > 0) {
			loadingTime -= Time.deltaTime;
			if (loadingTime <= 0) {
				loadingEnd = true;
				if (GameParam.toHome) {
					SceneManager.LoadScene (Scenes.Home);
				} else {
					SceneManager.LoadScene (Scenes.GamePlay);
				}
			}
		}
	}
}
