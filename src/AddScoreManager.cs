/*
 * Shows floating "+N" score popups at world positions and passes each shown score to
 * GameUIManager. Two independent slots, scoreEntity and scoreEntity2, each with a child text copy,
 * let two popups be visible at once. ShowScore and ShowScore2 place, size, colour and activate
 * their slot and reset its 0.8 s timer. FixedUpdate then moves each active slot and hides it when
 * its timer runs out.
 */
using UnityEngine;

public class AddScoreManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static AddScoreManager instance;
    public GameObject scoreEntity;
    public GameObject scoreChildEntity;
    public GameObject scoreEntity2;
    public GameObject scoreChildEntity2;

    /// <summary>
    /// Seconds left before slot 1 hides. Every ShowScore call resets it to 0.8, so a new score
    /// restarts the countdown and moves the popup to the new spot.
    /// </summary>
    private float scoreTime1 = 0.8f;
    private float scoreTime2 = 0.8f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        this.scoreEntity.GetComponent<MeshRenderer>().sortingLayerName=SortingLayer.Bird;
        this.scoreChildEntity.GetComponent<MeshRenderer>().sortingLayerName=SortingLayer.Bird;
        // Order -1 draws each child text behind its parent on the same Bird layer.
        this.scoreChildEntity.GetComponent<MeshRenderer>().sortingOrder=-1;
        this.scoreEntity2.GetComponent<MeshRenderer>().sortingLayerName=SortingLayer.Bird;
        this.scoreChildEntity2.GetComponent<MeshRenderer>().sortingLayerName=SortingLayer.Bird;
        this.scoreChildEntity2.GetComponent<MeshRenderer>().sortingOrder=-1;
    }

    public void ShowScore(Vector3 pos, int num)
    {
        // Returning here also skips GameUIManager.AddScore. In LimitFast mode, and in Challenge
        // levels whose ifShowScore is false, this call adds no score at all.
        if (GameModel.LimitFast.Equals(GameParam.gameModel))
        {
            return;
        }
        if (GameModel.Challenge.Equals(GameParam.gameModel) && !GameParam.chapLevel.ifShowScore)
        {
            return;
        }
        this.scoreEntity.transform.position = pos;
        // Scale grows with the score and is capped at 2.5. For example, num 10 gives 1.0, num 30
        // gives 3.0 which is cut to 2.5, and num 0 gives scale 0.
        float scoreSize = num / 10.0f;
        if (scoreSize>2.5f) {
            scoreSize=2.5f;
        }
        this.scoreEntity.transform.localScale=new Vector3(scoreSize,scoreSize,scoreSize);
        this.scoreEntity.GetComponent<TextMesh>().text = "+" + num;
        // Green falls from 1 to 0 as num goes from 5 to 25, then is clamped. Num 5 or less gives
        // yellow (1,1,0), num 15 gives orange (1,0.5,0), and num 25 or more gives red.
        float colorG=(25-num)/20.0f;
        if (colorG>1){
            colorG=1;
        }
        if (colorG < 0)
        {
            colorG =0.0f;
        }
        this.scoreEntity.GetComponent<TextMesh>().color=new Color(1,colorG,0);
        this.scoreChildEntity.GetComponent<TextMesh>().text = "+" + num;
        this.scoreTime1 = 0.8f;
        GameUIManager.instance.AddScore(num);
        this.scoreEntity.SetActive(true);
    }


    public void ShowScore2(Vector3 pos, int num)
    {
        if (GameModel.LimitFast.Equals(GameParam.gameModel))
        {
            return;
        }
        if (GameModel.Challenge.Equals(GameParam.gameModel) && !GameParam.chapLevel.ifShowScore)
        {
            return;
        }
        this.scoreEntity2.transform.position = pos;
        float scoreSize = num / 10.0f;
        if (scoreSize>2.5f) {
            scoreSize=2.5f;
        }
        this.scoreEntity2.transform.localScale=new Vector3(scoreSize,scoreSize,scoreSize);
        this.scoreEntity2.GetComponent<TextMesh>().text = "+" + num;
        float colorG=(25-num)/20.0f;
        if (colorG>1){
            colorG=1;
        }
        if (colorG < 0)
        {
            colorG =0.0f;
        }
        this.scoreEntity2.GetComponent<TextMesh>().color=new Color(1,colorG,0);
        this.scoreChildEntity2.GetComponent<TextMesh>().text = "+" + num;
        this.scoreTime2 = 0.8f;
        GameUIManager.instance.AddScore(num);
        this.scoreEntity2.SetActive(true);
    }


    void FixedUpdate()
    {
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep. Slot 1 sinks at 1
        // unit per second and slot 2 below rises at the same rate; each hides when its 0.8 s runs
        // out.
        if(this.scoreEntity.activeSelf&&this.scoreTime1>0){
            this.scoreEntity.transform.position-=new Vector3(0,1.0f*Time.deltaTime,0);
            this.scoreTime1-=Time.deltaTime;
            if(this.scoreTime1<=0f){
                this.scoreEntity.SetActive(false);
            }
        }

        if(this.scoreEntity2.activeSelf&&this.scoreTime2>0){
            this.scoreEntity2.transform.position+=new Vector3(0,1.0f*Time.deltaTime,0);
            this.scoreTime2-=Time.deltaTime;
            if(this.scoreTime2<=0f){
                this.scoreEntity2.SetActive(false);
            }
        }
    }
}
