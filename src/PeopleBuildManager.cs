/*
 * Spawns the archers for a match. Awake returns to Home when there is no user or fewer match roles
 * than spawn points. Otherwise it picks a random spawn point for the player and draws distinct
 * match-role indices for the rest. It starts one delayed coroutine per point, skipping every
 * non-player point in LimitFast and in single challenge levels. The player gets the camera, UI
 * control and audio listener, and each other archer becomes an AI with a random value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PeopleBuildManager : MonoBehaviour {
	public static PeopleBuildManager instance;
	public Transform[] peoplePoints;
	public CameraMove cameraMove;

	public Dictionary<long,Sprite> gongSprites = new Dictionary<long, Sprite> ();
	public Dictionary<long,Sprite> jianSprites = new Dictionary<long, Sprite> ();

	void Awake () {
		if (GameParam.userInfo == null) {
			SceneManager.LoadScene (Scenes.Home);
			return;
		}
		if (instance == null) {
			instance = this;
		}

		int matchLength = GameParam.userInfo.matchRoles.Count;

		int pLength = peoplePoints.Length;

		// GetRandomSequence draws one distinct role per spawn point, so it needs at least as many
		// roles as points.
		if (pLength > matchLength) {
			SceneManager.LoadScene (Scenes.Home);
			return;
		}

		int playerNum = Random.Range (0, pLength);

		// randoms[i] indexes matchRoles for point i; the entry at the player's point is drawn but
		// not read.
		int[] randoms = GetRandomSequence (matchLength, pLength);

		for (int i = 0; i < peoplePoints.Length; i++) {
			if (GameModel.LimitFast.Equals (GameParam.gameModel) && i != playerNum) {
				continue;
			}
			if (GameModel.Challenge.Equals (GameParam.gameModel) && GameParam.chapLevel.ifSingle && i != playerNum ) {
				continue;
			}
			StartCoroutine (BuildPeople(i,playerNum,randoms));
		}
	}

	IEnumerator BuildPeople(int i,int playerNum, int[] randoms) {
		// Every coroutine starts in the same Awake, so all spawns happen about half a second after
		// it.
		yield return new WaitForSeconds (0.5f);
		int aiId = 0;
		if (i == playerNum) {
			GameObject player = PrefabUtil.ProducePrefab (CommUtil.GetPrefabPeopleName (GameParam.userInfo.lastUseRoleId));
			player.transform.position = peoplePoints[i].position;
			player.GetComponentInChildren<PeopleAction> ().SetName (GameParam.userInfo.nickname, true, -1);
			player.GetComponentInChildren<PeopleAction> ().SetGongType (GameParam.userInfo.lastUseArrowId);
			player.GetComponentInChildren<PeopleAction> ().SetProperty (GameParam.userInfo.lastUseRoleId,GameParam.userInfo.lastUseArrowId);
			player.GetComponentInChildren<PeopleAction> ().ResetOrderNum (i);
			// Only the player's archer gets an AudioListener.
			player.GetComponentInChildren<PeopleAction> ().gameObject.AddComponent <AudioListener> ();

			player.GetComponent<PeopleAI> ().SetIsAI (false, 0);
			player.GetComponentInChildren<ArrowManager> ().SetLineRender (GameParam.userInfo.lastUseArrowId);
			player.GetComponentInChildren<ArrowManager> ().SetArrowType (GameParam.userInfo.lastUseArrowId,false);
			GameUIManager.instance.SetUIControl (player.GetComponentInChildren<ArrowManager> (), player.GetComponentInChildren<PeopleAction> ());
			cameraMove.player = player.GetComponentInChildren<PeopleAction> ().transform;
			cameraMove.SetDirectPosition (player.GetComponentInChildren<PeopleAction> ().transform.position.x);
		} else {
			GameObject people = PrefabUtil.ProducePrefab (CommUtil.GetPrefabPeopleName (GameParam.userInfo.matchRoles [randoms [i]].lastUseRoleId));
			people.transform.position = peoplePoints[i].position;
			people.GetComponentInChildren<PeopleAction> ().SetName (GameParam.userInfo.matchRoles [randoms [i]].name, false, aiId);

			people.GetComponentInChildren<PeopleAction> ().SetGongType (GameParam.userInfo.matchRoles [randoms [i]].lastUseArrowId);
			people.GetComponentInChildren<PeopleAction> ().SetProperty (GameParam.userInfo.matchRoles[randoms[i]].lastUseRoleId,GameParam.userInfo.matchRoles[randoms[i]].lastUseArrowId );
			people.GetComponentInChildren<PeopleAction> ().ResetOrderNum (i);

			// The AI value is drawn between 0.01 and 1.
			people.GetComponent<PeopleAI> ().SetIsAI (true, Random.Range (0.01f, 1));
			people.GetComponentInChildren<ArrowManager> ().SetArrowType (GameParam.userInfo.matchRoles [randoms [i]].lastUseArrowId,true);
			aiId++;
		}

		// Only the coroutine for the last spawn point index calls InitScoreBoard.
		if (peoplePoints.Length == i + 1) {
			GameUIManager.instance.InitScoreBoard ();
		}
	}

	/// <summary>
	/// Partial Fisher–Yates draw: each pick takes a slot in seqs[0..last], moves seqs[last] into it
	/// and shrinks the range, so picks never repeat. With total 5 and outNum 2, picking slot 1
	/// gives 1, and seqs[1] becomes 4.
	/// </summary>
	private int[] GetRandomSequence(int total,int outNum) {
		int[] seqs = new int[total];
		int[] outResult = new int[outNum];

		for (int i = 0; i < total; i++) {
			seqs [i] = i;
		}

		int last = total - 1;

		for (int i = 0; i < total; i++) {
			if (i >= outNum) {
				break;
			}
			int rdm = Random.Range (0, last + 1);
			outResult [i] = seqs [rdm];
			seqs [rdm] = seqs [last];
			last -= 1;
		}
		return outResult;
	}

}
