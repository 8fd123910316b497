/*
 * Drives one flying bird. Each physics tick a subclass calls BaseUpdate, which counts down the fly
 * and idle timers, eases the actual velocity toward a target velocity, tilts the sprite by at most
 * 25 degrees and moves it. When the fly timer runs out, WantIdle tries to claim a reachable perch
 * and steers toward it. When the idle timer runs out, WantFly restores flying colliders and picks
 * a new heading through InitFly. ToIdle, ToDanger, ToDie and Relife are called from outside and
 * switch colliders, eye objects, sounds and animator state.
 */
using UnityEngine;
using System.Collections;

public abstract class BaseBird : MonoBehaviour {

	protected float needSpeedPower = 4f;         //节点速度追踪需要的加速度
	protected float flyChangeInit = 2f;          //改变飞行参数的初始时间
	protected float nomalSpeedMin = 1.8f;        //飞行最小速度
	protected float nomalSpeedMax = 2.2f;        //飞行最大速度

	protected float speedLevel = 1;	             //飞行速度倍数

	protected float speedMaxLevel = 5f;          //飞行速度倍数最大值

	protected float speedMinLevel = 1;           //飞行速度倍数最小值

	protected float speedInertia = 1;            //速度惯性倍数

	protected float speedInertiaMin = 1;         //最小速度惯性倍数

	protected float willFlyTimeMin = 10f;        //最小飞行时间

	protected float willFlyTimeMax = 15f;        //最大飞行时间

	protected float willIdleTimeMin = 10f;       //最小休息时间

	protected float willIdleTimeMax = 15f;      //最大的休息时间

	public float middleY;                       //相对而言的中线
	public Transform footPoint;                 //脚部位置

	public GameObject idleDanger;               //小鸟休息时地表预警
	public GameObject normalEyes;
	public GameObject dangerEyes;
	public SpriteRenderer[] changeRenders;
	public SpriteRenderer[] dangerSpriteEyes;

	private bool faceRight = true;

	protected float scale = 1;            //大小

	private Animator animator;	

	private float willFlyTime;	        //将要进行飞行的时间

	private float willIdleTime;	        //将要进行休息的时间

	public float flyMinX;				//飞行水平线最小值
		
	public float flyMaxX;               //飞行水平线最大值

	public bool isIdle = false;         //进入休息状态

	public bool isDead;

	protected string birdId;            //飞鸟单位ID

	public float shootSlowDownValue = 0.95f;       //射击时的变速因子

	//目标速度
	private float totalSpeed;

	//参考速度方向（水平方向）
	private float speedToRight;
	//水平速度
	private float speedRight;
	//垂直速度
	private float speedUp;
	//参考垂直速度（垂直方向）
	private float speedToUp;
	//转变参考飞行状态时间
	private float flyChangeTime;
	//转向角度
	private float angle;

	//所有休息点
	private GameObject[] idleTriggers;
	//是否在往休息点飞
	private bool goingToIdle = false;
	//父物体
	protected Transform parentTran;

	protected int birdScore;

	protected BirdType birdType;

	protected float mass = 1;

	private AudioSource shortSound;

	private AudioSource longSound;

	public abstract void BuildInit (string birdName);

	/// <summary>
	/// Draws the starting speed and timers from the min/max fields as they are at call time. The
	/// shown subclasses call Init before overwriting those fields, so the first timers come from
	/// the base defaults of 10 to 15 seconds. The first and second AudioSource become the short and
	/// long sounds.
	/// </summary>
	protected void Init(){
		totalSpeed = UnityEngine.Random.Range(nomalSpeedMin, nomalSpeedMax) * speedLevel;
		flyChangeTime = UnityEngine.Random.Range(flyChangeInit, flyChangeInit + 1);	
		// Perch objects are collected once here, so perches tagged after this call are never
		// considered by WantIdle.
		idleTriggers = GameObject.FindGameObjectsWithTag (Tags.IdlePoint);
		willFlyTime = UnityEngine.Random.Range (willFlyTimeMin, willFlyTimeMax);
		willIdleTime = UnityEngine.Random.Range (willIdleTimeMin, willIdleTimeMax);
		animator = GetComponent<Animator> ();
		AudioSource[] audios = GetComponents<AudioSource> ();
		if (audios.Length>0){
			shortSound = audios [0];
		}
		if (audios.Length>1){
			longSound = audios [1];
		}
	}

	public void SetInitParent(Transform parent){
		parentTran = parent;
	}

	//设置飞行速度倍数
	public void SetSpeedLevel (float level) {
		speedLevel = level;
	}

	public void ResetParent(){
		transform.parent = parentTran;
	}

	//接受新生命，重新消灭后重新回到对象池
	public void Relife() {
		//更改飞行速度等级
		SetSpeedLevel(UnityEngine.Random.Range(3f, 5f));
		totalSpeed = UnityEngine.Random.Range(nomalSpeedMin, nomalSpeedMax) * speedLevel;
		GetComponent<PolygonCollider2D>().enabled = true;		
		GetComponent<BoxCollider2D>().enabled = false;
		isIdle = false;
		idleDanger.SetActive(false);
		//关红色光
		dangerEyes.SetActive(false);
		normalEyes.SetActive(true);
		isDead = false;
		//解除死亡状态
		animator.speed = 1;
	}

	public float GetWillIdleTime(){
		return willIdleTime;
	}

	public string GetBirdId(){
		return birdId;
	}

	public float GetNeedSpeedPower(){
		return needSpeedPower;
	}

	public void SetIdlePoint(Vector3 idlePointer){
		// Places the bird so its foot, not its pivot, lands on the point. Example: bird y 5 and
		// foot y 4.6 give an offset of 0.4, so a point at y 2 puts the bird at y 2.4.
		transform.position = idlePointer + new Vector3(0,transform.position.y-footPoint.position.y,0);
	}

	protected void BaseUpdate(){

		if (isDead == true) {
			return ;
		}
		// After a successful WantIdle neither timer is positive. The bird then keeps flying until
		// ToIdle is called, or until the next InitFly re-arms willFlyTime because goingToIdle is
		// set.
		if (willFlyTime > 0) {
			willFlyTime -= Time.deltaTime;
			//快要飞了,去休息
			if (willFlyTime <= 0) {
				WantIdle ();
			}
		}
		if (willIdleTime > 0) {
			willIdleTime -= Time.deltaTime;
			//快休息好了，飞回去玩吧
			if (willIdleTime <= 0) {
				WantFly ();
			}
		}
		// An idle bird still runs its timers but neither moves nor turns.
		if (isIdle == true) {
			return ;
		}
		// 垂直方向速度渐变
		if (speedToUp > speedUp) {
			speedUp += Time.deltaTime * speedInertia * 0.5f;
			if (speedUp > speedToUp) {
				speedUp = speedToUp;
			}
	    } else if (speedToUp < speedUp) {
			speedUp -= Time.deltaTime * speedInertia * 0.5f;
			if (speedUp < speedToUp) {
				speedUp = speedToUp;
			}
		}

		// 水平方向速度渐变
		if (speedToRight > speedRight) {
			speedRight += Time.deltaTime * speedInertia * 2.5f;
			if (speedRight > speedToRight) {
				speedRight = speedToRight;
			}
		} else if (speedToRight < speedRight) {
			speedRight -= Time.deltaTime * speedInertia  * 2.5f;
			if (speedRight < speedToRight) {
				speedRight = speedToRight;
			}
		}

		//面向右
		if (faceRight == true) {						
			// The angle is measured from the facing direction, so the same climb gives a tilt of
			// the same size whichever way the bird faces.
			angle = Angle360 (new Vector3 (1, 0, 0), new Vector3 (speedRight, speedUp, 0));
		} else {
			angle = Angle360(new Vector3(-1, 0, 0), new Vector3(speedRight, speedUp, 0));
		}
		if (angle > 25) {
			angle = 25f;
		} else if (angle < -25) {
			angle = -25f;
		}
		//根据速度设置方向变化
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (0, 0, angle), 3 * speedInertia * Time.deltaTime);
		//直线飞行
		transform.position = transform.position + new Vector3(Time.deltaTime*speedRight, Time.deltaTime*speedUp, 0); 
		//定时做变速、变向飞行
		if (flyChangeTime > 0) {
			// Every 0.5 to 1.5 seconds with the base defaults, InitFly picks a new target heading
			// and speed.
			flyChangeTime -= Time.deltaTime;
			//改变飞行状态
			if (flyChangeTime <= 0) {
				//生成新的改变时间
				flyChangeTime = UnityEngine.Random.Range (flyChangeInit, flyChangeInit + 1);
				InitFly ();
			}
		}
	}

	//死亡状态
	public void ToDie(){
		// WantFly(1) runs first to leave idle and re-enable the flying collider. The eye and death
		// settings are applied after it so they override it, and isDead then stops BaseUpdate from
		// moving the bird.
		WantFly(1);
		animator.SetInteger(Anim.State, (int)States.Normal);
		idleDanger.SetActive(false);
		dangerEyes.SetActive(true);
		normalEyes.SetActive(false);
		isDead = true;
		if  (shortSound != null && !shortSound.isPlaying){
			SoundUtil.Stop(longSound);
			SoundUtil.Play(shortSound);
		}
		StartCoroutine(DeadStop());
	}

	//MIss状态
	public void ToDanger(){
		if (isDead == true){
			return;
		}

		if  (shortSound != null && !shortSound.isPlaying){
			SoundUtil.Stop(longSound);
			SoundUtil.Play(shortSound);
		}

		// Re-arms the fly timer, leaves idle and sets a target velocity backwards against the
		// facing, upward, at half normal speed. Example: speeds 1.8 to 2.2 give 0.9 to 1.1.
		// Inertia 8 makes that turn sharp.
		willFlyTime =  Random.Range(willFlyTimeMin, willFlyTimeMax);
		willIdleTime = 0;								
		GetComponent<PolygonCollider2D>().enabled = true;		
		GetComponent<BoxCollider2D>().enabled = false;
		isIdle = false;										
		animator.SetInteger(Anim.State, (int)States.Normal);
		idleDanger.SetActive(false);							
		//闪红光
		dangerEyes.SetActive(true);
		normalEyes.SetActive(false);							
		speedToUp = UnityEngine.Random.Range(nomalSpeedMin, nomalSpeedMax) / 2;
		if(faceRight == true) {
			speedToRight = -UnityEngine.Random.Range(nomalSpeedMin, nomalSpeedMax)  / 2;
		} else {
			speedToRight = UnityEngine.Random.Range(nomalSpeedMin, nomalSpeedMax)  / 2;
		}
		speedInertia = 8;
		//危险状态下的飞行
		StartCoroutine(ToFastFly());
    }

	private IEnumerator DeadStop(){
		yield return new WaitForSeconds(0.3f);
		animator.speed = 0;
	}

	//危险状态下的快速回飞
	private IEnumerator ToFastFly(){
		// After 0.5 to 0.8 s the speed level rises by 2, capped at speedMaxLevel (4 becomes 5 when
		// the cap is 5). WantFly(8) then picks a fresh heading with high inertia. Nothing happens
		// if the bird died meanwhile.
		yield return new WaitForSeconds(Random.Range(0.5f, 0.8f));
		if (!isDead){
			if (speedLevel+2 <= speedMaxLevel) {
				speedLevel+=2;
			}else{
				speedLevel = speedMaxLevel;
			}
			dangerEyes.SetActive(false);
			normalEyes.SetActive(true);
			WantFly(8);
		}
	}

	//休息状态
	public void ToIdle(){
		// Swaps the polygon collider for the box collider and sets willFlyTime to 0, so only the
		// idle timer counts down. The rotation is levelled for perching.
		if (isDead == true) {
			return;
		}
		GetComponent<PolygonCollider2D>().enabled = false;
		GetComponent<BoxCollider2D>().enabled = true;
		isIdle = true;
		willFlyTime = 0;
		willIdleTime = Random.Range (willIdleTimeMin, willIdleTimeMax);
		speedInertia = 1;
		//休息状态动画
		animator.SetInteger(Anim.State, (int)States.Idle);
		idleDanger.SetActive(true);
		//关红色光
		dangerEyes.SetActive(false);
		normalEyes.SetActive(true);
		transform.rotation = Quaternion.Euler (0, 0, 0);
	}

	//即将进入休息状态 计算飞行目标的转角
	private void WantIdle(){
		if  (shortSound != null && !shortSound.isPlaying){
			SoundUtil.Play(longSound);
		}
		//飞行速度降低
		if(speedLevel - 1 >= speedMinLevel) {
			speedLevel -= 1;
		}else{
			speedLevel = speedMinLevel;
		}
		//速度惯性降低
		if (speedInertia-2 >= speedInertiaMin){
			speedInertia -= 2;
		}else{
			speedInertia = speedInertiaMin;
		}
		bool couldCatch = false;
		//计算飞行转角
		for (int i = 0; i < idleTriggers.Length; i++) {
			if(idleTriggers[i].GetComponent<IdleTrigger>().CanIdle()) {
				Vector3 toPoint = idleTriggers [i].transform.position;
				//排除位置有问题的鸟窝触发点
				if(toPoint.x == transform.position.x || 
				   (toPoint.x > transform.position.x && faceRight == false) || 
				   (toPoint.x < transform.position.x && faceRight == true)) {
					continue;
				}
				float flyX = Mathf.Abs(toPoint.x - transform.position.x);
				if (flyX > 10) {
					continue;
				}
				float flyY = Mathf.Abs(toPoint.y - transform.position.y);
				if (flyX / flyY < 2) {
					continue;
				}
				//尝试占用鸟窝,如果成功则进入鸟窝
				bool set = idleTriggers[i].GetComponent<IdleTrigger>().SetBird(birdId);
				if (!set){
					continue;
				}
				// The target velocity points straight at the perch with magnitude totalSpeed.
				// Example: flyX 6 and a drop of 2 give a leg of about 6.32; with totalSpeed 4 that
				// is right 3.79 and up -1.26.
				float flyLeg = Mathf.Sqrt (flyX * flyX + flyY * flyY);
				if (faceRight == true) {
					speedToRight = totalSpeed * flyX / flyLeg;
				} else {
					speedToRight = -totalSpeed * flyX / flyLeg;
				}
				speedToUp = totalSpeed * (toPoint.y - transform.position.y) / flyLeg;
				speedInertia = speedInertiaMin;
				couldCatch = true;
				goingToIdle = true;
				// Doubling the change interval keeps InitFly from steering the bird off its perch
				// course too soon.
				flyChangeTime = UnityEngine.Random.Range (2 * flyChangeInit, 2 * flyChangeInit + 1);
				break;
			}
		}
		//如果没有找到鸟窝，则继续飞
		if (!couldCatch) {
			willFlyTime =  Random.Range(willFlyTimeMin/2, willFlyTimeMax/2);
			willIdleTime = 0;
		}
	}

	//即将离开休息状态
	private void WantFly(float inertia = 1){					
		willFlyTime =  Random.Range(willFlyTimeMin, willFlyTimeMax);
		willIdleTime = 0;
		//加上碰撞体
		GetComponent<PolygonCollider2D>().enabled = true;
		GetComponent<BoxCollider2D>().enabled = false;
		isIdle = false;
		//切换飞行动画
		animator.SetInteger(Anim.State, (int)States.Normal);
		idleDanger.SetActive(false);
		dangerEyes.SetActive(false);
		normalEyes.SetActive(true);
		speedInertia = inertia;
		InitFly ();
    }

	//设置朝向
	protected void SetFaceRight(bool right){
		// A negative x scale mirrors the sprite; scale is the size chosen in BuildInit.
		faceRight = right;
		if (right == true){
			transform.localScale = new Vector3 (scale, scale, scale);
		} else {
			transform.localScale = new Vector3 (-scale, scale, scale);
		}
	}

	//初始化飞行参数
	protected void InitFly() {
		// The bird turns back once past flyMaxX or flyMinX. Otherwise it flips with a 1 in 10
		// chance, because the integer Range(0, 10) yields 0 to 9 and only 9 passes.
		totalSpeed = UnityEngine.Random.Range(nomalSpeedMin, nomalSpeedMax) * speedLevel;
		if (transform.position.x > flyMaxX && faceRight == true) {
			SetFaceRight (false);
		} else if (transform.position.x < flyMinX && faceRight == false) {
			SetFaceRight (true);
		}else if (faceRight == true && UnityEngine.Random.Range(0, 10) > 8) {
			SetFaceRight(false);
		} else if (faceRight == false && UnityEngine.Random.Range(0, 10) > 8) {
			SetFaceRight(true);
		}
		// A random slope of up to 0.5 points toward middleY and is divided by speedLevel, so
		// faster birds fly flatter. Dividing by the leg keeps the speed at totalSpeed. Example: up
		// 0.4 at level 2 becomes 0.2, leg about 1.02, and totalSpeed 4 gives right 3.92 and up
		// 0.78.
		float up = UnityEngine.Random.Range(-0.5f, 0.5f);
		if (transform.position.y <= middleY) {
			up = Mathf.Abs(up);
		} else {
			up = - Mathf.Abs(up);
		}
		up /= speedLevel;
		float flyLeg = Mathf.Sqrt ((up * up) + 1);
		if(faceRight == true) {
			speedToRight = totalSpeed  / flyLeg;
		} else {
			speedToRight = -totalSpeed / flyLeg;
		}
		speedToUp = totalSpeed * up / flyLeg;
		// Re-arming the fly timer ends a perch approach that never reached its perch, so the bird
		// returns to the normal fly and idle cycle.
		if (goingToIdle) {
			willFlyTime = Random.Range (willFlyTimeMin, willFlyTimeMax);
			goingToIdle = false;
		}
    }

	//360度矢量角
	private float Angle360(Vector3 from, Vector3 to)  
	{  
		// Vector3.Angle is unsigned (0 to 180), so the sign comes from the quadrant of the
		// velocity. Example: to = (1, 1) gives 45, and (-1, 1) gives -45.
		if(to.x > 0){
			if (to.y < 0) {
				return -Vector3.Angle(from,	to);  
			} else {
				return Vector3.Angle(from,	to);  
			}
		} else {
			if (to.y < 0) {
				return Vector3.Angle(from,	to);  
			} else {
				return -Vector3.Angle(from,	to);  
			}
		}
	}


	/// <summary>
	/// The score is the base score plus the integer part of speedLevel plus y/4 truncated toward
	/// zero. Example: base 18, level 4.6 and y 9 give 18 + 4 + 2 = 24.
	/// </summary>
	public int GetBirdScore(){
		int finalScore = birdScore;
		finalScore += (int)speedLevel;
		finalScore += (int)(transform.position.y/4f);
		return finalScore;
	}

	public bool GetFaceRight(){
		return faceRight;
	}

	/// <summary>
	/// Returns the target horizontal speed; GetSpeedRight returns the current one.
	/// </summary>
	public float GetSpeed(){
		return speedToRight;
	}

	public BirdType GetBirdType(){		
		return birdType;
	}

	public float GetSpeedRight(){
		return speedRight;
	}

	public float GetBirdMass (){
		return mass;
	}

	/// <summary>
	/// Shifts every sorting order by 8 times num so each bird gets its own band of layers. The
	/// first loop sees only active renderers, since GetComponentsInChildren skips inactive ones by
	/// default; the second applies the same shift to the listed eye renderers.
	/// </summary>
	public virtual void ResetSpriteOrderNum (int num){
		SpriteRenderer[] all = GetComponentsInChildren<SpriteRenderer> ();
		for (int i=0;i<all.Length;i++) {
			SpriteRenderer render = all [i];
			render.sortingOrder = render.sortingOrder + 8 * num;
		}
		for (int j = 0; j < dangerSpriteEyes.Length; j++) {
			SpriteRenderer render = dangerSpriteEyes [j];
			render.sortingOrder = render.sortingOrder + 8 * num;
		}
	}
}
