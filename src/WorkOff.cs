/*
 * Connection status panel for the home screen that switches between connecting, failed, connected
 * and offline states. Each state sets HomeManager.canGo, the reconnect button, and the visibility
 * of the online-only objects in workOffHideObjs. The two success paths also clear
 * GameParam.isWorkOff and may show the review prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WorkOff : MonoBehaviour
{
    public Text tip;
    public GameObject[] myBtns;
    public GameObject[] workOffHideObjs;

    public GameObject reConnectBtn;
    public GameObject pinglunObj;

    public void ShowConnecting(){
        this.gameObject.SetActive(true);
        HomeManager.instance.canGo=false;
        this.tip.text=LangUtil.GetValue(LangKey.TryToConnect);
        // While connecting, the panel's own buttons are hidden; ShowConnectFail shows them again.
        for(int i=0;i<myBtns.Length;i++){
            myBtns[i].SetActive(false);
        }
        for(int i=0;i<workOffHideObjs.Length;i++){
            workOffHideObjs[i].SetActive(false);
        }
        this.reConnectBtn.SetActive(true);
    }
    public void ShowConnectFail(){
        this.gameObject.SetActive(true);
        HomeManager.instance.canGo=false;
        this.tip.text=LangUtil.GetValue(LangKey.ConnectException);
        for(int i=0;i<myBtns.Length;i++){
            myBtns[i].SetActive(true);
        }
        for(int i=0;i<workOffHideObjs.Length;i++){
            workOffHideObjs[i].SetActive(false);
        }
        this.reConnectBtn.SetActive(true);
    }
    public void ShowConnectSuccess(){
        for(int i=0;i<workOffHideObjs.Length;i++){
            workOffHideObjs[i].SetActive(true);
        }
        this.reConnectBtn.SetActive(false);
        GameParam.isWorkOff=false;
        HomeManager.instance.canGo=true;
        this.IfShowPinglun();
        this.gameObject.SetActive(false);
    }

    public void ShowWorkOffModel(){
    	for(int i=0;i<workOffHideObjs.Length;i++){
            workOffHideObjs[i].SetActive(false);
        }
        // Offline mode lets the player continue with canGo true. The online-only objects stay
        // hidden and the reconnect button remains available.
        HomeManager.instance.canGo=true;
        this.reConnectBtn.SetActive(true);
        GameParam.isWorkOff=true;
        this.BuildUserInfo();
        this.gameObject.SetActive(false);
    }

    public void HasLoginSuccess(){
    	this.reConnectBtn.SetActive(false);
        GameParam.isWorkOff=false;
        this.IfShowPinglun();
    }

    private void IfShowPinglun(){
        if (!PrefsUtil.GetHasPinglun()) {
            this.pinglunObj.SetActive(true);
        }
    }

    private void BuildUserInfo() {
        // An existing record, such as one loaded from the server, is kept; only a missing one is
        // replaced.
        if (GameParam.userInfo == null)
        {
            UserInfo userinfo=new UserInfo();
            userinfo.nickname="You";
            // Unity's integer Random.Range excludes its upper bound, so roles range from 0 to 5
            // and arrows from 0 to 3.
            userinfo.lastUseRoleId=Random.Range(0,6);
            userinfo.lastUseArrowId=Random.Range(0,4);
            List<MatchRole> matchRoles=new List<MatchRole>();
            // Creates eight NPC opponents named "NPC 1" to "NPC 8", each with its own random role
            // and arrow.
            for (int i = 0; i < 8; i++)
            {
              MatchRole item=new MatchRole();
              item.name="NPC "+(i+1);
              item.lastUseRoleId=Random.Range(0,6);
              item.lastUseArrowId=Random.Range(0,4);
              matchRoles.Add(item);  
            }
            userinfo.matchRoles=matchRoles;
            userinfo.openPlayAd=true;
            userinfo.openPlayAdBetween=2;
            GameParam.userInfo=userinfo;
        }
    }
}
