/*
 * Fills the scroll view's grid with one leaderboard row per entry by cloning the row prefab and
 * filling its PaimingNeirong, then scrolls back to the top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Builds one leaderboard row per entry under the grid, numbered from 1. Rows are only added and
/// never removed.
/// </summary>
public class AchieveManage : MonoBehaviour
{
    public ScrollRect scroRect;
    public GridLayoutGroup group;
    public GameObject prefabItem;
    private List<GameObject> list = new List<GameObject>();

    public void CreateAchieve(List<PaimingInfo> paimingList, PaimingValueType type)
    {
        for (int i = 0; i < paimingList.Count; i++)
        {
            GameObject temp = Instantiate<GameObject>(prefabItem);
            temp.SetActive(true);
            temp.transform.position = Vector3.zero;
            temp.transform.SetParent(this.group.transform);
            // SetParent keeps the world scale, so under a scaled canvas the local scale would
            // drift; resetting it to 1 makes every row match the grid.
            temp.transform.localScale = new Vector3(1, 1, 1);
            PaimingNeirong neirong = temp.GetComponent<PaimingNeirong>();
            neirong.SetContent((i + 1) + string.Empty, paimingList[i].nickName, paimingList[i].score, type, paimingList[i].roleId, paimingList[i].uid);
            neirong.ShowImage();
            list.Add(temp);
        }
        // A normalized position of (0, 1) is the top-left, so the view starts at rank 1.
        this.scroRect.normalizedPosition = new Vector2(0, 1);
    }
}
