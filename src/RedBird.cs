/*
 * The fastest BaseBird, with a speed of 5.6 to 5.8, the shortest rests and the highest
 * node-tracking acceleration. It carries an extra renderer that is kept in the same sorting band
 * as its sprites, and BuildInit gives it a base score of 30.
 */
using UnityEngine;

public class RedBird : BaseBird {

	public Renderer particleSystem;

	void Awake(){
		//初始化父类
		Init ();
		//初始化飞行状态
		InitFly ();
		//设置小鸟边界限制
		flyMinX = Constants.LittleBirdMinX;
		flyMaxX = Constants.LittleBirdMaxX;
		//设置运动参数
		nomalSpeedMin = 5.6f;
		nomalSpeedMax = 5.8f;
		middleY = UnityEngine.Random.Range (9f, 13f);
		speedInertiaMin = 5;
		speedInertia = speedInertiaMin;
		willFlyTimeMin = 15f;
		willFlyTimeMax = 25f;
		willIdleTimeMin = 4f;
		willIdleTimeMax = 6f;
		//状态改变间隔时间
		flyChangeInit = 0.5f;
		speedMaxLevel = 5;
		speedMinLevel = 4f;
		//节点速度加速度
		needSpeedPower = 7.5f;
		shootSlowDownValue = 0.85f;
		birdType = BirdType.RedBird;
		mass = 0.85f;
	}

	public override void BuildInit (string birdName){
		birdId = birdName;
		scale = UnityEngine.Random.Range (0.8f, 0.9f);
		birdScore = 30;
		transform.localScale = new Vector3 (scale, scale, scale);
		int faceRight = UnityEngine.Random.Range (0, 10);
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

	/// <summary>
	/// The extra renderer is not a SpriteRenderer, so the base loop skips it and it gets the same 8
	/// times num shift here.
	/// </summary>
	public override void ResetSpriteOrderNum (int num){
		base.ResetSpriteOrderNum (num);
		particleSystem.sortingOrder += 8 * num;
	}
}
