/*
 * Player profile window. OpenUser fills it from GameParam.userInfo and shows it over the
 * BackGroundFront backdrop, and ModifyNickName swaps the name label for an input field. CloseUser
 * either closes at once or, when a new nickname was typed, trims it and posts it to the server
 * through UpdateUser, which closes the window after the reply. A successful update writes the name
 * into the user record, this window and the HomeManager name label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class User :HomeApi
{
    public static User instance;
    public BackGroundFront backGroundFront;
    public GameObject sureBtn;

    public Text gameId;
    public Text nickName;
    public Text levelName;
    public Text jifen;
    public Text goldNum;
    public Text zongBird;
    public Text zongTime;
    public Text zongArrow;
    public Text zhouBird;   
	public Text zhouTime;  
	public Text zhouArrow; 
    public GameObject nickNameInput;
    public GameObject nickNameButton;
    
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void  InitData() {
        this.nickName.text=GameParam.userInfo.nickname;
        DengjiEntity dengji=DengjiUtil.getDengji(GameParam.userInfo.levelScore);
        this.levelName.text=DengjiUtil.getLangName(GameParam.userInfo.levelScore);
        this.levelName.color=dengji.dengjiColor;
        this.jifen.text=GameParam.userInfo.levelScore+"";
        this.goldNum.text=GameParam.userInfo.goldNum+"";
        gameId.text="ID:"+GameParam.userInfo.gameId;
	    // Bird scores are stored as seconds and shown as minutes'seconds", so 125 gives 2'5". A
	    // score of zero or less shows "-", and the other five scores follow the same rule.
	    if(GameParam.userInfo.birdScore>0){
	    	long m=GameParam.userInfo.birdScore/60;
			long s=GameParam.userInfo.birdScore%60;
			zongBird.text=m+"'"+s+"\"";
        }else{
        	zongBird.text="-";
        }
        if(GameParam.userInfo.timeScore>0){
			zongTime.text=GameParam.userInfo.timeScore+"";
        }else{
        	zongTime.text="-";
        }
        if(GameParam.userInfo.arrowScore>0){
			zongArrow.text=GameParam.userInfo.arrowScore+"";
        }else{
        	zongArrow.text="-";
        }
        if(GameParam.userInfo.weekBirdScore>0){
			long m=GameParam.userInfo.weekBirdScore/60;
			long s=GameParam.userInfo.weekBirdScore%60;
			zhouBird.text=m+"'"+s+"\"";
        }else{
        	zhouBird.text="-";
        }
        if(GameParam.userInfo.weekTimeScore>0){
			zhouTime.text=GameParam.userInfo.weekTimeScore+"";
        }else{
        	zhouTime.text="-";
        }
        if(GameParam.userInfo.weekArrowScore>0){
			zhouArrow.text=GameParam.userInfo.weekArrowScore+"";
        }else{
        	zhouArrow.text="-";
        }
    }

    public void OpenUser()
    {
        // WorkOff clears HomeManager.canGo while its connecting or failure screen is up, so the
        // window cannot open then.
        if (!HomeManager.instance.canGo)
        {
            return;
        } 
        this.InitData();
        this.nickNameInput.SetActive(false);
        this.nickNameInput.GetComponent<InputField>().text = string.Empty;
        this.nickNameButton.SetActive(true);
        this.nickName.gameObject.SetActive(true);
        gameObject.SetActive(true);
        backGroundFront.ShowBackGround(this);
        this.sureBtn.SetActive(false);
        HomeManager.instance.PlayBtnSound();
    }

    public void CloseUser()
    {
       if (this.nickNameInput.gameObject.activeSelf)
        {
            string nickStr = this.nickNameInput.GetComponent<InputField>().text;
            // An empty input closes the window without sending a request. Otherwise the coroutine
            // takes over closing the window, hence the early return.
            if (!string.Empty.Equals(nickStr))
            {
                nickStr=GetSubString(nickStr,14);
                StartCoroutine(this.UpdateUser(nickStr));
                return;
            }
        } 
        gameObject.SetActive(false);
        BackGroundFront.instance.HideBackGround();
    }

    /// <summary>
    /// Hides only this window and leaves the backdrop as it is, unlike CloseUser.
    /// </summary>
    public override void CloseWindow() {
        this.gameObject.SetActive(false);
    }

    public void ModifyNickName()
    {
        this.nickNameInput.SetActive(true);
        this.nickNameButton.SetActive(false);
        this.nickName.gameObject.SetActive(false);
        this.sureBtn.SetActive(true);
    }

    /// <summary>
    /// Truncates by display width. Characters in U+4E00 to U+9FA5 count 2 and all others count 1,
    /// and the string is cut before the first character that would pass length. With length 14,
    /// seven such characters fit exactly and an eighth is dropped; "abc" comes back whole.
    /// </summary>
    private string GetSubString(string str,int length){
        int strLength=0;
        int count=0;
        for (int i=0;i<str.Length;i++){
            if (Regex.IsMatch(str.Substring(i,1),"[\\u4e00-\\u9fa5]+")){
                strLength+=2;
            }else{
                strLength++;
            }
            if (strLength <= length){
                count++;
            }
            if (strLength > length){
                return str.Substring(0,count);
            }
        }
        return str;
    }

    private IEnumerator UpdateUser(string newNick){
        WWWForm form=new WWWForm();
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        postMap.Add("uid", GameParam.userInfo.userId+"");
        postMap.Add("nickName", newNick);
        // data is serialized before appKey is added. As a result, appKey enters only the signature
        // built from the full map, not the posted data.
        string data=HttpUtil.PostMap2Data(postMap);
        postMap.Add("appKey", Constants.AppKey);
        string sign=HttpUtil.BuildSign(postMap);
        form.AddField("data",data);
        form.AddField("sign",sign);
        WWW postData=new WWW(Constants.UrlServer+"/account/updateUser.do",form);
        yield return postData;
        // On a network error or a non-200 code the nickname stays unchanged, but the window still
        // closes below.
        if (postData.error != null){
        }else{
            Result<bool> dataResult=JsonUtility.FromJson<Result<bool>>(postData.text);
            if (dataResult.code == 200){
                GameParam.userInfo.nickname=newNick;
                this.nickName.text=newNick;
                HomeManager.instance.myName.text=newNick;
            }
        }
        this.gameObject.SetActive(false);
        BackGroundFront.instance.HideBackGround();
    }
}
