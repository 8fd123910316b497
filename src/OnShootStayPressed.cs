/*
 * Turns a press and drag on a UI rectangle into aiming and firing for the player's archer. The
 * pointer handlers only record the latest rect-local pointer position and the pressed flag.
 * FixedUpdate reads them each physics step and measures the drag's elevation from a fixed centre
 * point. From that it drives the camera offset, the aim drawn by arrowManager and the on-screen
 * direction arrow. A release above the 10-degree threshold fires through arrowManager.GoToShoot
 * and starts a 0.5 s frozen period in which aiming is ignored. Every entry point returns early
 * while the current game mode's manager disallows control.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnShootStayPressed : MonoBehaviour  , IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler  {
  /// <summary>
  /// True between an accepted press inside the rect and its release, exit or idle timeout.
  /// OnPointerDown ignores new presses while it is set.
  /// </summary>
  private  bool isDown;
  public  RectTransform basePointer;
  public  ArrowManager arrowManager;
  /// <summary>
  /// Latest pointer position in the rect's local space, written by press, drag and release and read
  /// each FixedUpdate.
  /// </summary>
  private  Vector2 lastPressPointer;
  /// <summary>
  /// Fixed origin of the aim vector: the drag is measured as lastPressPointer minus this point.
  /// </summary>
  private  Vector2 centerPressPointer;
  /// <summary>
  /// Countdown, in seconds, for a press held exactly on the centre. It is reset to 0.5 only when it
  /// runs out, so it keeps any remainder across later presses.
  /// </summary>
  private float downTime = 0.5f;
  private CameraMove cameraMove;
  /// <summary>
  /// Seconds left after a shot during which aiming is ignored and release or exit only clear
  /// isDown.
  /// </summary>
  private  float frozenTime;
  public RectTransform moveArrow;
  private  RectTransform rect;
	// Use this for initialization
	void Awake () {
     cameraMove = Camera.main.GetComponent<CameraMove>();
    // Read once here, so moving basePointer later does not move the aim origin.
    centerPressPointer = this.basePointer.anchoredPosition;
    rect = GetComponent<RectTransform>();
	}

	void FixedUpdate () {
    // Challenge mode takes its control flag from ChallengeManager and every other mode from
    // GameUIManager. The same gate opens each handler.
    if (GameModel.Challenge.Equals(GameParam.gameModel)) {
        if (!ChallengeManager.instance.canControl)
        {
            return;
        }
    }
    else {
        if (!GameUIManager.instance.canControl)
        {
            return;
        }
    }
    // While frozen, the aim is neither updated nor cleared. The UI is unhidden here only if the
    // countdown ends with no press held.
    if (frozenTime > 0)
    {
            frozenTime -= Time.deltaTime;  
            if (frozenTime <= 0 && !this.isDown)
            {
                GameUIManager.instance.needHidden = false;
            }
            return;
            
    }
    if (this.isDown)
    {
      // A pointer sitting exactly on the centre has no direction, so it goes to the idle timeout
      // instead of being aimed.
      if (this.lastPressPointer != this.centerPressPointer)
      {
        float offsetX = this.lastPressPointer.x - this.centerPressPointer.x;

        // Angle360 gives the elevation above the horizontal whichever side the drag is on. A drag
        // of (30, 30) or (-30, 30) gives 45, and (30, -30) gives -45.
        float resAngle360 = Angle360(new Vector3(this.lastPressPointer.x - this.centerPressPointer.x, this.lastPressPointer.y - this.centerPressPointer.y, 0));
                // Only drags more than 10 degrees above horizontal aim. Flatter or downward drags
                // cancel the aim and centre the camera.
                if (resAngle360 > 10)
                {
                    this.cameraMove.SetOffset(this.lastPressPointer.x
                        - this.centerPressPointer.x, this.lastPressPointer.y
                        - this.centerPressPointer.y);
                    this.arrowManager.NewDrawThink(new Vector3(this.lastPressPointer.x, this.lastPressPointer.y, 0), new Vector3(this.centerPressPointer.x, this.centerPressPointer.y, 0));
                    GameUIManager.instance.needHidden = true;
                    if (!this.moveArrow.gameObject.activeSelf)
                    {
                        this.moveArrow.gameObject.SetActive(true);
                    }
                    // The arrow is mirrored by side: at 45 degrees a rightward drag rotates it -45
                    // and a leftward one +45. A drag straight up (offsetX 0) leaves it unrotated.
                    if (offsetX > 0)
                    {
                        this.moveArrow.localRotation = Quaternion.Euler(0, 0, resAngle360 - 90);
                    }
                    else if (offsetX < 0)
                    {
                        this.moveArrow.localRotation = Quaternion.Euler(0, 0, 90 - resAngle360);
                    }
                    else
                    {
                        this.moveArrow.localRotation = Quaternion.Euler(0, 0, 0);
                    }
                }
                else {
                    // A flat drag undoes the aim: the character goes back to state 0, the drawn
                    // path is cleared and the camera is recentred.
                    this.cameraMove.SetOffset(0, 0);
                    this.arrowManager.peopleAction.SetState(0);
                    this.arrowManager.CleanPath();
                    GameUIManager.instance.needHidden = false;
                    if (this.moveArrow.gameObject.activeSelf)
                    {
                        this.moveArrow.gameObject.SetActive(false);
                    }
                }
      }
      else
      {
        // After 0.5 s held on the centre, the press is dropped as if released without firing, and
        // Reset recentres the camera a second later.
        downTime -= Time.deltaTime;
        if (this.downTime <= 0)
        {

            StartCoroutine(this.Reset());
            this.isDown = false;
            this.downTime = 0.5f;
            this.moveArrow.gameObject.SetActive(false);
        }
      }
      }
   
  }

  /// <summary>
  /// Returns the signed elevation of the vector in degrees, from -90 to 90, measured from the
  /// horizontal axis on the vector's own side. For example, (-1, 1) gives 45 and (0, 1) gives 90.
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
    /// <summary>
    /// Only refreshes the stored position, and only while the pointer is inside the rect. A drag
    /// outside keeps the last inside point.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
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
        var localPointerPosition = new Vector2();
        var isRectTransformHit = RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rect, eventData.position, eventData.enterEventCamera, out localPointerPosition);
        if (isRectTransformHit)
        {
            this.lastPressPointer = localPointerPosition;
        }

    }

    /// <summary>
    /// A press only starts aiming if its position maps into the rect. It does not touch the camera;
    /// FixedUpdate does that on the next step.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (this.isDown)
        {
            return;
        }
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
        var localPointerPosition = new Vector2();
        var isRectTransformHit = RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rect, eventData.position, eventData.enterEventCamera, out localPointerPosition);
        if (isRectTransformHit)
        {
            this.lastPressPointer = localPointerPosition;
            this.isDown = true;
        }
    }
       
    /// <summary>
    /// Uses the release position when it lies in the rect, else the last stored one. Outside the
    /// frozen period it always hides the arrow, ends the aim and clears isDown.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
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
        // A release during the frozen period only clears isDown and leaves the camera and UI to
        // FixedUpdate and Reset.
        if(frozenTime > 0)
        {
            this.isDown = false;
            return;
        }
        if (this.isDown)
        {
                var localPointerPosition = new Vector2();
                var isRectTransformHit = RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rect, eventData.position, eventData.enterEventCamera, out localPointerPosition);
                if (isRectTransformHit)
                {
                    this.lastPressPointer = localPointerPosition;
                }
                // Release repeats the 10-degree test with the final pointer position. Releasing
                // flat or on the centre fires nothing and centres the camera.
                if (this.lastPressPointer != this.centerPressPointer)
                {
                    var resAngle360 = Angle360(new Vector3(this.lastPressPointer.x - this.centerPressPointer.x, this.lastPressPointer.y - this.centerPressPointer.y, 0));
                    if (resAngle360 > 10)
                    {
                        // Fires with the same two points NewDrawThink used for the drawn aim, so
                        // the shot follows the last displayed path.
                        this.arrowManager.GoToShoot(new Vector3(this.lastPressPointer.x, this.lastPressPointer.y, 0)
                        ,
                         new Vector3(this.centerPressPointer.x, this.centerPressPointer.y, 0));
                        // Setting frozenTime here also makes the following check skip the camera
                        // reset, so the camera keeps its offset until Reset or the countdown.
                        this.frozenTime = 0.5f;
                        StartCoroutine(this.Reset());
                    }
                }
                // A release that fires nothing undoes the aim, as a flat drag does.
                if (this.frozenTime <= 0)
                {
                    this.cameraMove.SetOffset(0, 0);
                    GameUIManager.instance.needHidden = false;
                }

        }
        else {
            GameUIManager.instance.needHidden = false;
        }
        this.moveArrow.gameObject.SetActive(false);
        this.arrowManager.EndToShoot();
        this.isDown = false;
    }
    /// <summary>
    /// Leaving the rect ends the aim like a release but never fires. During the frozen period it
    /// only clears isDown.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData) {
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
        if (frozenTime > 0)
        {
            this.isDown = false;
                return;
        }
        this.arrowManager.EndToShoot();
        GameUIManager.instance.needHidden = false;
        this.cameraMove.SetOffset(0, 0);
        this.isDown = false;
    }

    /// <summary>
    /// Runs one second after a shot or idle timeout and recentres only if no new press began and
    /// the frozen period is over.
    /// </summary>
    System.Collections.IEnumerator Reset()
    {
        yield return new WaitForSeconds(1);
        if (frozenTime <= 0 && !isDown)
        {
            this.frozenTime = 0;
            this.cameraMove.SetOffset(0, 0);
            GameUIManager.instance.needHidden = false;
        }
    }

    
}
