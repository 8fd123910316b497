/*
 * Paged guide. Each opening marks the guide as seen through PrefsUtil and shows the overlay with
 * only the first picture. ChangePic then hides lastObj and shows the next picture. Past the last
 * one, it calls BackGroundFront.instance.SureHideBackGround instead.
 */
using UnityEngine;

public class NewPlayerRule : HomeApi
{
    public static NewPlayerRule instance;

    public BackGroundFront backGroundFront;
    public GameObject[] pics;
    private int startOrder = 0;
    private GameObject lastObj;

    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
        // The guide closes itself past its last page, so a tap on the overlay leaves it open (see
        // HomeApi).
        selfColseWindow = true;
    }

    public void OpenNewPlayerRule()
    {
        if (!HomeManager.instance.canGo)
        {
            return;
        }
        if (!PrefsUtil.GetFirstLookRule())
        {
            PrefsUtil.SetFirstLookRule();
        }
        gameObject.SetActive(true);
        backGroundFront.ShowBackGround(this);
        HomeManager.instance.PlayBtnSound();
        // Reset on every opening; the loop also hides whichever picture was left showing last
        // time.
        startOrder = 0;
        for (int i = 0; i < pics.Length; i++)
        {
            if (i == startOrder)
            {
                pics[i].SetActive(true);
                lastObj = pics[i];
            }
            else
            {
                pics[i].SetActive(false);
            }
        }
    }

    public override void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void ChangePic()
    {
        startOrder++;
        // With three pictures the third call makes startOrder 3 and ends here, leaving the last
        // picture active; with none, lastObj is null and the first call ends here.
        if (startOrder >= pics.Length)
        {
            BackGroundFront.instance.SureHideBackGround();
            return;
        }
        lastObj.SetActive(false);
        pics[startOrder].SetActive(true);
        lastObj = pics[startOrder];
    }
}
