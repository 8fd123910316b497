/*
 * Spawns four kinds of bird and brings back those that have been deactivated. Awake sets each
 * kind's array, cap and respawn delay from constants in normal modes, or from the chapter level's
 * bird list in Challenge mode. Update routes to ChallengeBuild or CommBuild. Both run a fill phase
 * first: every 0.5 s it starts one build coroutine per kind still below its cap. Once every cap is
 * reached, a respawn phase takes over, counting down a timer per kind and reactivating the first
 * inactive bird at a random spawn point of that kind.
 */
using UnityEngine;
using System.Collections;

public class BirdBuildManager : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static BirdBuildManager instance;
	
	public int totalBirdNum;
	/// <summary>
	/// Shared by all four kinds and increased before each build, so birds get sort orders 1, 2, 3
	/// in build order regardless of kind.
	/// </summary>
	private int renderOrder;
	
	//小鸟生成位置（每种类型的都单独存放）
	public Transform[] bird1Pointers;
	public Transform[] bird2Pointers;
	public Transform[] bird3Pointers;
	public Transform[] bird4Pointers;
	//小鸟出现最大和种类等的个数
	private int bird1NumMax = Constants.GamePlayBirdNum1;
	/// <summary>
	/// Filled in build order by the coroutines: slot n holds the bird built when the count was n.
	/// </summary>
	public GameObject[] bird1s;
	private string bird1PreName = "Prefab/Bird/LittleBird";
	//每种小鸟的复活时间
	private float bird1ResetTime = 2;
	
	private int bird2NumMax = Constants.GamePlayBirdNum2;
	public GameObject[] bird2s;
	private string bird2PreName = "Prefab/Bird/BlueBird";
	private float bird2ResetTime = 4;
	
	private int bird3NumMax = Constants.GamePlayBirdNum3;
	public GameObject[] bird3s;
	private string bird3PreName = "Prefab/Bird/BlackBird";
	private float bird3ResetTime = 25;
	
	private int bird4NumMax = Constants.GamePlayBirdNum4;
	public GameObject[] bird4s;
	private string bird4PreName = "Prefab/Bird/RedBird";
	private float bird4ResetTime = 60;
	
	//统计已出现的小鸟数量
	public int bird1Num;
	public int bird2Num;
	public int bird3Num;
	public int bird4Num;
	
	//用于初始化控制
	private bool initOver;
	/// <summary>
	/// Countdown between fill batches, reset to 0.5 each time a batch runs.
	/// </summary>
	private float initTime = 0.5f;

	//挑战关卡额外数据
	private bool chapBird1CanReset = false;
	/// <summary>
	/// Challenge-mode respawn settings per kind: whether respawning is on, and the interval the
	/// countdown restarts from.
	/// </summary>
	private bool chapBird2CanReset = false;
	private bool chapBird3CanReset = false;
	private bool chapBird4CanReset = false;
	private float chapBird1RelifeTime = 0;
	private float chapBird2RelifeTime = 0;
	private float chapBird3RelifeTime = 0;
	private float chapBird4RelifeTime = 0;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		// Every cap and delay is zeroed first, so a kind missing from the chapter list never
		// builds or respawns; a kind listed twice takes its last entry.
		if(GameModel.Challenge.Equals(GameParam.gameModel))
		{
			bird1NumMax = 0;
			bird2NumMax = 0;
			bird3NumMax = 0;
			bird4NumMax = 0;
			bird1ResetTime = 0;
			bird2ResetTime = 0;
			bird3ResetTime = 0;
			bird4ResetTime = 0;
			foreach(ChapBird chapBird in GameParam.chapLevel.chapBirdList)
			{
				if(BirdType.LittleBird.Equals(chapBird.birdType))
				{
					// The array length equals the listed total, and the one relife interval seeds
					// both the first countdown and every later restart.
					bird1s = new GameObject[chapBird.numTotal];
					bird1NumMax = chapBird.numTotal;
					bird1ResetTime = chapBird.relifeBetWeenTime;
					chapBird1CanReset = chapBird.ifCanRelife;
					chapBird1RelifeTime = chapBird.relifeBetWeenTime;
				}
				else if(BirdType.BlueBird.Equals( chapBird.birdType))
				{
					bird2s = new GameObject[chapBird.numTotal];
					bird2NumMax = chapBird.numTotal;
					bird2ResetTime = chapBird.relifeBetWeenTime;
					chapBird2CanReset = chapBird.ifCanRelife;
					chapBird2RelifeTime = chapBird.relifeBetWeenTime;
				}
				else if(BirdType.BlackBird.Equals( chapBird.birdType))
				{
					bird3s = new GameObject[chapBird.numTotal];
					bird3NumMax = chapBird.numTotal;
					bird3ResetTime = chapBird.relifeBetWeenTime;
					chapBird3CanReset = chapBird.ifCanRelife;
					chapBird3RelifeTime = chapBird.relifeBetWeenTime;
				}
				else if(BirdType.RedBird.Equals( chapBird.birdType))
				{
					bird4s = new GameObject[chapBird.numTotal];
					bird4NumMax = chapBird.numTotal;
					bird4ResetTime = chapBird.relifeBetWeenTime;
					chapBird4CanReset = chapBird.ifCanRelife;
					chapBird4RelifeTime = chapBird.relifeBetWeenTime;
				}
			}
		}
		else
		{
			// Normal modes size the arrays from the constant caps.
			bird1s = new GameObject[bird1NumMax];
			bird2s = new GameObject[bird2NumMax];
			bird3s = new GameObject[bird3NumMax];
			bird4s = new GameObject[bird4NumMax];
		}
	}

	/// <summary>
	/// The mode is read from GameParam.gameModel on every frame.
	/// </summary>
	void Update () 
	{
		if(GameModel.Challenge.Equals(GameParam.gameModel))
		{
			ChallengeBuild();
		}
		else
		{
			CommBuild();
		}
	}
	/// <summary>
	/// Uses the same fill phase as CommBuild but always includes the fourth kind; respawning needs
	/// the chapter's flag per kind and restarts from fixed chapter intervals.
	/// </summary>
	private void ChallengeBuild()
	{
		if(!initOver)
		{
			// initTime starts at 0.5, so the first batch runs about 0.5 s after start and each
			// later batch about 0.5 s after the previous one.
			if(initTime > 0)
			{
				initTime -= Time.deltaTime;
				if(initTime <= 0)
				{
					initTime = 0.5f;
				}
				else
				{
					return;
				}
			}
			if(bird1Num < bird1NumMax)
			{
				// Each coroutine builds at most one bird, so a cap of 3 takes three batches, about
				// 1.5 s.
				StartCoroutine(BuildBird1());
			}
			if(bird2Num < bird2NumMax)
			{
				StartCoroutine(BuildBird2());
			}
			if(bird3Num < bird3NumMax)
			{
				StartCoroutine(BuildBird3());
			}
			if(bird4Num < bird4NumMax)
			{
				StartCoroutine(BuildBird4());
			}
			// The fill phase ends only when every kind has reached its cap; when all caps are 0,
			// it ends on the first batch.
			if(bird1Num >= bird1NumMax && bird2Num >= bird2NumMax && bird3Num >= bird3NumMax && bird4Num >= bird4NumMax)
			{
				initOver = true;
			}
		}
		else
		{
			// A kind respawns only if the chapter allows it, its cap is above 0 and its interval
			// is above 0; an interval of 0 means the countdown never runs.
			if(chapBird1CanReset && bird1NumMax > 0 && bird1ResetTime > 0)
			{
				bird1ResetTime -= Time.deltaTime;
				if(bird1ResetTime <= 0)
				{
					// Only the first inactive bird is brought back, so at most one returns per
					// interval; if all birds are active, the interval restarts anyway.
					for(int i=0; i<bird1s.Length; i++)
					{
						if(!bird1s[i].activeSelf)
						{
							int index =  Random.Range(0, bird1Pointers.Length);
							bird1s[i].transform.position = bird1Pointers[index].position;
							// The bird is moved to a random spawn point of its own kind, and
							// Relife runs before it is reactivated.
							bird1s[i].GetComponent<BaseBird>().Relife();
							bird1s[i].SetActive(true);
							break;
						}
					}
					bird1ResetTime = chapBird1RelifeTime;
				}
			}
			if(chapBird2CanReset && bird2NumMax > 0 && bird2ResetTime > 0)
			{
				bird2ResetTime -= Time.deltaTime;
				if(bird2ResetTime <= 0)
				{
					for(int i=0; i<bird2s.Length; i++)
					{
						if(!bird2s[i].activeSelf)
						{
							int index =  Random.Range(0, bird2Pointers.Length);
							bird2s[i].transform.position = bird2Pointers[index].position;
							bird2s[i].GetComponent<BaseBird>().Relife();
							bird2s[i].SetActive(true);
							break;
						}
					}
					bird2ResetTime = chapBird2RelifeTime;
				}
			}
			if(chapBird3CanReset && bird3NumMax > 0 && bird3ResetTime > 0)
			{
				bird3ResetTime -= Time.deltaTime;
				if(bird3ResetTime <= 0)
				{
					for(int i=0; i<bird3s.Length; i++)
					{
						if(!bird3s[i].activeSelf)
						{
							int index =  Random.Range(0, bird3Pointers.Length);
							bird3s[i].transform.position = bird3Pointers[index].position;
							bird3s[i].GetComponent<BaseBird>().Relife();
							bird3s[i].SetActive(true);
							break;
						}
					}
					bird3ResetTime = chapBird3RelifeTime;
				}
			}
			if(chapBird4CanReset && bird4NumMax > 0 && bird4ResetTime > 0)
			{
				bird4ResetTime -= Time.deltaTime;
				if(bird4ResetTime <= 0)
				{
					for(int i=0; i<bird4s.Length; i++)
					{
						if(!bird4s[i].activeSelf)
						{
							int index =  Random.Range(0, bird4Pointers.Length);
							bird4s[i].transform.position = bird4Pointers[index].position;
							bird4s[i].GetComponent<BaseBird>().Relife();
							bird4s[i].SetActive(true);
							break;
						}
					}
					bird4ResetTime = chapBird4RelifeTime;
				}
			}
		}
	}
	
	/// <summary>
	/// Normal-mode spawning; each respawn interval is drawn again at random whenever it runs out.
	/// </summary>
	private void CommBuild()
	{
		if(!initOver)
		{
			if(initTime > 0)
			{
				initTime -= Time.deltaTime;
				if(initTime <= 0)
				{
					initTime = 0.5f;
				}
				else
				{
					return;
				}
			}
			if(bird1Num < bird1NumMax)
			{
				StartCoroutine(BuildBird1());
			}
			if(bird2Num < bird2NumMax)
			{
				StartCoroutine(BuildBird2());
			}
			if(bird3Num < bird3NumMax)
			{
				StartCoroutine(BuildBird3());
			}
			
			// This check reads the mode from GameUIManager.instance.gameModel rather than
			// GameParam.gameModel. In LimitFast the fourth kind is never built and is left out of
			// the completion check.
			if(!GameModel.LimitFast.Equals(GameUIManager.instance.gameModel))
			{
				if(bird4Num < bird4NumMax)
				{
					StartCoroutine(BuildBird4());
				}
				
				if(bird1Num >= bird1NumMax && bird2Num >= bird2NumMax && bird3Num >= bird3NumMax && bird4Num >= bird4NumMax)
				{
					initOver = true;
				}
			}
			else
			{
				if(bird1Num >= bird1NumMax && bird2Num >= bird2NumMax && bird3Num >= bird3NumMax)
				{
					initOver = true;
				}
			}
		}
		else
		{
			// In LimitFast nothing respawns once the fill phase has ended.
			if(GameModel.LimitFast.Equals(GameUIManager.instance.gameModel))
			{
				return;
			}
			// The first delays for the four kinds, in order, are 2, 4, 25 and 60 s from the field
			// initialisers. Later intervals are random in the ranges 1–3, 3–4, 22–25 and 55–60 s.
			if(bird1ResetTime > 0)
			{
				bird1ResetTime -= Time.deltaTime;
				if(bird1ResetTime <= 0)
				{
					for(int i=0; i<bird1s.Length; i++)
					{
						if(!bird1s[i].activeSelf)
						{
							int index =  Random.Range(0, bird1Pointers.Length);
							bird1s[i].transform.position = bird1Pointers[index].position;
							bird1s[i].GetComponent<BaseBird>().Relife();
							bird1s[i].SetActive(true);
							break;
						}
					}
					bird1ResetTime = Random.Range(1f, 3f);
				}
			}
			if(bird2ResetTime > 0)
			{
				bird2ResetTime -= Time.deltaTime;
				if(bird2ResetTime <= 0)
				{
					for(int i=0; i<bird2s.Length; i++)
					{
						if(!bird2s[i].activeSelf)
						{
							int index =  Random.Range(0, bird2Pointers.Length);
							bird2s[i].transform.position = bird2Pointers[index].position;
							bird2s[i].GetComponent<BaseBird>().Relife();
							bird2s[i].SetActive(true);
							break;
						}
					}
					bird2ResetTime = Random.Range(3f, 4f);
				}
			}
			if(bird3ResetTime > 0)
			{
				bird3ResetTime -= Time.deltaTime;
				if(bird3ResetTime <= 0)
				{
					for(int i=0; i<bird3s.Length; i++)
					{
						if(!bird3s[i].activeSelf)
						{
							int index =  Random.Range(0, bird3Pointers.Length);
							bird3s[i].transform.position = bird3Pointers[index].position;
							bird3s[i].GetComponent<BaseBird>().Relife();
							bird3s[i].SetActive(true);
							break;
						}
					}
					bird3ResetTime = Random.Range(22f, 25f);
				}
			}
			if(bird4ResetTime > 0)
			{
				bird4ResetTime -= Time.deltaTime;
				if(bird4ResetTime <= 0)
				{
					for(int i=0; i<bird4s.Length; i++)
					{
						if(!bird4s[i].activeSelf)
						{
							int index =  Random.Range(0, bird4Pointers.Length);
							bird4s[i].transform.position = bird4Pointers[index].position;
							bird4s[i].GetComponent<BaseBird>().Relife();
							bird4s[i].SetActive(true);
							break;
						}
					}
					bird4ResetTime = Random.Range(55f, 60f);
				}
			}
		}
	}
	
	
	/// <summary>
	/// 生成Bird1
	/// </summary>
	/// <returns>The bird1.</returns>
	IEnumerator BuildBird1()
	{
		// Yields once before building and then checks the count again, since the cap may have been
		// reached in the meantime.
		yield return new WaitForSeconds(0);
		if(bird1Num < bird1NumMax)
		{
			GameObject go = PrefabUtil.ProducePrefab(bird1PreName);
			// Speed level is random between 3 and 5 here, between 3 and 4 for the second kind, and
			// fixed at 4 for the third and fourth.
			go.GetComponent<BaseBird>().SetSpeedLevel(Random.Range(3f, 5f));
			// Names use the count before it is incremented, so the first bird is "LittleBird-0".
			go.GetComponent<BaseBird>().BuildInit("LittleBird-"+bird1Num);
			go.GetComponent<BaseBird>().SetInitParent(transform);
			renderOrder = renderOrder + 1;
			go.GetComponent<BaseBird>().ResetSpriteOrderNum(renderOrder);
			bird1s[bird1Num] = go;
			bird1s[bird1Num].transform.parent = transform;
			int index =  Random.Range(0, bird1Pointers.Length);
			bird1s[bird1Num].transform.position = bird1Pointers[index].position;
			// The count serves as both the next array slot and the fill-phase progress;
			// ResetBirdNum(1) is called on GameUIManager for each bird built.
			bird1Num = bird1Num + 1;
			GameUIManager.instance.ResetBirdNum(1);
		}
	}
	/// <summary>
	/// 生成Bird2
	/// </summary>
	/// <returns>The bird2.</returns>
	IEnumerator BuildBird2()
	{
		yield return new WaitForSeconds(0);
		if(bird2Num < bird2NumMax)
		{
			GameObject go = PrefabUtil.ProducePrefab(bird2PreName);
			go.GetComponent<BaseBird>().SetSpeedLevel(Random.Range(3f, 4f));
			go.GetComponent<BaseBird>().BuildInit("BlueBird-"+bird2Num);
			go.GetComponent<BaseBird>().SetInitParent(transform);
			renderOrder = renderOrder + 1;
			go.GetComponent<BaseBird>().ResetSpriteOrderNum(renderOrder);
			bird2s[bird2Num] = go;
			bird2s[bird2Num].transform.parent = transform;
			int index =  Random.Range(0, bird2Pointers.Length);
			bird2s[bird2Num].transform.position = bird2Pointers[index].position;
			bird2Num = bird2Num + 1;
			GameUIManager.instance.ResetBirdNum(1);
		}
	}
	/// <summary>
	/// 生成Bird3
	/// </summary>
	/// <returns>The bird3.</returns>
	IEnumerator BuildBird3()
	{
		yield return new WaitForSeconds(0);
		if(bird3Num < bird3NumMax)
		{
			GameObject go = PrefabUtil.ProducePrefab(bird3PreName);
			go.GetComponent<BaseBird>().SetSpeedLevel(4);
			go.GetComponent<BaseBird>().BuildInit("BlackBird-"+bird3Num);
			go.GetComponent<BaseBird>().SetInitParent(transform);
			renderOrder = renderOrder + 1;
			go.GetComponent<BaseBird>().ResetSpriteOrderNum(renderOrder);
			bird3s[bird3Num] = go;
			bird3s[bird3Num].transform.parent = transform;
			int index =  Random.Range(0, bird3Pointers.Length);
			bird3s[bird3Num].transform.position = bird3Pointers[index].position;
			bird3Num = bird3Num + 1;
			GameUIManager.instance.ResetBirdNum(1);
		}
	}
	/// <summary>
	/// 生成Bird4
	/// </summary>
	/// <returns>The bird4.</returns>
	IEnumerator BuildBird4()
	{
		yield return new WaitForSeconds(0);
		if(bird4Num < bird4NumMax)
		{
			GameObject go = PrefabUtil.ProducePrefab(bird4PreName);
			go.GetComponent<BaseBird>().SetSpeedLevel(4);
			go.GetComponent<BaseBird>().BuildInit("RedBird-"+bird4Num);
			go.GetComponent<BaseBird>().SetInitParent(transform);
			renderOrder = renderOrder + 1;
			go.GetComponent<BaseBird>().ResetSpriteOrderNum(renderOrder);
			bird4s[bird4Num] = go;
			bird4s[bird4Num].transform.parent = transform;
			int index =  Random.Range(0, bird4Pointers.Length);
			bird4s[bird4Num].transform.position = bird4Pointers[index].position;
			bird4Num = bird4Num + 1;
			GameUIManager.instance.ResetBirdNum(1);
		}
	}
	
	
}
