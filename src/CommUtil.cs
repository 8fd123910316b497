/*
 * Maps small integer ids and scores to game data: a bit test on a long, the platform kind,
 * resource path strings for heads, roles, arrows and bows, per-role and per-bow stat numbers,
 * localized display names and score tiers. Every method is static and keeps no state, so calls can
 * come in any order. Each id lookup is a chain of equality tests whose last branch takes every id
 * not listed, so no id is rejected. The localized lookups read the language from PrefsUtil on each
 * call, and getDengji pairs a tier name and colour with an icon loaded through Resources.Load.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from MonoBehaviour but has only static methods, so callers go through the class name and
/// need no component instance.
/// </summary>
public class CommUtil:MonoBehaviour {

	// 验证二进制位
	public static bool CheckBitValue(long source, int pos)
	{		
		// Reads bit pos of source, counting from 0 at the lowest bit. Example: source 10 (binary
		// 1010) with pos 1 becomes 5 in RightMove, and 5 & 1 is 1, so the result is true; with pos
		// 2 it becomes 2, so false.
		source = RightMove(source, pos); //将状态码右位移指定bit数
		return (source & 1) == 1; //将最末位与1&运算，判断真假
	}
	//右移
	private static long RightMove(long value, int pos)
	{
		// Shifts right by pos with zeros coming in at the top, unlike >> on a long, which copies
		// the sign bit. With pos 0 the value comes back unchanged, so CheckBitValue tests bit 0.
		if (pos != 0)
		{
			// The mask clears only the sign bit, so every position up to 63 can be read.
			long mask = long.MaxValue; //值为0x7FFF FFFF FFFF FFFF(Int64.MaxValue)
			// This single-bit shift has to come before the mask: it moves the sign into bit 62 and
			// leaves a copy in bit 63, which is the only bit the mask clears. Example: -1 with pos
			// 63 becomes -1, then long.MaxValue, then 1 after the last shift of 62.
			value >>= 1; //让第一个数值右移动1位
			value &= mask; //与0x7FFF FFFF FFFF FFFF进行与运算，将高位的1即符号位去掉
			// Bit 63 is now zero, so this arithmetic shift brings in zeros; with pos 1 it shifts
			// by 0.
			value >>= (pos - 1); //再继续完成右移
		}
		return value;
	}
	//获取运行环境系统类型
	public static DeviceType GetDeviceType(){
		// Only the Android and iPhone players are told apart; every other RuntimePlatform, the
		// editor included, is reported as PC.
		if (Application.platform.Equals (RuntimePlatform.Android)) {
			return DeviceType.ANDROID;
		} else if(Application.platform.Equals(RuntimePlatform.IPhonePlayer)) {
			return DeviceType.IOS;
		} else {
			return DeviceType.PC;
		}
	}

	public static string GetDeviceTag(){
		// Returns Unity's per-device identifier string from SystemInfo unchanged.
		return SystemInfo.deviceUniqueIdentifier;
	}

	//根据头像ID获取头像图片
	public static string GetHeaderById(long id){
		// Avatar ids are zero-based: 0 to 6 give head1 to head7, and any other id, negative or
		// above 6, gives head8. Only a path string is returned; nothing is loaded here.
		if (id == 0) {
			return "Head/head1";
		} else if (id == 1) {
			return "Head/head2";
		} else if (id == 2) {
			return "Head/head3";
		} else if (id == 3) {
			return "Head/head4";
		} else if (id == 4) {
			return "Head/head5";
		} else if (id == 5) {
			return "Head/head6";
		} else if (id == 6) {
			return "Head/head7";
		} else {
			return "Head/head8";
		}
	}

	//通过角色ID获取角色名称
	public static string GetPrefabPeopleName(long id){
		// Role prefab ids are zero-based like the avatar ids, and every id outside 0 to 6 gets the
		// last prefab. The stat and name lookups below list ids 1 to 7 instead and send every
		// other id, 0 included, to their final return.
		if (id == 0) {
			return "Prefab/People/BlueGirl";
		} else if (id == 1) {
			return "Prefab/People/PurpleGirl";
		} else if (id == 2) {
			return "Prefab/People/YellowBoy";
		} else if (id == 3) {
			return "Prefab/People/GreenGirl";
		} else if (id == 4) {
			return "Prefab/People/GoldBoy";
		} else if (id == 5) {
			return "Prefab/People/BlackGirl";
		} else if (id == 6) {
			return "Prefab/People/RedBoy";
		} else {
			return "Prefab/People/BlueBoy";
		}
	}

	//通过箭ID来获取箭名称
	public static string GetArrowType(long id){
		// Ids 1 to 4 pick variants numbered 2 to 5, and any other id, 0 included, gets the
		// unnumbered base path. GetArrowSprite and GetGongType use the same numbering, so one id
		// gives matching suffixes in all three.
		if (id == 1) {
			return "Prefab/Jian/Arrow2";
		} else if (id == 2) {
			return "Prefab/Jian/Arrow3";
		} else if (id == 3) {
			return "Prefab/Jian/Arrow4";
		} else if (id == 4) {
			return "Prefab/Jian/Arrow5";
		} else {
			return "Prefab/Jian/Arrow";
		}
	}
	//通过箭ID来获取箭图片名称
	public static string GetArrowSprite(long id){
		if (id == 1) {
			return "Gong/arrow2";
		} else if (id == 2) {
			return "Gong/arrow3";
		} else if (id == 3) {
			return "Gong/arrow4";
		} else if (id == 4) {
			return "Gong/arrow5";
		} else {
			return "Gong/arrow";
		}
	}

	//通过弓的ID获取弓的名称
	public static string GetGongType(long id){
		if (id == 1) {
			return "Gong/gong2";
		} else if (id == 2) {
			return "Gong/gong3";
		} else if (id == 3) {
			return "Gong/gong4";
		} else if (id == 4) {
			return "Gong/gong5";
		} else {
			return "Gong/gong";
		}
	}

	//给角色颜色
	public static Color GetShootColor(long id){
		//小黑
		if (id == 3) {
			// Only role id 3 is black. The three-argument Color constructor sets alpha to 1, so
			// both results are opaque.
			return new Color(0,0,0);
		}
		return new Color(1,1,1);
	}

	//通过角色ID获取角色的径下行走速度
	public static float GetWalkSpeedByRole(long id){
		//雅蠛蝶
		if (id == 1) {
			// Ids 1 and 7 share 6.5, and ids outside 1 to 7 get 5.5, the lowest value in this
			// table.
			return 6.5f;
		}
		//凯莫基
		if (id == 2) {
			return 6f;
		}
		//暗夜风行
		if (id == 3) {
			return 7.5f;
		}
		//黄金射手
		if (id == 4) {
			return 7.3f;
		}
		//黑暗游侠
		if (id == 5) {
			return 7.6f;
		}
		//微笑王子 小新
		if (id == 6) {
			return 8.2f;
		}
		//麦芽糖 大力水手
		if (id == 7) {
			return 6.5f;
		}
		//小小盗贼
		return 5.5f;
	}

	//通过角色ID获取媛发的力度
	public static float GetPowerByRole(long id){
		//雅蠛蝶
		if (id == 1) {
			// Values run from 9.6 for id 1 to 11 for id 7; ids outside 1 to 7 get 10, the same as
			// id 6.
			return 9.6f;
		}
		//凯莫基
		if (id == 2) {
			return 9.8f;
		}
		//暗夜风行
		if (id == 3) {
			return 10.2f;
		}
		//黄金射手
		if (id == 4) {
			return 10.5f;
		}
		//黑暗游侠
		if (id == 5) {
			return 10.4f;
		}
		//微笑王子 小新
		if (id == 6) {
			return 10f;
		}
		//菠菜 大力水手
		if (id == 7) {
			return 11f;
		}
		//小小盗贼
		return 10f;
	}

	//通过角色ID获取名称
	public static string GetNameByRole(long id){
		//中文
		if(Language.Chinese.Equals(PrefsUtil.GetLanguage())){
			//雅蠛蝶
			if (id == 1) {
				// Any language value other than Chinese, not only English, falls through to the
				// English names below. The language is read again on every call, so a changed
				// setting shows at the next lookup.
				return "雅蠛蝶";
			}
			//凯莫基
			if (id == 2) {
				return "凯莫基";
			}
			//暗夜风行
			if (id == 3) {
				return "暗夜风行";
			}
			//黄金射手
			if (id == 4) {
				return "黄金射手";
			}
			//黑暗游侠
			if (id == 5) {
				return "黑暗游侠";
			}
			//微笑王子 小新
			if (id == 6) {
				return "小新";
			}
			//麦芽糖 大力水手
			if (id == 7) {
				return "大力水手";
			}
			//小小盗贼
			return "小小盗贼";
		}
		//英文
		//雅蠛蝶
		if (id == 1) {
			return "YAMED";
		}
		//凯莫基
		if (id == 2) {
			return "KMOQI";
		}
		//暗夜风行
		if (id == 3) {
			return "ALLERIA";
		}
		//黄金射手
		if (id == 4) {
			return "SAINT";
		}
		//黑暗游侠
		if (id == 5) {
			return "TRAXEX";
		}
		//微笑王子 小新
		if (id == 6) {
			return "SHN";
		}
		//麦芽糖 大力水手
		if (id == 7) {
			return "POPEYE";
		}
		//小小盗贼
		return "TINY";
	}

	//增加行走的速度
	public static float AddWalkSpeedByGong(long id){
		//凤凰
		if (id == 1) {
			// Bow bonuses are keyed by ids 1 to 4. Any other id, 0 included, gets 0 here and in
			// AddPowerByGong and GetJzdByGong.
			return 1.2f;
		}
		//射手座之弓
		if (id == 2) {
			return 1f;
		}
		//堕落凤凰
		if (id == 3) {
			return 1.5f;
		}
		//紫鹰
		if (id == 4) {
			return 1f;
		}
		return 0f;
	}

	//增加媛发力度
	public static float AddPowerByGong(long id){
		//凤凰
		if (id == 1) {
			// Values run from 0.12 for id 4 to 0.25 for id 3.
			return 0.15f;
		}
		//射手座之弓
		if (id == 2) {
			return 0.2f;
		}
		//堕落凤凰
		if (id == 3) {
			return 0.25f;
		}
		//紫鹰
		if (id == 4) {
			return 0.12f;
		}
		return 0f;
	}

	//通过弓ID获取名称
	public static string GetNameByGong(long id){
		//中文
		if(Language.Chinese.Equals(PrefsUtil.GetLanguage())){
			//凤凰
			if (id == 1) {
				// As in GetNameByRole, any language other than Chinese gets the English names, and
				// ids outside 1 to 4 get the last name.
				return "凤凰";
			}
			//射手座之弓
			if (id == 2) {
				return "射手座之弓";
			}
			//堕落凤凰
			if (id == 3) {
				return "堕落凤凰";
			}
			//紫鹰
			if (id == 4) {
				return "紫鹰";
			}
			//优质檀木弓
			return "优质檀木弓";
		}
		//英文
		//凤凰
		if (id == 1) {
			return "PHOENIX";
		}
		//射手座之弓
		if (id == 2) {
			return "SGR";
		}
		//堕落凤凰
		if (id == 3) {
			return "FALLEN";
		}
		//紫鹰
		if (id == 4) {
			return "EAGLE";
		}
		//优质檀木弓
		return "GOOD BOW";
	}

	//增加弓的加速度
	public static float GetJzdByGong(long id){
		//凤凰
		if (id == 1) {
			// Id 4 gives 2, the largest value in this table, while id 3 leads the walk-speed and
			// power bonus tables.
			return 0.5f;
		}
		//射手座之弓
		if (id == 2) {
			return 0.75f;
		}
		//堕落凤凰
		if (id == 3) {
			return 0.25f;
		}
		//紫鹰
		if (id == 4) {
			return 2f;
		}
		return 0f;
	}
}

/// <summary>
/// Turns a score into a rank tier. Both methods test the same 25 bounds from low to high with
/// strict less-than, so the first bound above the score wins and negative scores fall into the
/// lowest tier. A bound changed in one method must be changed in the other, or a score's name and
/// icon no longer match.
/// </summary>
public class DengjiUtil{

	//通过分数获取等级名称
	public static DengjiEntity getDengji(long score){
		// After gaps of 20 and 40, each gap between bounds grows by 40: 80, 120, 160 and on up to
		// 960 between 11060 and 12020. Example: 1460 fails the test against 1460 but passes 1820,
		// giving the middle gold tier with type 3.
		DengjiEntity entity = new DengjiEntity ();
		// Every branch sets type to its group number, 1 to 7, which picks the icon. Each colour is
		// shared by all tiers in a group, and the name set here is always the Chinese one.
		string type = string.Empty;

		//青铜
		if (score < 20) {
			entity.dengjiName = "青铜小战士";
			entity.dengjiColor = new Color (0.59f, 0.48f, 0f, 1);
			type = "1";
		} else if (score < 60) {
			entity.dengjiName = "青铜中级战士";
			entity.dengjiColor = new Color (0.59f, 0.48f, 0f, 1);
			type = "1";
		} else if (score < 140) {
			entity.dengjiName = "青铜高级战士";
			entity.dengjiColor = new Color (0.59f, 0.48f, 0f, 1);
			type = "1";
		} else if (score < 260) {
			entity.dengjiName = "青铜圣战士";
			entity.dengjiColor = new Color (0.59f, 0.48f, 0f, 1);
			type = "1";
		}
		//白银
		else if (score < 420) {
			entity.dengjiName = "白银初级战士";
			entity.dengjiColor = new Color (0.86f, 0.86f, 0.86f, 1);
			type = "2";
		} else if (score < 620) {
			entity.dengjiName = "白银中级战士";
			entity.dengjiColor = new Color (0.86f, 0.86f, 0.86f, 1);
			type = "2";
		} else if (score < 860) {
			entity.dengjiName = "白银高级战士";
			entity.dengjiColor = new Color (0.86f, 0.86f, 0.86f, 1);
			type = "2";
		} else if (score < 1140) {
			entity.dengjiName = "白银圣战士";
			entity.dengjiColor = new Color (0.86f, 0.86f, 0.86f, 1);
			type = "2";
		}
		//黄金
		else if (score < 1460) {
			entity.dengjiName = "黄金初级战士";
			entity.dengjiColor = new Color (1f, 0.84f, 0f, 1);
			type = "3";
		} else if (score < 1820) {
			entity.dengjiName = "黄金中级战士";
			entity.dengjiColor = new Color (1f, 0.84f, 0f, 1);
			type = "3";
		} else if (score < 2220) {
			entity.dengjiName = "黄金高级战士";
			entity.dengjiColor = new Color (1f, 0.84f, 0f, 1);
			type = "3";
		} else if (score < 2660) {
			entity.dengjiName = "黄金圣战士";
			entity.dengjiColor = new Color (1f, 0.84f, 0f, 1);
			type = "3";
		}
		//白金
		else if (score < 3140) {
			entity.dengjiName = "白金初级使者";
			entity.dengjiColor = new Color (1f, 0.92f, 0f, 1);
			type = "4";
		} else if (score < 3660) {
			entity.dengjiName = "白金中级使者";
			entity.dengjiColor = new Color (1f, 0.92f, 0f, 1);
			type = "4";
		} else if (score < 4220) {
			entity.dengjiName = "白金高级使者";
			entity.dengjiColor = new Color (1f, 0.92f, 0f, 1);
			type = "4";
		} else if (score < 4820) {
			entity.dengjiName = "白金圣使者";
			entity.dengjiColor = new Color (1f, 0.92f, 0f, 1);
			type = "4";
		}
		//钻石
		else if (score < 5460) {
			entity.dengjiName = "钻石初级尊者";
			entity.dengjiColor = new Color (0f, 0.75f, 1f, 1);
			type = "5";
		} else if (score < 6140) {
			entity.dengjiName = "钻石中级尊者";
			entity.dengjiColor = new Color (0f, 0.75f, 1f, 1);
			type = "5";
		} else if (score < 6860) {
			entity.dengjiName = "钻石高级尊者";
			entity.dengjiColor = new Color (0f, 0.75f, 1f, 1);
			type = "5";
		} else if (score < 7620) {
			entity.dengjiName = "钻石圣尊者";
			entity.dengjiColor = new Color (0f, 0.75f, 1f, 1);
			type = "5";
		}
		//传奇
		else if (score < 8420) {
			entity.dengjiName = "传奇射圣";
			entity.dengjiColor = new Color (0.58f, 0f, 0.83f, 1);
			type = "6";
		} else if (score < 9260) {
			entity.dengjiName = "传说射圣";
			entity.dengjiColor = new Color (0.58f, 0f, 0.83f, 1);
			type = "6";
		} else if (score < 10140) {
			entity.dengjiName = "神话射圣";
			entity.dengjiColor = new Color (0.58f, 0f, 0.83f, 1);
			type = "6";
		} 
		//射神
		else if (score < 11060) {
			entity.dengjiName = "四海八荒射神";
			entity.dengjiColor = new Color (1f, 0.65f, 0f, 1);
			type = "7";
		} else if (score < 12020) {
			entity.dengjiName = "逍遥射神";
			entity.dengjiColor = new Color (1f, 0.65f, 0f, 1);
			type = "7";
		} else {
			entity.dengjiName = "凌霄射神";
			entity.dengjiColor = new Color (1f, 0.65f, 0f, 1);
			type = "7";
		}
		// Resources.Load returns null when no asset is at the path, and the as cast turns an asset
		// of another type into null, so the icon can be null.
		entity.dengjiIcon = Resources.Load ("Dengji/dengji"+type, typeof(Sprite)) as Sprite;
		return entity;
	}

	//通过分数获取等级名称
	public static string getLangName(long score){
		//青铜
		if (score < 20) {
			// Only English is tested here, so any other language value gives the Chinese names,
			// the reverse of GetNameByRole and GetNameByGong. The language is read once, inside
			// the branch the score selects.
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "LOW BRONZE";
			}			
			return "青铜小战士";
		} else if (score < 60) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "MID BRONZE";
			}			
			return "青铜中级战士";
		} else if (score < 140) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "HIGH BRONZE";
			}			
			return "青铜高级战士";
		} else if (score < 260) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "SUPER BRONZE";
			}	
			return "青铜圣战士";
		}
		//白银
		else if (score < 420) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "LOW SIVER";
			}	
			return "白银初级战士";
		} else if (score < 620) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "MID SIVER";
			}
			return "白银中级战士";
		} else if (score < 860) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "HIGH SIVER";
			}
			return "白银高级战士";
		} else if (score < 1140) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "SUPER SIVER";
			}
			return "白银圣战士";
		}
		//黄金
		else if (score < 1460) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "LOW GOLD";
			}
			return "黄金初级战士";
		} else if (score < 1820) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "MID GOLD";
			}
			return "黄金中级战士";
		} else if (score < 2220) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "HIGH GOLD";
			}
			return "黄金高级战士";
		} else if (score < 2660) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "SUPER GOLD";
			}
			return "黄金圣战士";
		}
		//白金
		else if (score < 3140) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "LOW PLATINUM";
			}
			return "白金初级使者";
		} else if (score < 3660) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "MID PLATINUM";
			}
			return "白金中级使者";
		} else if (score < 4220) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "HIGH PLATINUM";
			}
			return "白金高级使者";
		} else if (score < 4820) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "SUPER PLATINUM";
			}
			return "白金圣使者";
		}
		//钻石
		else if (score < 5460) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "LOW DIMOND";
			}
			return "钻石初级尊者";
		} else if (score < 6140) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "MID DIMOND";
			}
			return "钻石中级尊者";
		} else if (score < 6860) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "HIGH DIMOND";
			}
			return "钻石高级尊者";
		} else if (score < 7620) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "SUPER DIMOND";
			}
			return "钻石圣尊者";
		}
		//传奇
		else if (score < 8420) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "GREAT SHOOTER";
			}
			return "传奇射圣";
		} else if (score < 9260) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "LEGEND SHOOTER";
			}
			return "传说射圣";
		} else if (score < 10140) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "MYTHIC SHOOTER";
			}
			return "神话射圣";
		} 
		//射神
		else if (score < 11060) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "SUPER GOD";
			}
			return "四海八荒射神";
		} else if (score < 12020) {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "CLOUD GOD";
			}
			return "逍遥射神";
		} else {
			if(Language.English.Equals(PrefsUtil.GetLanguage())){
				return "UNIVERSE GOD";
			}
			return "凌霄射神";
		}
	}
}

/// <summary>
/// Plain result holder filled by getDengji; dengjiIcon can be null.
/// </summary>
public class DengjiEntity{

	//等级名称
	public string dengjiName;
	//等级名称颜色
	public Color dengjiColor;
	//等级图片
	public Sprite dengjiIcon;
}
