/*
 * Drives one archer's aiming and firing. While aiming, NewDrawThink raises a charge toward the
 * archer's power and turns the archer along the vector from f to t. DrawThink places the marker
 * transforms in paths along a simulated arc, and for the local player only, each fixed step
 * threads the line renderer through them while the charge is positive. GoToShoot fires the first
 * ready arrow from the pool SetArrowType builds, so SetArrowType must be called first. Losing
 * control, checked through ChallengeManager or GameUIManager by mode, cancels aiming through
 * Reset.
 */
using UnityEngine;

public class ArrowManager : MonoBehaviour 
{
	//地面方向显示箭头
	private GameObject[] arrows;
	//箭头驱动指针
	public Transform[] paths;
	//人物动作
	public PeopleAction peopleAction;

	//力度
	private float power;

	// 轨迹
	public LineRenderer lineRender;
	/// <summary>
	/// Holds one line point per marker, sized in Awake to match paths.
	/// </summary>
	private Vector3[] lines;

	//射箭人的编号
	private int id;
 
	void Awake()
	{
        lines = new Vector3[paths.Length];
        lineRender.sortingLayerName = Tags.Arrow;
        lineRender.sortingOrder = 4;
    }
 
	void FixedUpdate()
	{
		// Challenge mode reads its control flag from ChallengeManager and other modes from
		// GameUIManager; without control, a state above 0 is cancelled and nothing is drawn this
		// step.
		if(!GameModel.Challenge.Equals(GameParam.gameModel))
		{
			if(!GameUIManager.instance.canControl)
			{
				if(peopleAction.GetState() > 0)
				{
					Reset();
				}
				return;
			}
		}
		else
		{
			if(!ChallengeManager.instance.canControl)
			{
				if(peopleAction.GetState() > 0)
				{
					Reset();
				}
				return;
			}
		}
		if(peopleAction.isMe)
		{
			if (power > 0) 
			{
            	for (int i = 0; i < lines.Length; i++) 
				{
                	lines[i] = paths[i].position;
				}
            	lineRender.SetPositions(lines);
            	if (!lineRender.gameObject.activeSelf) 
					lineRender.gameObject.SetActive(true);
        	} 
			else 
			{
            	if (lineRender.gameObject.activeSelf) 
					lineRender.gameObject.SetActive(false);
        	}
		}      
	}
 
	//开始射箭人瞄准
    public void ReadyToShoot(Vector3 t, Vector3 f) {
        peopleAction.SetState(2);
        // Charging starts at half the archer's power.
        power = peopleAction.power / 2;
        NewDrawThink(t, f);
    }
    // 结束射箭人瞄准
    public void EndToShoot() {
        Reset();
    }
    // 射箭
    public void GoToShoot(Vector3 t, Vector3 f) {
        if (peopleAction.GetState() == 2) {
            Shoot(t, f);
            peopleAction.SetState(0);
            // 重置步骤
            Reset();
        }
    }

	//计算力度.
	public void NewDrawThink(Vector3 t, Vector3 f)
	{
		// Covers aiming that begins here without ReadyToShoot, using the same half-power start.
		if(peopleAction.GetState () != 2)
		{
			peopleAction.SetState(2);
			power = peopleAction.power / 2;
		}
		//计算箭头力度		
		if (power < peopleAction.power) {
        	// Each call adds power × Time.deltaTime and then clamps, so with power 10 and one call
        	// per frame the charge rises from 5 to 10 in about 0.5 s.
        	power += peopleAction.power * Time.deltaTime;
        	if (power >= peopleAction.power) {
            	power = peopleAction.power;
        	}
    	}
		float vx = t.x - f.x;
	    float vy = t.y - f.y;
	    // A purely vertical drag, with vx of 0, faces right.
	    if (vx < 0) {
	     	peopleAction.SetTrueFaceRight(false);
	    } else {
	      	peopleAction.SetTrueFaceRight(true);
    	}
        // 计算箭头角度
        float angle = Angle360(new Vector3(vx,vy,0));
        // The arc is drawn only for aims more than 10 degrees above horizontal; flatter or
        // downward aims hide it.
        if (angle>10) {
            float length = Mathf.Sqrt(vx * vx + vy * vy);
			if(length <= 0)
			{
				return;
			}
			// The drag direction is normalised and scaled by the charge, so vx 3, vy 4 and a
			// charge of 10 give xPower 6 and yPower 8.
			float xPower = power * vx/length;
			float yPower = power * vy/length;
            peopleAction.SetRotation(xPower, yPower);
            DrawThink(peopleAction.arrowTop.position, xPower, yPower, 0);
        } else {
            // The charge built up so far is kept for the release.
            float charge = power;
            // CleanPath zeroes a positive charge, so the charge is saved before the call and
            // written back after it.
            CleanPath();
            power = charge;
        }
	}

    // 射箭虚线
    public void DrawThink(Vector3 fromPos, float xPower, float yPower, int id) {
        // Recurses once per marker, and the id parameter rather than the field counts the markers.
        // Each call starts where the previous one ended, with the reduced yPower carried forward,
        // so the markers trace a falling arc.
        if (id >= paths.Length) {
            return;
        }
        Vector3 offset = new Vector3(0, 0, 0);
        // Each marker advances two fixed steps, and gravity is applied to yPower before each
        // displacement.
        for (int i = 0; i < 2; i++) {
            yPower -= Constants.ArrowGravity * Time.fixedDeltaTime;
            offset += new Vector3(Constants.ArrowSpeed * xPower * Time.fixedDeltaTime , Constants.ArrowSpeed * yPower * Time.fixedDeltaTime, 0);
        }
        Vector3 temp = fromPos + offset;
        paths[id].position = temp;
        if (!paths[id].gameObject.activeSelf) {
            paths[id].gameObject.SetActive(true);
        }
        id++;
        DrawThink(temp, xPower, yPower, id);
    }
    // 角度计算
    private float Angle360(Vector3 to) {
        if (to.x > 0) {
            if (to.y < 0) {
                return -Vector3.Angle(new Vector3(1, 0, 0), to);
            } else {
                return Vector3.Angle(new Vector3(1, 0, 0), to);
            }
        } else if (to.y < 0) {
            return -Vector3.Angle(new Vector3(-1, 0, 0), to);
        } else {
            return Vector3.Angle(new Vector3(-1, 0, 0), to);
        }
    }
    // 重置
    private void Reset() {
        CleanPath();
        peopleAction.SetState(0);
    }
 
	//清除虚线
    public void CleanPath() {
        // Does nothing when the charge is not positive; otherwise markers return to the local
        // origin and are hidden with the line.
        if (power > 0) {
            for (int i = 0; i < paths.Length; i++) {
                paths[i].localPosition = new Vector3(0,0,0);
                paths[i].gameObject.SetActive(false);
			}
			lineRender.gameObject.SetActive(false);
			power = 0;
		}
	}
	
	//射箭
	private void Shoot(Vector3 t, Vector3 f)
	{
		// Fires the first pooled arrow whose CanActive is true; if none is ready, no shot is made
		// and no counter changes. The field id is passed and then incremented, so each shot gets
		// its own number.
		for (int i = 0; i < arrows.Length; i++) 
		{
			if(arrows[i].GetComponent<ArrowShoot>().CanActive())
			{
				peopleAction.StopLagongSound();
				arrows[i].GetComponent<ArrowShoot>().Shoot(f, t, power, peopleAction.arrowTop.position, peopleAction.jzd, id++);
				if(GameModel.Challenge.Equals(GameParam.gameModel))
				{
					ChallengeManager.instance.ArrowDrop();
				}
				else
				{	
					GameUIManager.instance.ResetArrowNum(1);
				}
				break;
			}
		}
	}
	
	//机器AI射箭
	public void AIShoot(Vector3 target)
	{
		for (int i = 0; i < arrows.Length; i++) 
		{
			if(arrows[i].GetComponent<ArrowShoot>().CanActive())
			{	
				peopleAction.StopLagongSound();
				// The AI shot uses the archer's full power rather than a charge and updates no
				// arrow counter.
				arrows[i].GetComponent<ArrowShoot>().AIShoot(target, peopleAction.power, peopleAction.arrowTop.position, peopleAction.jzd, id++);
				break;
			}
		}
	}

	// 设置射箭轨迹
    public void SetLineRender(long id) {
        Color c = CommUtil.GetShootColor(id);
        lineRender.startColor = c;
        lineRender.endColor = c;
    }
	
	//设置箭种类
	public void SetArrowType(long id, bool isAI)
	{
		string arrowPreName = CommUtil.GetArrowType(id);
		// Each call builds a new pool of five inactive arrows parented to this object.
		arrows = new GameObject[5];
		for (int i = 0; i < 5; i++) 
		{
			GameObject go = PrefabUtil.ProducePrefab(arrowPreName);
			go.transform.parent = transform;
			go.GetComponent<ArrowShoot>().SetIsAI(isAI);
			go.GetComponent<ArrowShoot>().peopleAction = peopleAction;
			go.SetActive(false);
			arrows[i] = go;
		}
	}
	
}
