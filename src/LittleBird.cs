/*
 * The lightest and slowest BaseBird. Awake keeps the base fly and idle times and sets a speed of
 * 2.1 to 2.4 with inertia 2. BuildInit makes it the largest shown, with a base score of 5.
 */
using UnityEngine;

public class LittleBird : BaseBird {

	void Awake(){								
		//初始化父类
		Init ();
		//初始化飞行状态
		InitFly ();
		//设置小鸟边界限制
		flyMinX = Constants.LittleBirdMinX;
	    flyMaxX = Constants.LittleBirdMaxX;
		//设置运动参数
		speedInertiaMin = 2;
		speedInertia = speedInertiaMin;
		nomalSpeedMin = 2.1f;
		nomalSpeedMax = 2.4f;
		speedInertiaMin = 2;
		// middleY from 0 to 10 gives these birds the widest spread of cruising heights.
		middleY = UnityEngine.Random.Range (0f, 10f);
		//设置颜色
		Color color = new UnityEngine.Color (UnityEngine.Random.Range(0.5f,1), 1, UnityEngine.Random.Range(0.5f,1), 1);
		for (int i = 0; i < changeRenders.Length; i++) {
			changeRenders [i].color = color;
		}
		birdType = BirdType.LittleBird;
		mass = 0.6f;
	}

	public override void BuildInit (string birdName){
		birdId = birdName;
		scale = UnityEngine.Random.Range (1.5f, 1.6f);
		birdScore = 5;
		transform.localScale = new Vector3 (scale, scale, scale);
		int faceRight = UnityEngine.Random.Range (0, 10);
		// The integer draw of 0 to 9 makes right-facing a 40% chance.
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
