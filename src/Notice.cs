/*
 * Scrolling notice line. ShowMsg sets and measures the text, and FixedUpdate moves it left 40
 * units a second, back to x 0 after it travels totalWidth. A null message hides the notice, and
 * nothing moves before the first message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notice : MonoBehaviour
{
    
    public static Notice instance;
    public Text msgText;
    private float width;
    private float totalWidth;
    private RectTransform textTran;

    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
        this.textTran = this.msgText.transform.GetComponent<RectTransform>();
    }

    public void ShowMsg(string text)
    {
        if (null != text)
        {
            this.msgText.text = text;
            width = this.msgText.preferredWidth;
            // sizeDelta.x 300 plus preferred width 500 gives 800, so the text restarts every 20
            // seconds.
            totalWidth = this.textTran.sizeDelta.x + width;
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
    
    void FixedUpdate()
    {
        if (width > 0)
        {
            this.textTran.anchoredPosition -= Time.deltaTime * new Vector2(40, 0);
            if (this.textTran.anchoredPosition.x < -totalWidth)
            {
                this.textTran.anchoredPosition = new Vector2(0, 0);
            }
        }
    }
}
