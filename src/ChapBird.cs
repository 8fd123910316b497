using UnityEngine;

/// <summary>
/// Limits on one bird type in a level; numTotal 0 means no limit.
/// </summary>
public class ChapBird {
	//目标对象
	public BirdType birdType;
	//是否限制回飞（关数，次数）
	public bool ifCanRelife;
	//目标总量  0：没有较少量限制
	public int numTotal;
	//回飞之间的关系
	public float relifeBetWeenTime;	
}
