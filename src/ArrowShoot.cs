using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One arrow of an archer's pool (ArrowManager). It flies the way ArrowManager.DrawThink draws the
/// path, turned off it by up to jzd degrees. Birds it meets die, ride on it and score for its
/// archer; a resting bird's danger zone it passes makes that bird flee; the floor stops it. Reset
/// (from OutScreen, or once it has lain on the floor) returns it to the pool.
/// </summary>
public class ArrowShoot : MonoBehaviour {

	public PeopleAction peopleAction;

	//落地后停留的时间
	public float floorTime = 1f;

	private bool isAI;
	private bool isFly;
	private float lieTime;
	private float xPower;
	private float yPower;
	private float gravity;
	private int shootId;
	//箭池(ArrowManager)
	private Transform pool;
	//射中的小鸟
	private List<BaseBird> birds = new List<BaseBird>();

	public void SetIsAI(bool isAI) {
		this.isAI = isAI;
	}

	public bool CanActive() {
		return !gameObject.activeSelf;
	}

	//玩家射箭 f:瞄准起点 t:瞄准终点
	public void Shoot(Vector3 f, Vector3 t, float power, Vector3 fromPos, float jzd, int id) {
		Fly(t - f, power, fromPos, jzd, id);
	}

	//AI射箭 target:相对射手的瞄准方向
	public void AIShoot(Vector3 target, float power, Vector3 fromPos, float jzd, int id) {
		Fly(target, power, fromPos, jzd, id);
	}

	private void Fly(Vector3 direction, float power, Vector3 fromPos, float jzd, int id) {
		float length = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);
		if (length <= 0) {
			return;
		}
		// The same split of the power as ArrowManager.NewDrawThink, then turned by up to jzd degrees.
		xPower = power * direction.x / length;
		yPower = power * direction.y / length;
		if (jzd > 0) {
			float turn = Random.Range(-jzd, jzd) * Mathf.Deg2Rad;
			float x = xPower * Mathf.Cos(turn) - yPower * Mathf.Sin(turn);
			yPower = xPower * Mathf.Sin(turn) + yPower * Mathf.Cos(turn);
			xPower = x;
		}
		gravity = Constants.ArrowGravity;
		shootId = id;
		if (pool == null) {
			pool = transform.parent;
		}
		transform.parent = null;
		transform.position = fromPos;
		SetRotation();
		isFly = true;
		gameObject.SetActive(true);
	}

	void FixedUpdate() {
		if (!isFly) {
			lieTime -= Time.deltaTime;
			if (lieTime <= 0) {
				Reset();
			}
			return;
		}
		// Gravity first, then the move: each 0.02 s step matches one step of DrawThink.
		yPower -= gravity * Time.deltaTime;
		transform.position += new Vector3(Constants.ArrowSpeed * xPower * Time.deltaTime, Constants.ArrowSpeed * yPower * Time.deltaTime, 0);
		SetRotation();
	}

	private void SetRotation() {
		transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(yPower, xPower) * Mathf.Rad2Deg);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (!isFly) {
			return;
		}
		if (other.CompareTag(Tags.Bird)) {
			ShootBird(other.GetComponent<BaseBird>());
		} else if (other.CompareTag(Tags.DangerZone)) {
			other.GetComponentInParent<BaseBird>().ToDanger();
		} else if (other.CompareTag(Tags.Floor)) {
			isFly = false;
			lieTime = floorTime;
		}
	}

	private void ShootBird(BaseBird bird) {
		if (bird.isDead) {
			return;
		}
		int score = bird.GetBirdScore();
		bird.ToDie();
		bird.transform.parent = transform;
		birds.Add(bird);
		// The bird slows the arrow and its weight pulls it down.
		xPower *= bird.shootSlowDownValue;
		yPower *= bird.shootSlowDownValue;
		gravity += Constants.ArrowGravity * bird.GetBirdMass();

		peopleAction.myScore += score;
		if (!isAI) {
			if (birds.Count == 1) {
				AddScoreManager.instance.ShowScore(bird.transform.position, score);
			} else {
				AddScoreManager.instance.ShowScore2(bird.transform.position, score);
			}
			if (BirdType.RedBird.Equals(bird.GetBirdType())) {
				GameUIManager.instance.shootRedBirdNum++;
			}
			if (GameModel.Challenge.Equals(GameParam.gameModel)) {
				ChallengeManager.instance.ShootBird(bird, birds.Count, peopleAction);
			}
		}
		GameUIManager.instance.ResetBirdNum(-1);
	}

	//回到箭池,带着的小鸟回到小鸟池等待复活
	public void Reset() {
		if (!isAI && birds.Count == 0 && GameModel.Challenge.Equals(GameParam.gameModel)) {
			ChallengeManager.instance.ArrowLost();
		}
		foreach (BaseBird bird in birds) {
			bird.ResetParent();
			bird.gameObject.SetActive(false);
		}
		birds.Clear();
		isFly = false;
		transform.parent = pool;
		gameObject.SetActive(false);
	}
}
