/*
 * One arrow card in the shop. InitLang fills localized labels and stats for arrowId, and
 * InitDataStatus tints the card and toggles its badges from GameParam.userInfo. ChangeArrow either
 * equips an owned arrow locally or hands off to Shop to buy it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopArrowItem : MonoBehaviour
{
    public int arrowId;
    public Text name;
    public Text power;
    public Text mingjie;
    public Text jzd;
    public GameObject usingObj;
    public GameObject needBuyObj;
    public Image[] images;

    public void  InitLang() {
        long id=this.arrowId;
    	power.text = LangUtil.GetValue(LangKey.Power)+" : + "+CommUtil.AddPowerByGong(id);
    	mingjie.text = LangUtil.GetValue(LangKey.Agile)+" : + "+CommUtil.AddWalkSpeedByGong(id);
    	name.text = CommUtil.GetNameByGong(id);
        // The accuracy value is multiplied by 40 and shown as a percentage, so a value of 2 shows
        // as "+80%".
        jzd.text=LangUtil.GetValue(LangKey.Accuracy)+" : + "+(CommUtil.GetJzdByGong(id)*40)+"%";
        needBuyObj.GetComponentInChildren<Text>().text=LangUtil.GetValue(LangKey.NeedBuy);
        usingObj.GetComponentInChildren<Text>().text=LangUtil.GetValue(LangKey.InUsing);
        this.InitDataStatus();
    }

    public void  InitDataStatus() {
        long id=this.arrowId;
        // There are three states. Equipped shows full colour and the in-use badge; not owned shows
        // grey 0.6 and the need-buy badge; owned but unequipped shows 0.7 grey at 0.7 alpha and no
        // badge.
        if(GameParam.userInfo.lastUseArrowId==id){
            usingObj.SetActive(true);
            needBuyObj.SetActive(false);
            for(int i=0;i<this.images.Length;i++){
                this.images[i].color=new Color(1f,1f,1f);
            }
        }else if(!CommUtil.CheckBitValue(GameParam.userInfo.buyArrowFlg,this.arrowId)){
            for(int i=0;i<this.images.Length;i++){
                this.images[i].color=new Color(0.6f,0.6f,0.6f);
            }
            needBuyObj.SetActive(true);
            usingObj.SetActive(false);
        }else{
            for(int i=0;i<this.images.Length;i++){
                this.images[i].color=new Color(0.7f,0.7f,0.7f,0.7f);
            }
            needBuyObj.SetActive(false);
            usingObj.SetActive(false);
        }
    }

    public void ChangeArrow() {
        long id=this.arrowId;
        if (GameParam.userInfo.lastUseArrowId== id)
        {
            return;
        }
        if(CommUtil.CheckBitValue(GameParam.userInfo.buyArrowFlg,this.arrowId)){
            // Only the local user record changes here. Shop.InitArrowData then refreshes the cards
            // so the badges follow the change.
            GameParam.userInfo.lastUseArrowId=id;
            Shop.instance.InitArrowData();
        }else{
            Shop.instance.BuyArrowDetail(id);
        }
    }
}
