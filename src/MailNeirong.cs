/*
 * One mail row. SetContent stores the full text and date, shows a shortened text, and dims the row
 * if the mail is already read. ShowDetail opens the full text in the Mail panel. On the first read
 * it also flags the mail read here and in GameParam.mailList, dims the row and posts the read to
 * the server. Awake must run before SetContent, since dimming uses the Text and Image arrays it
 * gathers.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using System.Collections.Generic;

public class MailNeirong : MonoBehaviour
{
    public Image mailIcon;
    public Text context;
    public Text time;
    private long id;
    private string conS;
    private string timeS;
    private long isRead;

    Text[] texts;
    Image[] images;

    void Awake()
    {
        texts = this.GetComponentsInChildren<Text>();
        images = this.GetComponentsInChildren<Image>();
    }

    public void SetContent(long isReadL,string contextStr, string timeStr, long idL)
    {
        this.conS = contextStr;
        this.timeS = timeStr;
        this.context.text = GetSubString(contextStr, 20); 
        this.time.text = timeStr;
        this.id = idL;
        this.isRead = isReadL;

        // Dimming is only ever applied, never undone, since isRead only goes from 0 to 1 in this
        // class.
        hasReadStatus();
    }

    private void hasReadStatus()
    {
        // Any positive isRead dims the row. GetComponentsInChildren includes the row's own
        // components, so its own Image is dimmed too.
        if (isRead > 0)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].color = new Color(texts[i].color.r, texts[i].color.g, texts[i].color.b, 0.5f);
            }

            for (int i = 0; i < images.Length; i++)
            {
                images[i].color = new Color(images[i].color.r, images[i].color.g, images[i].color.b, 0.5f);
            }
        }
    }

    /// <summary>
    /// Cuts by display width: characters from U+4E00 to U+9FA5 count 2 and all others 1, and once
    /// the width passes length the kept prefix gets "..". With length 20, ten such characters
    /// (width 20) come back whole, eleven give the first ten plus "..", and 25 ASCII letters give
    /// the first 20 plus "..".
    /// </summary>
    private string GetSubString(string str, int length)
    {
        int strLength = 0, count = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (Regex.IsMatch(str.Substring(i, 1), "[\\u4e00-\\u9fa5]+"))
            {
                strLength += 2;
            }
            else
            {
                strLength++;
            }
            //当前子字符  
            if (strLength <= length)
            {
                count++;
            }
            if (strLength > length)
            {
                return str.Substring(0, count) + "..";
            }
        }
        return str;
    }

    public void ShowDetail()
    {
        Mail.instance.ShowDetail(this.conS, this.timeS);
        // Only the first opening of an unread mail updates state and posts; later taps just show
        // the detail.
        if (this.isRead == 0)
        {
            this.isRead = 1;
            for (int i = 0; i < GameParam.mailList.Count; i++)
            {
                // Stops at the first entry with this id.
                if (GameParam.mailList[i].id == this.id)
                {
                    GameParam.mailList[i].isRead = 1;
                    break;
                }
            }
            hasReadStatus();
            StartCoroutine(SendMailRead());
        }
    }
    
    private IEnumerator SendMailRead()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> postMap = new Dictionary<string, string>();
        postMap.Add("uid", GameParam.userInfo.userId + string.Empty);
        postMap.Add("id", this.id + string.Empty);
        
        string data = HttpUtil.PostMap2Data(postMap);
        // appKey is added after data is built, so it enters the signature only and is not posted.
        postMap.Add("appKey", Constants.AppKey);
        string sign = HttpUtil.BuildSign(postMap);

        form.AddField("data", data);
        form.AddField("sign", sign);

        WWW postData = new WWW(Constants.UrlServer + "/mail/readMail.do", form);
        yield return postData;
        if (postData.error != null)
        {
        }
    }
}
