/*
 * One role card in the shop, built like the arrow card. InitLang shows the role's name, power and
 * agility for roleId. InitDataStatus picks one of three looks from the player's equipped role and
 * the buyRoleFlg bits. ChangeRole equips an owned role or opens its purchase detail in Shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopRoleItem : MonoBehaviour
{
    public int roleId;
    public Text name;
    public Text power;
    public Text mingjie;
    public GameObject usingObj;
    public GameObject needBuyObj;
    public Image[] images;

    public void  InitLang() {
        long id=this.roleId;
        // Role stats are shown as plain values, while arrow cards show their bonuses with a "+".
        power.text=LangUtil.GetValue(LangKey.Power)+" : "+CommUtil.GetPowerByRole(id);
        mingjie.text=LangUtil.GetValue(LangKey.Agile)+" : "+CommUtil.GetWalkSpeedByRole(id);
        name.text=CommUtil.GetNameByRole(id);
        needBuyObj.GetComponentInChildren<Text>().text=LangUtil.GetValue(LangKey.NeedBuy);
        usingObj.GetComponentInChildren<Text>().text=LangUtil.GetValue(LangKey.InUsing);
        this.InitDataStatus();
    }

    public void  InitDataStatus() {
        long id=this.roleId;
        if(GameParam.userInfo.lastUseRoleId==id){
            usingObj.SetActive(true);
            needBuyObj.SetActive(false);
            for(int i=0;i<this.images.Length;i++){
                this.images[i].color=new Color(1f,1f,1f);
            }
            // The CircleImage outside the images array gets the same tint. GetComponentInChildren
            // returns the first one it finds, searching this object and its children.
            this.GetComponentInChildren<CircleImage>().color=new Color(1f,1f,1f);
        }else if(!CommUtil.CheckBitValue(GameParam.userInfo.buyRoleFlg,this.roleId)){ 
            for(int i=0;i<this.images.Length;i++){
                this.images[i].color=new Color(0.6f,0.6f,0.6f);
            }
            this.GetComponentInChildren<CircleImage>().color=new Color(0.6f,0.6f,0.6f);
            needBuyObj.SetActive(true);
            usingObj.SetActive(false);
        }else{
            for(int i=0;i<this.images.Length;i++){
                this.images[i].color=new Color(0.7f,0.7f,0.7f,0.7f);
            }
            this.GetComponentInChildren<CircleImage>().color=new Color(0.7f,0.7f,0.7f,0.7f);
            needBuyObj.SetActive(false);
            usingObj.SetActive(false);
        }
    }

    public void ChangeRole()
    {
        long id=this.roleId;
        // Choosing the equipped role does nothing; otherwise ownership decides between equipping
        // and buying.
        if (GameParam.userInfo.lastUseRoleId == id)
        {
            return;
        }
        if(CommUtil.CheckBitValue(GameParam.userInfo.buyRoleFlg,this.roleId)){
            GameParam.userInfo.lastUseRoleId=id;
            Shop.instance.InitRoleData();
        }else{
            Shop.instance.BuyRoleDetail(id);
        }
    }
}
