/*
 * A heavy, fast BaseBird. Awake runs the base setup, then sets higher speed and inertia, longer
 * flights, short rests, a speed-level floor of 4 and stronger slowdown when shot. BuildInit gives
 * it a small scale, a base score of 18 and a random facing.
 */
using UnityEngine;

public class BlackBird : BaseBird {

	void Awake(){
		//初始化父类
		Init ();
		//初始化飞行状态
		InitFly ();
		//设置小鸟边界限制
		flyMinX = Constants.LittleBirdMinX;
		flyMaxX = Constants.LittleBirdMaxX;
		//设置运动参数
		nomalSpeedMin = 4.3f;
		nomalSpeedMax = 4.8f;
		middleY = UnityEngine.Random.Range (9f, 13f);
		speedInertiaMin = 5;
		speedInertia = speedInertiaMin;
		willFlyTimeMin = 15f;
		willFlyTimeMax = 25f;
		willIdleTimeMin = 5f;
		willIdleTimeMax = 10f;
		//状态改变间隔时间
		flyChangeInit = 0.5f;
		speedMaxLevel = 5;
		speedMinLevel = 4f;
		//节点速度加速度
		needSpeedPower = 5.5f;
		shootSlowDownValue = 0.85f;
		//设置颜色
		Color color = new UnityEngine.Color (UnityEngine.Random.Range(0.5f,1), 1, UnityEngine.Random.Range(0.5f,1), 1);
		for (int i = 0; i < changeRenders.Length; i++) {
			changeRenders [i].color = color;
		}
		birdType = BirdType.BlackBird;
		mass = 1;
	}

	public override void BuildInit (string birdName){
		birdId = birdName;
		scale = UnityEngine.Random.Range (0.8f, 0.9f);
		birdScore = 18;
		transform.localScale = new Vector3 (scale, scale, scale);
		int faceRight = UnityEngine.Random.Range (0, 10);
		// The integer Range yields 0 to 9, so values 6 to 9 give a 40% chance of facing right.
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
