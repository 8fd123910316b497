using UnityEngine;

/// <summary>
/// One level task. taskTotal -1 turns off the automatic report; otherwise progress shows as taskDo
/// over taskTotal.
/// </summary>
public class ChapTask {

	//任务类型，leftCount（消灭剩余）
	//eatCoin (吃到金币个数) , killCount（消灭数量），
	//breakEgg（获得蛋数），opEquip（使用道具个数），
	//useTime（用时），birdSpeedUnder（打飞鸟平行飞速度小于），
	//birdSkyJust刚起飞就打到(世界坐标时间内，否则重制)
	public ChapTaskType chapTaskType;
	//任务描述
	public string chineseName;
	public string englishName;
	//完成值(离开关卡自动核算)存在>=0
	public int taskDo;
	//如果taskTotal存在则，直接在完成时候直接用taskDo/taskTotal显示百分比，taskTotal=-1则不会触发战报自动显示
	public int taskTotal;
	//ifTotalThanDo=true则任务达到taskTotal数值上限则进行战报显示，否则不显示
	public bool ifTotalThanDo;
	//当程度已达速度SpeedUnder，Time计时相关任务进行判断计时
	public int judegDo;
	//原始目标速度SpeedUnder，Time计时
	public int judeTotal;
	//目标飞鸟
	public BirdType birdType;
}
