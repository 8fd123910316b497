/*
 * Builds the mail list: one copy of the item prefab per mail, placed in the grid and filled
 * through MailNeirong.SetContent, then scrolled back to the top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MailAchieveManage : MonoBehaviour
{
    public ScrollRect scroRect;
    public GridLayoutGroup group;
    public GameObject prefabItem;
    private List<GameObject> list = new List<GameObject>();
    
    void Start()
    {

    }

    public void CreateAchieve(List<MailInfo> mailList)
    {

        for (int i = 0; i < mailList.Count; i++)
        {
            GameObject temp = Instantiate<GameObject>(prefabItem);
            temp.SetActive(true);
            temp.transform.position = Vector3.zero;
            temp.transform.SetParent(this.group.transform);
            // SetParent keeps world scale by default, so the local scale is reset to 1 after
            // parenting.
            temp.transform.localScale = new Vector3(1, 1, 1);
            temp.GetComponent<MailNeirong>().SetContent(mailList[i].isRead,mailList[i].context, mailList[i].date, mailList[i].id);
            list.Add(temp);
        }
        this.scroRect.normalizedPosition = new Vector2(0, 1);
    }
}
