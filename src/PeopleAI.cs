/*
 * Drives a computer-controlled archer as a timed state machine run from FixedUpdate. While
 * waitTime is positive, the archer only counts down and, when aiming, tracks its target. Once the
 * wait runs out, SelectBirds fills the birds list, a target is picked from it and the draw pose is
 * struck; after a further wait, CountPreTarget leads the bird and arrowManager.AIShoot fires. With
 * no candidates, the archer walks left or right for a random spell instead. isSearchBird stays set
 * after a shot, so later shots reuse the same list until a pick or an abort finds nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeopleAI : MonoBehaviour  {
    /// <summary>
    /// Only set through SetIsAI, and it must be set before Start runs for notAIHiddens to be hidden
    /// and the first random wait to be drawn.
    /// </summary>
    private bool isAI;
    public GameObject[] notAIHiddens;
    /// <summary>
    /// Candidate birds from the last SelectBirds call. Entries are checked again for death before
    /// each pick, since the list can outlive several shots.
    /// </summary>
    public List<Transform> birds = new List<Transform>();
    public PeopleAction peopleAction;
    public ArrowManager arrowManager;
    /// <summary>
    /// Horizontal distance used three ways: candidates must be within it, half of it marks a
    /// preferred target, and a shot is only fired within 1.5 times it.
    /// </summary>
    public float birdPeopleMaxDistance = 22.0f;
    private bool walkToRight;
    private bool isSearchBird;
    private bool isShootingBird;
    /// <summary>
    /// Seconds left before the next decision. Every phase ends by drawing a new random wait.
    /// </summary>
    private float waitTime;
    private Transform targetBird;
    private Vector3 target;
    /// <summary>
    /// Half-width of the random horizontal error CountPreTarget adds to each shot. Zero means no
    /// added error.
    /// </summary>
    private float aiLevel;
    public void SetIsAI(bool isAI,float level) {
        this.isAI = isAI;
        this.aiLevel = level;
    }
    void Start()
    {
        if (isAI)
        {
            for (int i = 0; i < notAIHiddens.Length; i++)
            {
                notAIHiddens[i].SetActive(false);
            }
            waitTime = UnityEngine.Random.Range(0.0f,1.0f);
        }
    }
	// Update is called once per frame
	void FixedUpdate () {

        if (isAI)
        {
            if (GameModel.Challenge.Equals(GameParam.gameModel))
            {
                if (!ChallengeManager.instance.canControl)
                {
                    return;
                }
            }
            else
            {
                if (!GameUIManager.instance.canControl)
                {
                    return;
                }
            }
            // During the wait after picking a target, the archer keeps turning toward the bird
            // each step and smoothly rotates its aim.
            if (this.waitTime > 0)
            {
                this.waitTime -= Time.deltaTime;
                if (this.isShootingBird && targetBird!= null)
                {
                    float xPower = this.targetBird.position.x - this.peopleAction.transform.position.x;
                    float yPower = this.targetBird.position.y - this.peopleAction.transform.position.y;
                    if (xPower < 0)
                    {
                        this.peopleAction.SetTrueFaceRight(false);
                    }
                    else
                    {
                        this.peopleAction.SetTrueFaceRight(true);
                    }
                    float resAngle360 = this.Angle360(new Vector3(xPower , yPower , 0));
                    // A bird that has dropped to 10 degrees or less above the horizontal is
                    // abandoned. Clearing the flags and the wait makes the next step search again
                    // from scratch.
                    if (resAngle360 <= 10)
                    {
                        this.peopleAction.SetState(0);
                        this.waitTime = 0;
                        this.targetBird = null;
                        this.isShootingBird = false;
                        this.isSearchBird = false;
                    }
                    else
                    {
                        this.peopleAction.SetRotation(xPower, yPower);
                    }
                }
                
                return;
            }
            //寻找小鸟
            if (!this.isSearchBird)
            {
                bool isfind = this.SelectBirds();
                if (!isfind)
                {
                    //走到左边还是右边
                    if (this.peopleAction.transform.position.x <= Constants.AIWalkMinX)
                    {
                        this.walkToRight = true;
                    }
                    else if (this.peopleAction.transform.position.x >= Constants.AIWalkMaxX)
                    {
                        this.walkToRight = false;
                    }
                    else
                    {
                     int random = UnityEngine.Random.Range(0, 10);
                        if (random > 7)
                        {
                            this.walkToRight = !this.walkToRight;
                        }
                    }
                    this.peopleAction.SetWalkToX(this.walkToRight);
                    this.waitTime = UnityEngine.Random.Range(1.0f, 2.0f);
                    return;
                }
                else
                {
                    isSearchBird = true;
                }
            }

            //射小鸟
            if (!this.isShootingBird)
            {
                //查找没有飞出去的小鸟
                foreach (Transform bird in birds)
                {
                    if (bird.GetComponent<BaseBird>().isDead)
                    {
                        continue;
                    }
                    if (Mathf.Abs(bird.position.x - this.peopleAction.transform.position.x) < this.birdPeopleMaxDistance/2)
                    {
                        this.targetBird = bird;
                        break;
                    }
                    else if (Mathf.Abs(bird.position.x - this.peopleAction.transform.position.x) < this.birdPeopleMaxDistance){
                        this.targetBird = bird;
                    }
                   
                }
                if (this.targetBird != null)
                {
                    this.isShootingBird = true;
                    this.peopleAction.SetState(2);
                    // target is the offset from archer to bird. The ±3 horizontal jitter only
                    // affects the pose shown during the wait; the real shot is recomputed by
                    // CountPreTarget.
                    this.target = this.targetBird.position - this.peopleAction.transform.position;
                    this.target = new Vector3(this.target.x + UnityEngine.Random.Range(-3f, 3f), target.y,target.z);
                    this.peopleAction.SetDirectRotation(target);
                    this.waitTime = UnityEngine.Random.Range(0.5f, 1.0f);
                }

                else
                {
                    // An empty pick resets both flags, which forces a fresh SelectBirds on the
                    // next decision.
                    this.isShootingBird = false;
                this.isSearchBird = false;
                    this.peopleAction.SetState(0);
                }
            }
            else
            {
                // After the wait, the target is shot only if it is still alive and within 1.5
                // times the range. Otherwise it is dropped without a new wait, so another pick
                // follows next step.
                if (!this.targetBird.GetComponent<BaseBird>().isDead)
                {
                    
                    //没有死亡
                    if (Mathf.Abs(this.targetBird.position.x - this.peopleAction.transform.position.x) < this.birdPeopleMaxDistance * 1.5f)
                    {
                        
                        target = this.CountPreTarget(targetBird, this.peopleAction.transform.position);
                        this.peopleAction.SetDirectRotation(target);
                        // The shot uses the lead-corrected offset. The draw state is then cleared
                        // and a fresh wait spaces out the next shot.
                        arrowManager.AIShoot(target);
                        this.peopleAction.SetState(0);
                        this.waitTime = UnityEngine.Random.Range(0.5f, 1.2f);
                        targetBird = null;
                        this.isShootingBird = false;
                      
                    }
                    else {
                        targetBird = null;
                        this.isShootingBird = false;
                    }
                }
                else {
                    targetBird = null;
                    this.isShootingBird = false;
                }
            }
        }
	}

    /// <summary>
    /// Returns the aim offset from the archer, adjusted for flight time, gravity and bird movement.
    /// If the archer and bird coincide, only the random error is applied.
    /// </summary>
    private Vector3 CountPreTarget(Transform bird, Vector3 myPos)
    {
        //1.求两点之间的距离
        var xa = bird.position.x - myPos.x;
        var ya = (bird.position.y) - (myPos.y);
        var distance = Mathf.Sqrt(xa * xa + ya * ya);
        if (distance > 0)
        {
            //垂直方向速度
            float speedY = this.peopleAction.power * Constants.ArrowSpeed * ya / distance;
            //时间
            float time = ya / speedY;
            //重力产生的偏移
            float gravity = time * Constants.ArrowGravity;
            //加上重力
            ya = ya + gravity;
            //小鸟在飞
            if (!bird.GetComponent<BaseBird>().isIdle)
            {
                // Only a bird that is not idle is led: its speed times the flight time is added to
                // the horizontal aim.
                float xOffset = time * bird.GetComponent<BaseBird>().GetSpeed();
                xa = xa + xOffset;
            }
        }

        xa = xa + UnityEngine.Random.Range(-this.aiLevel, this.aiLevel);
        return new Vector3(xa, ya, 0);


    }

    /// <summary>
    /// Rebuilds birds from the bird3s, bird2s and bird1s pools in that order, skipping inactive,
    /// dead, out-of-range birds and birds less than 18 degrees above the horizontal. count is
    /// shared across the three loops. The first loop stops after one bird, the second once the
    /// total reaches 3 and the third once it reaches 5, so the list holds at most five. It returns
    /// whether any bird was added.
    /// </summary>
    private bool SelectBirds() {
        this.birds = new List<Transform>();
        int count = 0;
        for (int j = 0; j < BirdBuildManager.instance.bird3Num; j++)
        {
            if (BirdBuildManager.instance.bird3s[j].activeSelf)
            {
                if (BirdBuildManager.instance.bird3s[j].GetComponent<BaseBird>().isDead)
                {
                    continue;
                }
                if (Mathf.Abs(BirdBuildManager.instance.bird3s[j].transform.position.x - this.peopleAction.transform.position.x) < this.birdPeopleMaxDistance)
                {
                    var offsetX = BirdBuildManager.instance.bird3s[j].transform.position.x - this.peopleAction.transform.position.x;
                    var offsetY = BirdBuildManager.instance.bird3s[j].transform.position.y - this.peopleAction.transform.position.y;
                    float birdAngle360 = this.Angle360(new Vector3(offsetX, offsetY, 0));
                    if (birdAngle360 < 18f)
                    {
                        continue;
                    }
                    this.birds.Add(BirdBuildManager.instance.bird3s[j].transform);
                    count++;
                    if (count > 0)
                    {
                        break;
                    }
                }

            }
        }


        for (int j = 0; j < BirdBuildManager.instance.bird2Num; j++)
        {
            if (BirdBuildManager.instance.bird2s[j].activeSelf)
            {
                if (BirdBuildManager.instance.bird2s[j].GetComponent<BaseBird>().isDead)
                {
                    continue;
                }
                if (Mathf.Abs(BirdBuildManager.instance.bird2s[j].transform.position.x - this.peopleAction.transform.position.x) < this.birdPeopleMaxDistance)
                {
                    var offsetX = BirdBuildManager.instance.bird2s[j].transform.position.x - this.peopleAction.transform.position.x;
                    var offsetY = BirdBuildManager.instance.bird2s[j].transform.position.y - this.peopleAction.transform.position.y;
                    float birdAngle360 = this.Angle360(new Vector3(offsetX, offsetY, 0));
                    if (birdAngle360 < 18f)
                    {
                        continue;
                    }
                    this.birds.Add(BirdBuildManager.instance.bird2s[j].transform);
                    count++;
                    if (count > 2)
                    {
                        break;
                    }
                }
            }
        }

        for (int j = 0; j < BirdBuildManager.instance.bird1Num; j++)
        {
            if (BirdBuildManager.instance.bird1s[j].activeSelf)
            {
                if (BirdBuildManager.instance.bird1s[j].GetComponent<BaseBird>().isDead)
                {
                    continue;
                }
                if (Mathf.Abs(BirdBuildManager.instance.bird1s[j].transform.position.x - this.peopleAction.transform.position.x) < this.birdPeopleMaxDistance)
                {
                    var offsetX = BirdBuildManager.instance.bird1s[j].transform.position.x - this.peopleAction.transform.position.x;
                    var offsetY = BirdBuildManager.instance.bird1s[j].transform.position.y - this.peopleAction.transform.position.y;
                    float birdAngle360 = this.Angle360(new Vector3(offsetX, offsetY, 0));
                    if (birdAngle360 < 18f)
                    {
                        continue;
                    }
                    this.birds.Add(BirdBuildManager.instance.bird1s[j].transform);
                    count++;
                    if (count > 4)
                    {
                        break;
                    }
                }
            }
        }
        if (count > 0)
        {
            return true;

        }
        return false;
    }


    /// <summary>
    /// Same signed elevation as OnShootStayPressed.Angle360: degrees from -90 to 90, measured from
    /// the horizontal on the vector's side.
    /// </summary>
    private float Angle360(Vector3 to)
    {
        if (to.x > 0)
        {
            if (to.y < 0)
            {
                return -Vector3.Angle(new Vector3(1, 0, 0), to);
            }
            else
            {
                return Vector3.Angle(new Vector3(1, 0, 0), to);
            }
        }
        else
        {
            if (to.y < 0)
            {
                return -Vector3.Angle(new Vector3(-1, 0, 0), to);
            }
            else
            {
                return Vector3.Angle(new Vector3(-1, 0, 0), to);
            }

        }

    }
}
