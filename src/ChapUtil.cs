/*
 * Builds the configuration for one numbered challenge stage: its play mode, starting amount,
 * purchase amounts, which birds appear and how they respawn, and the goals the player must meet.
 * GetChapLevel selects the stage's hard-coded values, passes them to BuildLevel to fill the stage
 * settings and bird list, and passes each goal's values to BuildTask. It then calls
 * CheckChapLevelEnd. That pass scans the finished goal list, overrides some stage settings,
 * derives display and early-end flags, and sets each goal's starting progress through
 * CheckTaskInEnd. No state is shared between calls, because every call creates a fresh ChapLevel.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Only static helpers, so it is never instantiated; each call builds and returns a new object
/// graph.
/// </summary>
public class ChapUtil{
	/// <summary>
	/// Returns a fully built stage for a stage number, or null when the number has no definition.
	/// Callers must handle null.
	/// </summary>
	public static ChapLevel GetChapLevel(int level){
		// Numbers outside 1..Constants.ChallengeMax are rejected before any object is created.
		if (level < 1 || level > Constants.ChallengeMax) {
			return null;
		}
		// The goal list is created before the branches because every branch appends to it.
		ChapLevel curr = new ChapLevel();
		curr.levelNo = level;
		curr.chapTaskList = new List<ChapTask> ();
		if (level == 1) {
			// Bird rows are {count, respawn flag, respawn gap} for yellow (LittleBird) then blue.
			// Here 10 yellow respawn with gap 3 and 5 blue respawn with gap 5. The purchase
			// amounts work out to 5, 10 and 15.
			BuildLevel(curr,true, GameModel.LimitTime, 120, 5, new int[,]{{10,1,3},{5,1,5}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGetScore, "至少得分150分", "GET SCORE 150", 150, BirdType.LittleBird, 0, 0));
		} else if (level == 2) {
			// A zero in the middle column turns respawn off, so the gap column is ignored. This
			// stage therefore has exactly 10 yellow and 5 blue birds for its 20 arrows.
			BuildLevel(curr,true, GameModel.LimitArrow, 20, 2, new int[,]{{10,0,0},{5,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "至少射击12只鸟", "SHOOT 12 BIRDS", 12, BirdType.LittleBird, 0, 0));
		} else if (level == 3) {
			// The three goals share the ShootSomeBirdNum type, so only the birdType argument tells
			// them apart. The third bird row gives the BlackBird entry used by the eagle goal.
			BuildLevel(curr,true, GameModel.LimitTime, 90, 10, new int[,]{{10,1,3},{5,1,6},{2,1,15}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击5只黄鸟", "SHOOT 5 YELLOW BIRDS", 5, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击3只蓝鸟", "SHOOT 3 BLUE BIRDS", 3, BirdType.BlueBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击1只老鹰", "SHOOT AN EAGLE", 1, BirdType.BlackBird, 0, 0));
		} else if (level == 4) {
			BuildLevel(curr,true, GameModel.LimitArrow, 8, 3, new int[,]{{10,1,3},{5,1,6}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出一箭双雕", "SHOOT DOUBLE BIRDS", 1, BirdType.LittleBird, 0, 0));
		} else if (level == 5) {
			// ifSingle and LimitTime are passed here, but because the goal is ShootGroupOrder,
			// CheckChapLevelEnd overwrites them anyway with false and LimitTime.
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名前3", "GROUP TOP 3", 3, BirdType.LittleBird, 0, 0));
		} else if (level == 6) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFarAway, "射击2只远距离的鸟", "SHOOT 2 FAR BIRDS", 2, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighAway, "射击3只高空的鸟", "SHOOT 3 HIGH BIRDS", 3, BirdType.LittleBird, 0, 0));
		} else if (level == 7) {
			BuildLevel(curr,false, GameModel.LimitArrow, 25, 4, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFaceToFace, "射击8只正面的鸟", "SHOOT 8 FRONTSIDE BIRDS", 8, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFaceToBack, "射击5只背面的鸟", "SHOOT 5 BACKSIDE BIRDS", 5, BirdType.LittleBird, 0, 0));
		} else if (level == 8) {
			BuildLevel(curr,true, GameModel.LimitArrow, 15, 2, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			// For ShootNoDrop the streak length goes in the last argument (stored as judeTotal),
			// while taskTotal stays 1. Stage 29 passes 5 and stages 36 and 38 pass 6.
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNoDrop, "连续3箭不丢失", "CONTINUOUS SHOOT 3 BIRDS", 1, BirdType.LittleBird, 0, 3));
		} else if (level == 9) {
			BuildLevel(curr,true, GameModel.LimitTime, 100, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighSpeedBird, "射中2只高速飞行的鸟", "SHOOT 2 FAST FLY BIRDS", 2, BirdType.LittleBird, 0, 0));
		} else if (level == 10) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射中8只蓝鸟", "SHOOT 8 BLUE BIRDS", 8, BirdType.BlueBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名前4", "GROUP TOP 4", 4, BirdType.LittleBird, 0, 0));
		} else if (level == 11) {
			BuildLevel(curr,true, GameModel.LimitArrow, 12, 3, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出2次一箭双雕", "SHOOT DOUBLE BIRDS TWICE", 2, BirdType.LittleBird, 0, 0));
		} else if (level == 12) {
			// An all-zero row still creates a BlueBird entry with numTotal 0, because rows are
			// added by position. The third row must stay third to map to BlackBird.
			BuildLevel(curr,true, GameModel.LimitTime, 40, 5, new int[,]{{5,1,3},{0,0,0},{8,1,10}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击3只老鹰", "SHOOT 3 EAGLES", 3, BirdType.BlackBird, 0, 0));
		} else if (level == 13) {
			BuildLevel(curr,false, GameModel.LimitTime, 90, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFarAway, "射击3只远距离的鸟", "SHOOT 3 FAR BIRDS", 3, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNoDrop, "连续3箭不丢失", "CONTINUOUS SHOOT 3 BIRDS", 1, BirdType.LittleBird, 0, 3));
		} else if (level == 14) {
			BuildLevel(curr,true, GameModel.LimitArrow, 12, 2, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "至少射击8只鸟", "SHOOT 8 BIRDS", 8, BirdType.LittleBird, 0, 0));
		} else if (level == 15) {
			BuildLevel(curr,true, GameModel.LimitTime, 60, 5, new int[,]{{5,1,3},{10,1,6}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击12只蓝鸟", "SHOOT 12 BLUE BIRDS", 12, BirdType.BlueBird, 0, 0));
		} else if (level == 16) {
			BuildLevel(curr,true, GameModel.LimitTime, 90, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击10只黄鸟", "SHOOT 10 YELLOW BIRDS", 10, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击2只老鹰", "SHOOT 2 EAGLES", 2, BirdType.BlackBird, 0, 0));
		} else if (level == 17) {
			BuildLevel(curr,true, GameModel.LimitArrow, 20, 3, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighAway, "射击2只高空的鸟", "SHOOT 2 HIGH BIRDS", 2, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击5只蓝鸟", "SHOOT 5 BLUE BIRDS", 5, BirdType.BlueBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出一箭双雕", "SHOOT DOUBLE BIRDS", 1, BirdType.LittleBird, 0, 0));
		} else if (level == 18) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{5,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名前3", "GROUP TOP 3", 3, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击12只黄鸟", "SHOOT 12 YELLOW BIRDS", 12, BirdType.LittleBird, 0, 0));
		} else if (level == 19) {
			// No row respawns, so the stage holds 10 + 5 + 2 + 1 = 18 birds in total within 30
			// time units.
			BuildLevel(curr,true, GameModel.LimitTime, 30, 5, new int[,]{{10,0,0},{5,0,0},{2,0,0},{1,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "至少射击7只鸟", "SHOOT 7 BIRDS", 7, BirdType.LittleBird, 0, 0));
		} else if (level == 20) {
			// The three leading zero rows only keep the red row in fourth position. A single
			// non-respawning RedBird is placed, with 5 arrows.
			BuildLevel(curr,true, GameModel.LimitArrow, 5, 3, new int[,]{{0,0,0},{0,0,0},{0,0,0},{1,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击1只凤凰", "SHOOT A PHOENIX", 1, BirdType.RedBird, 0, 0));
		} else if (level == 21) {
			// A one-row array produces only a LittleBird entry. The chapBirdList for this stage
			// has a single element.
			BuildLevel(curr,true, GameModel.LimitTime, 120, 10, new int[,]{{30,1,3}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGetScore, "至少得分400分", "GET SCORE 400", 400, BirdType.LittleBird, 0, 0));
		} else if (level == 22) {
			BuildLevel(curr,true, GameModel.LimitArrow, 12, 2, new int[,]{{0,0,0},{0,0,0},{3,0,0},{1,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击2只老鹰", "SHOOT 2 EAGLES", 2, BirdType.BlackBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击1只凤凰", "SHOOT A PHOENIX", 1, BirdType.RedBird, 0, 0));
		} else if (level == 23) {
			BuildLevel(curr,true, GameModel.LimitArrow, 20, 3, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "至少射击15只鸟", "SHOOT 15 BIRDS", 15, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出一箭双雕", "SHOOT DOUBLE BIRDS", 1, BirdType.LittleBird, 0, 0));
		} else if (level == 24) {
			BuildLevel(curr,true, GameModel.LimitTime, 60, 10, new int[,]{{20,0,0},{0,0,0},{0,0,0},{1,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击1只凤凰", "SHOOT A PHOENIX", 1, BirdType.RedBird, 0, 0));
		} else if (level == 25) {
			BuildLevel(curr,true, GameModel.LimitTime, 180, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighSpeedBird, "射中2只高速飞行的鸟", "SHOOT 2 FAST FLY BIRDS", 2, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGetScore, "至少得分350分", "GET SCORE 350", 350, BirdType.LittleBird, 0, 0));
		} else if (level == 26) {
			BuildLevel(curr,true, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFaceToFace, "射击10只正面的鸟", "SHOOT 10 FRONTSIDE BIRDS", 10, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighAway, "射击6只高空的鸟", "SHOOT 6 HIGH BIRDS", 6, BirdType.LittleBird, 0, 0));
		} else if (level == 27) {
			BuildLevel(curr,true, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFaceToBack, "射击8只背面的鸟", "SHOOT 8 BACKSIDE BIRDS", 8, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFarAway, "射击5只远距离的鸟", "SHOOT 5 FAR BIRDS", 5, BirdType.LittleBird, 0, 0));
		} else if (level == 28) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名前2", "GROUP TOP 2", 2, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击3只老鹰", "SHOOT 3 EAGLES", 3, BirdType.BlackBird, 0, 0));
		} else if (level == 29) {
			BuildLevel(curr,true, GameModel.LimitArrow, 15, 2, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "至少射击12只鸟", "SHOOT 12 BIRDS", 12, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNoDrop, "连续5箭不丢失", "CONTINUOUS SHOOT 5 BIRDS", 1, BirdType.LittleBird, 0, 5));
		} else if (level == 30) {
			BuildLevel(curr,true, GameModel.LimitArrow, 20, 2, new int[,]{{10,1,3},{5,1,6}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击12只蓝鸟", "SHOOT 12 BLUE BIRDS", 12, BirdType.BlueBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出3次一箭双雕", "SHOOT DOUBLE BIRDS 3 TIMES", 3, BirdType.LittleBird, 0, 0));
		} else if (level == 31) {
			// The leading zero rows push the only populated row to index 2, so it configures
			// BlackBird.
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{0,0,0},{0,0,0},{6,1,5}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGetScore, "至少得分250分", "GET SCORE 250", 250, BirdType.LittleBird, 0, 0));
		} else if (level == 32) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名第1", "GROUP TOP 1", 1, BirdType.LittleBird, 0, 0));
		} else if (level == 33) {
			BuildLevel(curr,true, GameModel.LimitTime, 120, 10, new int[,]{{0,0,0},{10,1,6}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFarAway, "射击8只远距离的鸟", "SHOOT 8 FAR BIRDS", 8, BirdType.LittleBird, 0, 0));
		} else if (level == 34) {
			// Three rows, so no RedBird entry is created at all. The stage has 19 fixed birds for
			// 25 arrows.
			BuildLevel(curr,true, GameModel.LimitArrow, 25, 2, new int[,]{{10,0,0},{8,0,0},{1,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "至少射击15只鸟", "SHOOT 15 BIRDS", 15, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击1只老鹰", "SHOOT AN EAGLE", 1, BirdType.BlackBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出2次一箭双雕", "SHOOT DOUBLE BIRDS TWICE", 2, BirdType.LittleBird, 0, 0));
		} else if (level == 35) {
			BuildLevel(curr,true, GameModel.LimitTime, 100, 8, new int[,]{{10,0,0},{8,0,0},{2,0,0}});
			// The target of 20 equals the fixed bird total 10 + 8 + 2. Changing a row count
			// without changing the target breaks the all-birds goal.
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "射光所有的鸟", "SHOOT ALL THE BIRDS", 20, BirdType.LittleBird, 0, 0));
		} else if (level == 36) {
			BuildLevel(curr,true, GameModel.LimitArrow, 20, 2, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出3次一箭双雕", "SHOOT DOUBLE BIRDS 3 TIMES", 3, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNoDrop, "连续6箭不丢失", "CONTINUOUS SHOOT 6 BIRDS", 1, BirdType.LittleBird, 0, 6));
		} else if (level == 37) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击2只老鹰", "SHOOT 2 EAGLES", 2, BirdType.BlackBird, 0, 0));
			// Hidden goals differ only in their display strings. The type and target, here 10
			// front-facing birds, are checked like any other goal.
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFaceToFace, "隐藏任务", "HIDDEN TASK", 10, BirdType.LittleBird, 0, 0));
		} else if (level == 38) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNoDrop, "连续6箭不丢失", "CONTINUOUS SHOOT 6 BIRDS", 1, BirdType.LittleBird, 0, 6));
		} else if (level == 39) {
			BuildLevel(curr,true, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGetScore, "至少得分400分", "GET SCORE 400", 400, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFarAway, "射击5只远距离的鸟", "SHOOT 5 FAR BIRDS", 5, BirdType.LittleBird, 0, 0));
		} else if (level == 40) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名第1", "GROUP TOP 1", 1, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "隐藏任务", "HIDDEN TASK", 2, BirdType.LittleBird, 0, 0));
		} else if (level == 41) {
			BuildLevel(curr,true, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,0,0},{1,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighAway, "射击8只高空的鸟", "SHOOT 8 HIGH BIRDS", 8, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击1只凤凰", "SHOOT A PHOENIX", 1, BirdType.RedBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "射击2只老鹰", "SHOOT 2 EAGLES", 2, BirdType.BlackBird, 0, 0));
		} else if (level == 42) {
			// The only populated row is index 1 (BlueBird), with respawn gap 1.
			BuildLevel(curr,false, GameModel.LimitTime, 160, 10, new int[,]{{0,0,0},{15,1,1}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGetScore, "至少得分450分", "GET SCORE 450", 450, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFarAway, "隐藏任务", "HIDDEN TASK", 5, BirdType.LittleBird, 0, 0));
		} else if (level == 43) {
			BuildLevel(curr,false, GameModel.LimitTime, 240, 20, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名第1", "GROUP TOP 1", 1, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "射出3次一箭双雕", "SHOOT DOUBLE BIRDS 3 TIMES", 3, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "隐藏任务", "HIDDEN TASK", 6, BirdType.BlackBird, 0, 0));
		} else if (level == 44) {
			BuildLevel(curr,true, GameModel.LimitArrow, 20, 3, new int[,]{{5,1,3},{10,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighAway, "射击5只高空的鸟", "SHOOT 5 HIGH BIRDS", 5, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "隐藏任务一", "HIDDEN TASK NO.1", 10, BirdType.BlueBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "隐藏任务二", "HIDDEN TASK NO.2", 3, BirdType.LittleBird, 0, 0));
		} else if (level == 45) {
			BuildLevel(curr,true, GameModel.LimitTime, 100, 10, new int[,]{{10,0,0},{10,0,0},{5,0,0},{1,0,0}});
			// The target 26 again matches the fixed total 10 + 10 + 5 + 1.
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "射光所有的鸟", "SHOOT ALL THE BIRDS", 26, BirdType.LittleBird, 0, 0));
		} else if (level == 46) {
			BuildLevel(curr,true, GameModel.LimitArrow, 15, 2, new int[,]{{5,1,10},{10,0,0}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootNum, "至少射击12只鸟", "SHOOT 12 BIRDS", 12, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFaceToBack, "隐藏任务", "HIDDEN TASK", 6, BirdType.LittleBird, 0, 0));
		} else if (level == 47) {
			BuildLevel(curr,true, GameModel.LimitArrow, 15, 3, new int[,]{{10,1,3},{5,1,6}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootFaceToFace, "射击15只正面的鸟", "SHOOT 15 FRONTSIDE BIRDS", 15, BirdType.LittleBird, 0, 0));
		} else if (level == 48) {
			// ifSingle false with LimitArrow survives here, because with no ShootGroupOrder goal
			// CheckChapLevelEnd leaves both values as passed.
			BuildLevel(curr,false, GameModel.LimitArrow, 40, 3, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGetScore, "至少得分400分", "GET SCORE 400", 400, BirdType.LittleBird, 0, 0));
		} else if (level == 49) {
			BuildLevel(curr,true, GameModel.LimitTime, 180, 10, new int[,]{{5,1,3},{10,1,6},{2,1,10},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootHighSpeedBird, "隐藏任务一", "HIDDEN TASK NO.1", 5, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "隐藏任务二", "HIDDEN TASK NO.2", 5, BirdType.BlackBird, 0, 0));
		} else if (level == 50) {
			BuildLevel(curr,false, GameModel.LimitTime, 120, 10, new int[,]{{10,1,3},{5,1,6},{2,1,20},{1,1,40}});
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootGroupOrder, "小组排名第1", "GROUP TOP 1", 1, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootSomeBirdNum, "隐藏任务一", "HIDDEN TASK NO.1", 15, BirdType.LittleBird, 0, 0));
			curr.chapTaskList.Add(BuildTask(ChapTaskType.ShootDoubleBird, "隐藏任务二", "HIDDEN TASK NO.2", 3, BirdType.LittleBird, 0, 0));
		} else {
			// A number inside the allowed range with no branch also yields null, even though it
			// passed the range check above.
			return null;
		}
		// Must run after all goals are added, since it derives flags by scanning chapTaskList, and
		// after BuildLevel, so that its overrides of ifSingle and gameModel take precedence.
		CheckChapLevelEnd (curr);
		return curr;

	}

	/// <summary>
	/// 生成任务
	/// </summary>
	/// <returns>The task.</returns>
	/// <param name="taskType">Task type.</param>
	/// <param name="taskCnName">Task cn name.</param>
	/// <param name="taskEnName">Task en name.</param>
	/// <param name="taskTotal">Task total.</param>
	/// <param name="birdType">Bird type.</param>
	/// <param name="judegDo">Judeg do.</param>
	/// <param name="judgeTotal">Judeg total.</param>
	private static ChapTask BuildTask(ChapTaskType taskType,
	                                  string taskCnName,
	                                  string taskEnName, 
	                                  int taskTotal, 
	                                  BirdType birdType, 
	                                  int judegDo,
	                                  int judgeTotal){
		// Copies the arguments into a new ChapTask one to one. Note that judgeTotal lands in the
		// field judeTotal and the progress fields are set later by CheckTaskInEnd.
		ChapTask task = new ChapTask ();
		task.chapTaskType = taskType;
		task.taskTotal = taskTotal;
		task.chineseName = taskCnName;
		task.englishName = taskEnName;
		task.birdType = birdType;
		task.judegDo = judegDo;
		task.judeTotal = judgeTotal;
		return task;
	}
	/// <summary>
	/// Builds the level.
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="ifSingle">If single.</param>
	/// <param name="gameModel">Game model.</param>
	/// <param name="initNum">Init num.</param>
	/// <param name="buyNumLow">Buy num low.</param>
	/// <param name="birdArr">Bird arr.</param>
	private static void BuildLevel(ChapLevel info,
	                               bool ifSingle,
	                               GameModel gameModel,
	                               int initNum,
	                               int buyNumLow, 
	                               int[,] birdArr){
		// Fills the stage settings in place on the passed object. Purchase amounts are derived
		// from the single buyNumLow value.
		info.ifSingle = ifSingle;
		info.gameModel = gameModel;
		info.initNum = initNum;
		info.buyNumLow = buyNumLow;
		// The mid and high amounts are fixed multiples of the low one, for example 10 gives 20 and
		// 30, and 3 gives 6 and 9.
		info.buyNumMid = buyNumLow * 2;
		info.buyNumHigh = buyNumLow * 3;
		// The bird list is replaced on every call, so calling this twice on one object discards
		// the earlier birds.
		info.chapBirdList = new List<ChapBird> ();
		// Row index, not any value in the row, decides the bird type. Fewer than four rows simply
		// omits the later types.
		for (int i = 0; i < birdArr.GetLength(0); i++) {
			ChapBird bird = new ChapBird ();
			// Index order is fixed: 0 LittleBird, 1 BlueBird, 2 BlackBird and 3 RedBird.
			if(i == 0){
				bird.birdType = BirdType.LittleBird;
			} else if (i == 1){
				bird.birdType = BirdType.BlueBird;
			} else if (i == 2){
				bird.birdType = BirdType.BlackBird;
			} else if (i == 3){
				bird.birdType = BirdType.RedBird;
			} else {
				// A fifth or later row stops the loop, so extra rows are silently ignored.
				break;
			}
			// A row with count 0 still produces an entry, which keeps later rows at their intended
			// bird types.
			bird.numTotal = birdArr[i,0];
			// Any positive middle value enables respawn, so 1 and 5 behave the same.
			if(birdArr[i,1] > 0){
				bird.ifCanRelife = true;
			} else {
				bird.ifCanRelife = false;
			}

			// A disabled respawn forces the gap to 0 whatever the third column holds, for example
			// {10,0,7} stores 0.
			if(bird.ifCanRelife){
				bird.relifeBetWeenTime = birdArr[i,2];
			} else {
				bird.relifeBetWeenTime = 0;
			}
			info.chapBirdList.Add(bird);
		}

	}
	/// <summary>
	/// 从任务初始化更改一些数据
	/// </summary>
	private static void CheckChapLevelEnd(ChapLevel info){
		// Runs three scans over the goals. The first forces a ranking-goal stage to multi-player,
		// time-limited play and turns the board on.
		bool ifShowBoard = false;
		foreach (ChapTask task in info.chapTaskList) {
			// Breaks on the first ranking goal. Even when a stage lists one as its second goal, as
			// in stage 10, the override still applies.
			if(ChapTaskType.ShootGroupOrder.Equals(task.chapTaskType)){
				info.ifSingle = false;
				info.gameModel = GameModel.LimitTime;
				ifShowBoard = true;
				break;
			}
		}
		// Assigned unconditionally, so any stage without a ranking goal ends with ifShowBoard
		// false.
		info.ifShowBoard = ifShowBoard;
		bool ifShowScore = false;
		foreach (ChapTask task in info.chapTaskList) {
			// The score is shown when there is a ranking goal or a score goal. Stage 25, with a
			// fast-bird goal and a score goal, shows it, while stage 2 does not.
			if(ChapTaskType.ShootGroupOrder.Equals(task.chapTaskType) || ChapTaskType.ShootGetScore.Equals(task.chapTaskType)){
				ifShowScore = true;
			}
		}
		info.ifShowScore = ifShowScore;
		// Stages end early by default. Only a group-ranking goal turns this off, because the place
		// in the group is judged when the limit is reached.
		bool ifSoonEnd = true;
		foreach (ChapTask task in info.chapTaskList) {
			if(ChapTaskType.ShootGroupOrder.Equals(task.chapTaskType)){
				ifSoonEnd = false;
				break;
			}
		}
		info.ifSoonEnd = ifSoonEnd;
		// Every goal gets its progress fields reset here, so values set earlier on a task's
		// progress would be overwritten.
		foreach (ChapTask task in info.chapTaskList) {
			CheckTaskInEnd(task);
		}
	}

	/// <summary>
	/// Check the type of the task in end.
	/// </summary>
	/// <param name="task">Task.</param>
	private static void CheckTaskInEnd(ChapTask task){
		// Ranking goals start taskDo at 6 with ifTotalThanDo false. The same two fields are used
		// with opposite starting values for ranking goals and all other goals.
		if(ChapTaskType.ShootGroupOrder.Equals(task.chapTaskType)){
			task.taskDo = 6;
			task.ifTotalThanDo = false;
		} else {
			// Every other goal type starts from zero progress with ifTotalThanDo true. For
			// example, the ShootNum goal of stage 2 starts at 0 against a target of 12.
			task.taskDo = 0;
			task.ifTotalThanDo = true;
		}
	}
}
