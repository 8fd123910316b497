/*
 * Serializable data shapes for server JSON, read through Unity's JsonUtility. Result<T> is the
 * response envelope whose data field carries the payload. UserInfo is the player record kept in
 * GameParam.userInfo.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class GameResult{
	public long gameId;

	public long getGold;
	
	public long getLevel;

	public int playerTotal;

	public int playerCurrent;

}

[Serializable]
public class InviteInfo{
	
	public long addGold;
	
	public string inviteName;

}

[Serializable]
public class MailInfo{

	public long id;
	
	public string context;
	
	public string date;
	
	public long isRead;
}

[Serializable]
public class MatchRole{
	public string name;
	
	public long lastUseRoleId;
	
	public long lastUseArrowId;
}

[Serializable]
public class MyLevelInfo{

	public long level;
	
	public int order;
}

[Serializable]
public class PaimingInfo{

	public long uid;
	
	public string nickName;
	
	public long score;
	
	public long roleId;
	
	public string headUrl;
}

[Serializable]
public class PriceInfo{
	
	public List<ItemPriceInfo> rolePrice;
	
	public List<ItemPriceInfo> arrowPrice;
}


[Serializable]
public class Result<T>{
	/// <summary>
	/// User.UpdateUser treats code 200 as success and does not look at the success flag.
	/// </summary>
	public int code;

	public bool success;

	public string msg;

	public T data;

}

[Serializable]
public class UserInfo{

	public long userId;
	
	public long gameId;
	
	public string nickname;
	
	public long lastUseRoleId;
	
	public long lastUseArrowId;
	
	public int birdRank;
	
	public int timeRank;
	
	public int arrowRank;
	
	public int weekBirdRank;
	
	public int weekTimeRank;
	
	public int weekArrowRank;
	
	public long birdScore;
	
	public long timeScore;
	
	public long arrowScore;
	
	public long weekBirdScore;
	
	public long weekTimeScore;
	
	public long weekArrowScore;
	
	public long levelScore;
	
	public long goldNum;
	
	/// <summary>
	/// Read as a bit set. The shop items pass it with a role id to CommUtil.CheckBitValue to decide
	/// ownership, and buyArrowFlg works the same way for arrows.
	/// </summary>
	public long buyRoleFlg;
	
	public long buyArrowFlg;

	/// <summary>
	/// WorkOff fills this with eight randomly equipped NPC entries when the game runs offline.
	/// </summary>
	public List<MatchRole> matchRoles;

	public long checkDay;
	
	public bool canCheck;
	
	public long shareGold;
	
	public long honorMonth1;
	
	public long honorMonth2;
	
	public long honorMonth3;
	
	public long honorSeason1;
	
	public long honorSeason2;
	
	public long honorSeason3;

	public long honorYear1;

	public long honorYear2;
	
	public long honorYear3;
	
	public string notice;
	
	public long version;

    /// <summary>
    /// Offline mode sets this to true and openPlayAdBetween to 2.
    /// </summary>
    public bool openPlayAd;
	
	public int openPlayAdBetween;
}
