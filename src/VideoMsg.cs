/*
 * Shows a toast message for four seconds. ShowMsg resets the text and backdrop to visible. Update
 * counts down, lowers both alphas by the frame time during the last second, and then hides the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoMsg :MonoBehaviour
{
	public Image backImage;
	public Text text;

    private float time=0; 
    // Update is called once per frame
    void Update () {
    	if(this.time>0){
    		time-=Time.deltaTime;
    		if(this.time<1){
    			text.color=new Color(1f,1f,1f,text.color.a-Time.deltaTime);
    			backImage.color=new Color(1f,1f,1f,backImage.color.a-Time.deltaTime);
    		}
    		if(this.time<=0){
    			this.gameObject.SetActive(false);
    		}
    	}
    }

    public void ShowMsg(string msg) {
      this.text.text=msg;
      this.text.color=new Color(1f,1f,1f,1f);
      this.backImage.color=new Color(1f,1f,1f,0.8f);
      this.time=4f;
      this.gameObject.SetActive(true);
    }
}
