using UnityEngine;

/// <summary>
/// The game's state in play: game over, and the pause (which stops game time and shows its panel).
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	//暂停界面
	public GameObject pauseObj;

	private bool isGameOver = false;

	void Awake() {
		if (instance == null) {
			instance = this;
		}
	}

	/// <summary>
	/// Whether the player may act now: ChallengeManager decides in challenge mode, GameUIManager
	/// otherwise.
	/// </summary>
	public static bool CanControl() {
		if (GameModel.Challenge.Equals(GameParam.gameModel)) {
			return ChallengeManager.instance.canControl;
		}
		return GameUIManager.instance.canControl;
	}

	public void SetGameOver(bool gameOver) {
		isGameOver = gameOver;
	}

	public void Pause() {
		if (isGameOver || pauseObj.activeSelf) {
			return;
		}
		if (GameModel.Challenge.Equals(GameParam.gameModel) && ChallengeManager.instance.buying) {
			return;
		}
		Time.timeScale = 0;
		pauseObj.SetActive(true);
	}

	public void Resume() {
		Time.timeScale = 1;
		pauseObj.SetActive(false);
	}
}
