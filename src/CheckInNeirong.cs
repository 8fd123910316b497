/*
 * One day cell of the check-in grid; SetCheckInNeirong styles it against GameParam.userInfo and
 * shows that day's gold from Constants.checkInMap, and CheckInSign marks it as done.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckInNeirong : MonoBehaviour
{

    /// <summary>
    /// 第几天
    /// </summary>
    public Text dayNum;

    /// <summary>
    /// 是否签到过
    /// </summary>
    public GameObject hasCheckObj;


    /// <summary>
    /// 金币的数量
    /// </summary>
    public Text goldNum;

    /// <summary>
    /// 金币的图片
    /// </summary>
    public Image goldImage;

    /// <summary>
    /// 设置已经签到
    /// </summary>
    public void CheckInSign()
    {
        hasCheckObj.SetActive(true);
    }

    /// <summary>
    /// 设置签到的内容
    /// 第几天->给与天数对应值的数量的金币
    /// </summary>
    public void SetCheckInNeirong(int day)
    {
        dayNum.text = day + string.Empty;
        // Already checked in today: days after checkDay are dimmed to 0.6 alpha and day checkDay
        // itself gets the scale tween; with checkDay 3, day 3 pulses and days 4 onward are dimmed.
        if (!GameParam.userInfo.canCheck)
        {
            if (day > GameParam.userInfo.checkDay)
            {
                hasCheckObj.SetActive(false);
                GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
                dayNum.color = new Color(1, 1, 1, 0.6f);
                goldNum.color = new Color(1, 1, 1, 0.6f);
                goldImage.color = new Color(1, 1, 1, 0.6f);
            }
            else if (day == GameParam.userInfo.checkDay)
            {
                GetComponent<TweenScale>().enabled = true;
            }
        }
        else
        {
            // Still able to check in: day checkDay + 1 pulses and stays bright while later days
            // are dimmed; with checkDay 3, day 4 pulses and days 5 onward are dimmed.
            if (day > GameParam.userInfo.checkDay)
            {
                hasCheckObj.SetActive(false);
            }
            if (day > GameParam.userInfo.checkDay + 1)
            {
                GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);
                dayNum.color = new Color(1, 1, 1, 0.6f);
                goldNum.color = new Color(1, 1, 1, 0.6f);
                goldImage.color = new Color(1, 1, 1, 0.6f);
            }
            if (day == GameParam.userInfo.checkDay + 1)
            {
                GetComponent<TweenScale>().enabled = true;
            }
        }

        if (Constants.checkInMap.ContainsKey(day))
        {
            int gold = 0;
            Constants.checkInMap.TryGetValue(day, out gold);
            goldNum.text = "+" + gold;
        }
        else
        {
            // Days without a map entry hide goldNum's parent, the whole reward group.
            goldNum.transform.parent.gameObject.SetActive(false);
        }

    }
}
