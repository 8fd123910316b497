/*
 * Update prompt: showing it clears HomeManager.canGo so other home windows will not open, and
 * either answer hides it and sets canGo again; YesGo also opens Constants.AndroidUrl.
 */
using UnityEngine;

public class NeedUpdate : MonoBehaviour
{
    
    public void ShowUpdateInfo()
    {
        gameObject.SetActive(true);
        HomeManager.instance.canGo = false;
    }

    public void NoThanks()
    {
        gameObject.SetActive(false);
        HomeManager.instance.canGo = true;
    }

    public void YesGo()
    {
        gameObject.SetActive(false);
        HomeManager.instance.canGo = true;
        Application.OpenURL(Constants.AndroidUrl);
    }
}
