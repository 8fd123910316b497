/*
 * Plain data for one level: its number and mode, its task list, the allowed birds with their
 * limits, purchasable counts at three tiers, and display flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapLevel {
	//关卡序号
	public int levelNo;
	//游戏模式
	public GameModel gameModel;


	//关卡存在任务量
	public List<ChapTask> chapTaskList;




	//是否键散开前（传递初始化初始数量，小鸟的生成无效！）
	public int initNum;
	public bool ifSingle;
	//能够使用的对象及数量限制
	public List<ChapBird> chapBirdList;

	//是否显示得分
	public bool ifShowScore;


	//能够购买的回合数
	public int buyNumLow;
	public int buyNumMid;
	public int buyNumHigh;

	//是否自动开启速度加速
	public bool ifSoonEnd;

	//是否显示跑马灯
	public bool ifShowBoard;

}
