/*
 * Shows a settings window whose option buttons highlight the language, view size and control mode
 * kept in PrefsUtil. Awake records the first instance in the static field and paints all three
 * button groups. Each Chose method writes the new choice through PrefsUtil and then repaints its
 * group from the PrefsUtil getters, so the highlight follows what was stored rather than which
 * button was pressed. Opening is gated on HomeManager.instance.canGo, and closing only deactivates
 * the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Setting : HomeApi
{

	public static Setting instance;

	public BackGroundFront backGroundFront;

	public GameObject langOp1;

	public GameObject langOp2;

	public GameObject controlOp1;

	public GameObject controlOp2;

	public GameObject controlOp3;

	public GameObject viewOp1;

	public GameObject viewOp2;

	public GameObject viewOp3;

	private void Awake ()
	{
		// Only the first Setting becomes instance; a later one keeps the earlier reference but
		// still paints its own buttons.
		if (instance == null) {
			instance = this;
		}
		// Painting here means the buttons already match the stored prefs before the window is
		// first opened.
		this.InitLanguage ();
		this.InitView ();
		this.InitControlSwitch ();
	}

	public void OpenSetting ()
	{
		// When HomeManager reports canGo as false, nothing happens: no window, no background and
		// no sound.
		if (!HomeManager.instance.canGo) {
			return;
		}
		gameObject.SetActive (true);
		backGroundFront.ShowBackGround (this);
		HomeManager.instance.PlayBtnSound ();
	}

	public override void CloseWindow ()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// The highlighted option gets an image tinted (0.7, 0.7, 0.7, 1) and fully opaque text, while
	/// the others get white images and text at alpha 0.7. The switch outranks the model: On
	/// highlights controlOp3 whatever the model is, and Off highlights controlOp2 for Free and
	/// controlOp1 for any other model.
	/// </summary>
	private void InitControlSwitch ()
	{
		ControlSwitch c = PrefsUtil.GetControlSwitch ();
		if (ControlSwitch.On.Equals (c)) {
			controlOp1.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			controlOp3.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
			controlOp2.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			controlOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			controlOp3.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
			controlOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
		} else {
			ControlModel cm = PrefsUtil.GetControlModel ();
			if (ControlModel.Free.Equals (cm)) {
				controlOp1.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
				controlOp2.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				controlOp3.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
				controlOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
				controlOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
				controlOp3.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			} else {
				controlOp2.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
				controlOp1.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
				controlOp3.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
				controlOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
				controlOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
				controlOp3.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			}
		}

	}

	/// <summary>
	/// English highlights langOp2 and every other language highlights langOp1, using the same tints
	/// as the control buttons.
	/// </summary>
	private void InitLanguage ()
	{
		Language lang = PrefsUtil.GetLanguage ();
		if (Language.English.Equals (lang)) {
			
			this.langOp1.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			this.langOp2.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
			this.langOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			this.langOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
		} else {
			this.langOp2.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			this.langOp1.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
			this.langOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			this.langOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
		}
	}

	/// <summary>
	/// Bigger highlights viewOp2, Biggest highlights viewOp3, and any other value highlights
	/// viewOp1.
	/// </summary>
	private void InitView ()
	{
		View view = PrefsUtil.GetView ();
		if (View.Bigger.Equals (view)) {
			
			this.viewOp1.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			this.viewOp2.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
			this.viewOp3.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			this.viewOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			this.viewOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
			this.viewOp3.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
		} else if (View.Biggest.Equals (view)) {
			this.viewOp1.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			this.viewOp3.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
			this.viewOp2.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			this.viewOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			this.viewOp3.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
			this.viewOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
		} else {
			viewOp2.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			viewOp1.GetComponent<Image> ().color = new Color (0.7f, 0.7f, 0.7f, 1);
			viewOp3.GetComponent<Image> ().color = new Color (1, 1, 1, 0.7f);
			viewOp2.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
			viewOp1.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1f);
			viewOp3.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.7f);
		}
	}

	public void ChoseView (string v)
	{
		// The string goes straight to PrefsUtil, and the repaint then shows whichever view was
		// stored.
		PrefsUtil.ChangeView (v);
		InitView ();
	}

	public void ChoseLanguage (string lang)
	{
		// Comparing against the stored language's enum name skips the write and the text reload
		// when the current language is chosen again.
		if (lang.Equals (PrefsUtil.GetLanguage ().ToString ())) {
			return;
		}
		PrefsUtil.ChangeLanguage (lang);
		InitLanguage ();
		// The reload runs after ChangeLanguage so that it comes after the stored change, and
		// LoadData runs before LoadDataAfter.
		HomeLanguage.instance.LoadData ();
		HomeLanguage.instance.LoadDataAfter ();
	}

	public void ChoseControl (string chos)
	{
		// chos is matched against enum names. "Free" sets Free with the switch Off, "Stay" sets
		// Stay with the switch Off, and any other string sets Stay with the switch On, which
		// InitControlSwitch shows on controlOp3.
		if (ControlModel.Free.ToString ().Equals (chos)) {
			PrefsUtil.ChangeControlModelHome (ControlModel.Free);
			PrefsUtil.ChangeControlSwitch (ControlSwitch.Off);
		} else if (ControlModel.Stay.ToString ().Equals (chos)) {
			PrefsUtil.ChangeControlModelHome (ControlModel.Stay);
			PrefsUtil.ChangeControlSwitch (ControlSwitch.Off);
		} else {
			PrefsUtil.ChangeControlModelHome (ControlModel.Stay);
			PrefsUtil.ChangeControlSwitch (ControlSwitch.On);
		}
		this.InitControlSwitch ();
	}

}
