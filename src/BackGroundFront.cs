/*
 * Shared backdrop shown behind home screen windows; it keeps the HomeApi window that opened it,
 * and hiding it closes that window, hides itself, and sets HomeManager.instance.canGo back to true
 * so another window may open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundFront : MonoBehaviour
{

    public static BackGroundFront instance;

    public HomeApi homeApi;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void ShowBackGround(HomeApi ha)
    {
        homeApi = ha;
        this.gameObject.SetActive(true);
    }

    public void HideBackGround()
    {
        if (homeApi != null)
        {
            // Windows with selfColseWindow set ignore this request and need SureHideBackGround.
            if (homeApi.selfColseWindow)
            {
                return;
            }
            SureHideBackGround();
        }
    }

    public void SureHideBackGround()
    {
        if (homeApi != null)
        {
            homeApi.CloseWindow();
            this.gameObject.SetActive(false);
            HomeManager.instance.canGo = true;
            homeApi = null;
        }
    }
}
