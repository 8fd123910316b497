/*
 * Declares the enums shared across the game, from control and game modes to leaderboard and
 * chapter-task types. It also holds a helper whose three setters assign a value only when it
 * differs from the current one and return whether they changed it.
 */
using UnityEngine;


public enum ControlModel
{
	Stay,/*停留模式*/
	Free/*自由模式*/

}

public enum ControlSwitch{
	On,
	Off
}

public enum BirdType
{
	LittleBird,// 小鸟
	BlueBird,//蓝鸟
	BlackBird,//黑鸟
	RedBird//红鸟
}
public enum BoardScoreModel//记分牌模式
{
	Big,
	Small,
}

//游戏模式 (名称发送到服务器)
public enum GameModel
{
	LimitTime,
	LimitArrow,
	LimitFast,
	Challenge
}

public enum Language
{
	Chinese,
	English
}

//蓄力时的视角
public enum View
{
	Bigger,
	Biggest,
	NoView
}

public enum DeviceType
{
	ANDROID,
	IOS,
	PC
}

//小鸟动画状态
public enum States
{
	Normal,
	Idle
}

//排行榜类型 总榜 周榜
public enum PaimingType
{
	Zong,
	Zhou
}

//排行榜分数显示方式
public enum PaimingValueType
{
	Normal,
	Time,
	Level
}

internal static class SetPropertyUtilityExt
{
	public static bool SetColor(ref Color currentValue, Color newValue)
	{
		// The four channels are compared exactly, so any float difference counts as a change.
		if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
			return false;

		currentValue = newValue;
		return true;
	}
	public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
	{
		if (currentValue.Equals(newValue))
			return false;

		currentValue = newValue;
		return true;
	}

	public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
	{
		// Two nulls count as equal; a null current value with a non-null new one is always
		// assigned.
		if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
			return false;

		currentValue = newValue;
		return true;
	}
}
/*游戏玩法枚举*/
public enum ChapTaskType
{
	ShootGroupOrder,//依次连续射中几组数字的靶
	ShootGetScore,//总分达到多少
	ShootNum,//射中靶子很多次
	ShootSomeBirdNum,//射中特殊鸟很多只
	ShootDoubleBird,//连续两箭射中两只鸟
	ShootFarAway,//射中达到一定距离的靶子
	ShootHighAway,//射中达到一定高度的靶子
	ShootFaceToFace,//射中镜头靠近的靶子
	ShootFaceToBack,//射中镜头离开的靶子
	ShootNoDrop,//射中箭头未下落的靶子
	ShootHighSpeedBird,//射中一只很快的鸟
}
