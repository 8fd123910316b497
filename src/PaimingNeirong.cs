/*
 * One ranking row. SetContent fills rank, name and a score formatted by PaimingValueType, and
 * tints the player's own row. Hidden and Show toggle the row's graphics without deactivating it.
 * ShowImage sets the header sprite for roleId once per row, caching sprites in
 * GameParam.paimingHeaders, which all rows share.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaimingNeirong : MonoBehaviour {
    public Text mingci;
    public Text name;
    public Text score;
    private long roleId;
    public CircleImage cicleImage;
    public Image scoreBack;
    private bool isShowHeader = false;

    public void SetContent(string mc ,string na,long sc,PaimingValueType type, long rid, long uid)
    {
        mingci.text = mc;
        name.text = na;
        roleId = rid;
        if (PaimingValueType.Time.Equals(type))
        {
            // Time scores are seconds: 125 gives fen 2 and miao 5, shown as 2'5"; seconds are not
            // zero-padded.
            long fen = sc / 60;
            long miao = sc % 60;
            score.text = fen + "'" + miao + "\"";
        }
        else if (PaimingValueType.Level.Equals(type))
        {
            score.text = "LV "+sc;
        }
        else
        {
            score.text = sc + string.Empty;
        }
        // The player's own row gets a green tint. Rows are never reused, so nothing resets it.
        if(uid == GameParam.userInfo.userId)
        {
            GetComponent<Image>().color = new Color(0, 0.75f, 0, 1);
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hidden()
    {
        // Only the components are disabled, so the GameObject and its layout slot stay; Show turns
        // the same six back on.
        this.GetComponent<Image>().enabled = false;
        this.mingci.enabled = false;
        this.name.enabled = false;
        this.score.enabled = false;
        this.cicleImage.enabled = false;
        this.scoreBack.enabled = false;
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        this.GetComponent<Image>().enabled = true;
        this.mingci.enabled = true;
        this.name.enabled = true;
        this.score.enabled = true;
        this.cicleImage.enabled = true;
        this.scoreBack.enabled = true;
    }

    public void ShowImage()
    {
        // After the first call, repeat calls on this row do nothing.
        if (!this.isShowHeader)
        {
            // The first row with a given roleId loads the sprite with Resources.Load; later rows
            // reuse the cached entry, which is null if that load found nothing.
            if (!GameParam.paimingHeaders.ContainsKey(roleId))
            {
                Sprite sprite = Resources.Load(CommUtil.GetHeaderById(roleId), typeof(Sprite)) as Sprite;
                GameParam.paimingHeaders.Add(roleId, sprite);
            }
            Sprite temp;
            GameParam.paimingHeaders.TryGetValue(roleId, out temp);
            this.cicleImage.sprite = temp;
            this.cicleImage.gameObject.SetActive(true);
            isShowHeader = true;
        }
    }
}
