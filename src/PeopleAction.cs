/*
 * Controls one archer character: its animator state, horizontal walking, facing, aim pose and
 * look. Callers change behaviour through SetState and the facing and rotation setters, and
 * FixedUpdate moves the character only while the animator state is 1. Facing is shown by mirroring
 * localScale x, and the aim rotates shootState and head by the target's elevation minus 30
 * degrees. SetName, SetGongType, SetProperty and ResetOrderNum set up its name, colours, bow
 * sprites, stats and draw order.
 */
using UnityEngine;

public class PeopleAction : MonoBehaviour  {
    public float walkSpeed = 6;
    public float power = 10;
    /// <summary>
    /// Starts from a constant and is only lowered by SetProperty, never raised or reset.
    /// </summary>
    public float jzd = Constants.ArrowDefaultJzd;
    public Transform arrowTop;
    public Transform shootState;
    public Transform head;
    public Transform nameObj;
    public Transform nameShadow;
    public Transform shadowObj;
    public SpriteRenderer[] colorBodys;
    public SpriteRenderer[] gongSprites;
    private Animator anim;
    private bool faceRight = true;
    /// <summary>
    /// Requested walk direction. Walking continues only while it agrees with faceRight.
    /// </summary>
    private bool toRight;
    public int myScore;
    public string myName;
    public bool isMe;
    /// <summary>
    /// First AudioSource on the object, if any. It is played when the state switches to 2 and
    /// stopped by StopLagongSound.
    /// </summary>
    private AudioSource lagong;
    void Awake() {
        this.anim = GetComponent<Animator>();
        var audios = GetComponents<AudioSource>();
        if (audios.Length > 0)
        {
            this.lagong = audios[0];
        }
    }
    void FixedUpdate()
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
        // If the facing has been flipped against the walk direction, for example by an aim call,
        // the walk stops by returning to state 0.
        if (this.anim.GetInteger(Anim.State) == 1)
        {
            if (this.faceRight && this.toRight)
            {
                transform.position += new Vector3(this.walkSpeed * Time.deltaTime, 0, 0);
            }
            else if (!faceRight && !toRight)
            {
                transform.position -= new Vector3(this.walkSpeed * Time.deltaTime, 0, 0);
            }
            else
            {
                this.SetState(0);
            }
        }
    }


    public void SetWalkToX(bool right)
    {

        this.toRight = right;
       this.SetTrueFaceRight(right);
        this.SetState(1);
    }

    public int GetState() {
        return anim.GetInteger(Anim.State);
    }
    
    public bool GetFaceRight()
    {
        return this.faceRight;
    }
    /// <summary>
    /// Acts only on a change, so repeating the same state neither replays the sound nor resets the
    /// pose. States 0 and 1 clear the aim rotation; state 2 plays the lagong sound.
    /// </summary>
    public void SetState(int state) {
        if (this.anim.GetInteger(Anim.State) != state)
        {
            this.anim.SetInteger(Anim.State, state);
            
            if (state == 0)
            {
               
                this.ResetRotation();

            }
            else if (state == 1)
            {
                
                ResetRotation();
            }
            else if (state == 2)
            {
                SoundUtil.Play(this.lagong);
            }
        }
    }
    /// <summary>
    /// Faces toward a world x position: left when it is smaller than this object's x, otherwise
    /// right.
    /// </summary>
    public void SetFaceRight(float arrowToX)
    {
      if (arrowToX < this.transform.position.x)
        {
            if (this.faceRight)
            {
                this.transform.localScale = new Vector3(-1f, 1f, 1f);
                // Child scales are rebuilt from their y value, so any previous x magnitude is
                // replaced by ±y.
                this.nameObj.localScale = new Vector3(-this.nameObj.localScale.y, this.nameObj.localScale.y, this.nameObj.localScale.y);
                this.shadowObj.localScale = new Vector3(-this.shadowObj.localScale.y, this.shadowObj.localScale.y, this.shadowObj.localScale.y);
                this.faceRight = false;
            }
        }
        else
        {
            if (!this.faceRight)
            {
                this.transform.localScale = new Vector3(1f, 1f, 1f);
                this.nameObj.localScale = new Vector3(nameObj.localScale.y, this.nameObj.localScale.y, this.nameObj.localScale.y);
                this.shadowObj.localScale = new Vector3(shadowObj.localScale.y, this.shadowObj.localScale.y, this.shadowObj.localScale.y);
                this.faceRight = true;
            }
        }
    }

    /// <summary>
    /// Same mirroring as SetFaceRight, but the direction is given directly. Nothing changes when
    /// the facing already matches.
    /// </summary>
    public void SetTrueFaceRight(bool faceParam)
    {
        if (!faceParam)
        {
            if (this.faceRight)
            {
                this.transform.localScale = new Vector3(-1f, 1f, 1f);
                this.nameObj.localScale = new Vector3(-this.nameObj.localScale.y, this.nameObj.localScale.y, this.nameObj.localScale.y);
                this.shadowObj.localScale = new Vector3(-this.shadowObj.localScale.y, this.shadowObj.localScale.y, this.shadowObj.localScale.y);
                this.faceRight = false;
            }
        }
        else
        {
            if (!this.faceRight)
            {
                this.transform.localScale = new Vector3(1f, 1f, 1f);
                this.nameObj.localScale = new Vector3(nameObj.localScale.y, this.nameObj.localScale.y, this.nameObj.localScale.y);
                this.shadowObj.localScale = new Vector3(shadowObj.localScale.y, this.shadowObj.localScale.y, this.shadowObj.localScale.y);
                this.faceRight = true;
            }
        }
    }

    /// <summary>
    /// Eases the aim toward the target by a fraction of 20 × deltaTime per call, which is 0.4 with
    /// a 0.02 s step. The head follows only when the pose angle is zero or above.
    /// </summary>
    public void SetRotation(float xPower,float yPower) {
       
        float backAngle;
        if (this.faceRight)
        {
           backAngle= this.Angle360(new Vector3(1, 0, 0), new Vector3(xPower, yPower, 0)) - 30;
        }
        else {
            backAngle = this.Angle360(new Vector3(-1, 0, 0), new Vector3(xPower, yPower, 0)) - 30;
        }
        this.shootState.localRotation = Quaternion.Lerp(this.shootState.localRotation, Quaternion.Euler(0, 0, backAngle),
           20f * Time.deltaTime);
        if (backAngle >= 0)
        {
            this.head.localRotation = Quaternion.Euler(0, 0, backAngle);
        }
    }

    /// <summary>
    /// Snaps the aim at once and turns to face the target's side. A target with x of 0 keeps the
    /// current facing.
    /// </summary>
    public void SetDirectRotation(Vector3 target) {
        if (target.x > 0)
        {
            this.SetTrueFaceRight(true);
        }
        else if (target.x < 0)
        {
            this.SetTrueFaceRight(false);
        }
        float backAngle;
        if (this.faceRight)
        {
            // A target at (1, 1) while facing right gives 45 - 30 = 15 degrees. A flat target
            // gives -30, which rotates shootState but leaves the head where it was.
            backAngle = this.Angle360(new Vector3(1, 0, 0), target) - 30;
        }
        else
        {
            backAngle = this.Angle360(new Vector3(-1, 0, 0), target) - 30;
        }
        this.shootState.localRotation = Quaternion.Euler(0, 0, backAngle);
        if (backAngle >= 0)
        {
            this.head.localRotation = Quaternion.Euler(0, 0, backAngle);
        }
    }
    private void ResetRotation() {
        this.shootState.localRotation = Quaternion.Euler(0, 0, 0);
        this.head.localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Unsigned angle from the facing axis, made negative when the target points downward.
    /// </summary>
    private float Angle360(Vector3 from,Vector3 to) {
        var angle = Vector3.Angle(from, to);
       
        if (to.y < 0)
        {
            return -angle;
        }
        return angle;
    }

    public void SetName(string nameStr,bool isMe,int pid) {
        this.nameObj.GetComponent<MeshRenderer>().sortingLayerName = SortingLayer.People;
        this.nameObj.GetComponent<TextMesh>().text = nameStr;

        this.nameShadow.GetComponent<MeshRenderer>().sortingLayerName = SortingLayer.People;
        // The shadow copy draws at order -1 so it stays behind the name text in the same layer.
        this.nameShadow.GetComponent<MeshRenderer>().sortingOrder = -1;
        this.nameShadow.GetComponent<TextMesh>().text = nameStr;
        
        if (isMe)
        {
            this.nameObj.GetComponent<TextMesh>().color = new Color(0, 1, 0);
        }
        else
        {
            this.nameObj.GetComponent<TextMesh>().color = new Color(1, 0, 0);
        }
        this.myName = nameStr;

        this.isMe = isMe;
        // Player colours apply only for a pid inside ColorBody.colors. Any other pid leaves the
        // body colours unchanged.
        if (pid >= 0 && pid < ColorBody.colors.Length)
        {
            for (int j = 0; j < this.colorBodys.Length; j++)
            {
                this.colorBodys[j].color = ColorBody.colors[pid];
            }
        }
    }

    /// <summary>
    /// Sprites are loaded once per id and cached in PeopleBuildManager's shared dictionaries, so
    /// later characters with the same id reuse them.
    /// </summary>
    public void SetGongType(long id) {
        if (!PeopleBuildManager.instance.gongSprites.ContainsKey(id))
        {
            Sprite gongSprite = Resources.Load(CommUtil.GetGongType(id), typeof(Sprite)) as Sprite;
            PeopleBuildManager.instance.gongSprites.Add(id, gongSprite);
        }
        if (!PeopleBuildManager.instance.jianSprites.ContainsKey(id))
        {
            Sprite jianSprite = Resources.Load(CommUtil.GetArrowSprite(id), typeof(Sprite)) as Sprite;
            PeopleBuildManager.instance.jianSprites.Add(id, jianSprite);
        }
        Sprite targetSprite;
        PeopleBuildManager.instance.gongSprites.TryGetValue(id,out targetSprite);
        for (int j = 0; j < this.gongSprites.Length; j++)
        {
            this.gongSprites[j].sprite = targetSprite;
        }
        Sprite targetJianSprite;
        PeopleBuildManager.instance.jianSprites.TryGetValue(id, out targetJianSprite);
        this.arrowTop.GetComponent<SpriteRenderer>().sprite = targetJianSprite;
    }
    public void SetProperty(long roleId, long arrowId)
    {
        // power and walkSpeed are recomputed from the role each call, but jzd is reduced from its
        // current value, so each call lowers it further, down to 0.
        this.power = CommUtil.GetPowerByRole(roleId);
        this.walkSpeed = CommUtil.GetWalkSpeedByRole(roleId);

        this.power += CommUtil.AddPowerByGong(arrowId);
        this.walkSpeed += CommUtil.AddWalkSpeedByGong(arrowId);
        this.jzd -= CommUtil.GetJzdByGong(arrowId);
        if (this.jzd < 0)
        {
            this.jzd = 0;
        }
    }

    /// <summary>
    /// Shifts every sprite and name renderer by 10 × num. For example, num 2 adds 20. It adds to
    /// the current orders, so calling it twice shifts twice.
    /// </summary>
    public void ResetOrderNum(int num)
    {
        for (int i = 0; i < this.colorBodys.Length; i++)
        {
            this.colorBodys[i].sortingOrder += 10 * num;
        }


        for (int i = 0; i < this.gongSprites.Length; i++)
        {
            this.gongSprites[i].sortingOrder += 10 * num;
        }

        this.arrowTop.GetComponent<SpriteRenderer>().sortingOrder += 10 * num;

        this.nameObj.GetComponent<MeshRenderer>().sortingOrder += 10 * num;

        this.nameShadow.GetComponent<MeshRenderer>().sortingOrder += 10 * num;
    }

    public void StopLagongSound() {
        SoundUtil.Stop(this.lagong);
    }
}
