using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Status popup. ShowSending stays open, and ShowResult closes itself after 2 seconds; a new
/// status drops the close of the one before.
/// </summary>
public class Sending : MonoBehaviour
{
    public GameObject sendingIcon;
    public Text tip;
    public void ShowSending(string msg)
    {
        StopAllCoroutines();
        gameObject.SetActive(true);
        sendingIcon.SetActive(true);
        this.tip.text=msg;
    }
    public void ShowResult(string msg)
    {
        sendingIcon.SetActive(false);
        this.tip.text = msg;
        // Activated before StartCoroutine, because coroutines cannot start on an inactive object.
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(CloseTip());
    }

    private IEnumerator CloseTip()
    {
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }
}
