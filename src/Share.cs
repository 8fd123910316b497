/*
 * Shows a share window with a share link and the player's share gold. When GameParam.isWorkOff is
 * set, the link is just Constants.ShareUrl and the gold shows "0". ClickCopy prepends a localized
 * phrase and copies the result through an Android clipboard helper.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Share : HomeApi
{

	public static Share instance;

	public BackGroundFront backGroundFront;

	public Text myShareGold;

	public Sending sending;

	public InputField inputText;

	private void Awake ()
	{
		if (instance == null) {
			instance = this;
		}
	}

	public void OpenShare ()
	{
		if (!HomeManager.instance.canGo) {
			return;
		}

		if (GameParam.isWorkOff) {
			inputText.text = Constants.ShareUrl;
			myShareGold.text = "0";
		} else {
			// The gameId text is Base64-encoded into the g parameter; for example, gameId 123
			// gives "?g=MTIz".
			byte[] b = System.Text.Encoding.Default.GetBytes (GameParam.userInfo.gameId + string.Empty);
			string readStr = Convert.ToBase64String (b);
			inputText.text = Constants.ShareUrl + "?g=" + readStr;
			myShareGold.text = GameParam.userInfo.shareGold + string.Empty;
		}

		gameObject.SetActive (true);
		backGroundFront.ShowBackGround (this);
		HomeManager.instance.PlayBtnSound ();
	}

	public override void CloseWindow ()
	{
		gameObject.SetActive (false);
	}

	//复制
	public void ClickCopy ()
	{
		string shareText = LangUtil.GetValue (LangKey.ShootBirdIsSoFunny) + inputText.text;
		AndroidJavaObject jo = new AndroidJavaObject ("com.telsazo.shootbird.ClipboardTools");
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jd = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		// Without a current activity, the method returns before copying, so no success message
		// appears.
		if (jd == null) {
			return;
		}
		jo.Call ("copyTextToClipboard", jd, shareText);
		sending.ShowResult (LangUtil.GetValue (LangKey.CopySuccess));
	}

}
