/*
 * A mid-weight BaseBird. Awake keeps the base speed-level floor and flight-change timing, but sets
 * a speed of 3.9 to 4.1, inertia 3, flights of 12 to 18 s and rests of 8 to 12 s. BuildInit makes
 * it larger, with a base score of 8.
 */
using UnityEngine;

public class BlueBird : BaseBird {

	void Awake(){
		//初始化父类
		Init ();
		//初始化飞行状态
		InitFly ();
		//设置小鸟边界限制
		flyMinX = Constants.LittleBirdMinX;
		flyMaxX = Constants.LittleBirdMaxX;
		//设置运动参数
		nomalSpeedMin = 3.9f;
		nomalSpeedMax = 4.1f;
		// The cruising line is drawn once per bird between 3.5 and 10, and InitFly always steers
		// back toward it.
		middleY = UnityEngine.Random.Range (3.5f, 10f);
		speedInertiaMin = 3;
		speedInertia = speedInertiaMin;
		willFlyTimeMin = 12f;
		willFlyTimeMax = 18f;
		willIdleTimeMin = 8f;
		willIdleTimeMax = 12f;
		speedMaxLevel = 5;
		Color color = new UnityEngine.Color (UnityEngine.Random.Range(0.5f,1), 1, UnityEngine.Random.Range(0.5f,1), 1);
		for (int i = 0; i < changeRenders.Length; i++) {
			changeRenders [i].color = color;
		}
		birdType = BirdType.BlueBird;
		mass = 0.5f;
	}

	public override void BuildInit (string birdName){
		birdId = birdName;
		scale = UnityEngine.Random.Range (1.2f, 1.3f);
		birdScore = 8;
		transform.localScale = new Vector3 (scale, scale, scale);
		int faceRight = UnityEngine.Random.Range (0, 10);
		// Range(0, 10) is an integer draw of 0 to 9, so the bird faces right with a 40% chance.
		if (faceRight > 5) {
			SetFaceRight (true);
		} else {
			SetFaceRight (false);
		}
	}

	void FixedUpdate(){
		//切换小鸟的状态
		BaseUpdate ();
	}

}
