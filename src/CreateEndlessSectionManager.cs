/*
 * Builds and maintains the endless-mode track as a rolling chain of pooled Section objects.
 * CreateGameScene seeds an id list with a random start id plus random ids, CreateNextSection
 * appends sections end to end, and RecyclePreSection despawns the oldest. mSectionList,
 * mEnterColliderList and mLeaveColliderList are filled and trimmed together, so index 0 of each
 * refers to the same section. HideSectionRoad keeps the id list, index and recorded positions, so
 * ResetSection can rebuild the last two sections where they stood.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///	无尽模式 瓦片
/// </summary>
public class CreateEndlessSectionManager : SystemBase
{
	///<summary>
	/// 无尽关卡随机最大数量
	///</summary>
	private const int MAX_RANDOM_SECTION_COUNT = 10; 
	
	/// <summary>
	/// section 预制体路径
	/// </summary>
	private const string SECTION_OBJECT_PATH = "Prefabs/Section"; 

	/// <summary>
	/// STS --- INIT
	/// </summary>
	private const string SECTION_DEFINE = "EndlessSpace"; 

	/// <summary>
	/// 无尽数据
	/// </summary>
	private EndlessModeData mEndlessModeData; 
	
	/// <summary>
	/// Id Index
	/// </summary>
	private int mSectionIndex = 0; 

	/// <summary>
	/// 已生成的 section 计数
	/// </summary>
	private int SectionCount;
	
	/// <summary>
	/// 关卡id list
	/// </summary>
	private List<string> mSectionIDList = new List<string>(); 

	/// <summary>
	/// section 集合
	/// </summary>
	private List<Section> mSectionList = new List<Section>(); 

	/// <summary>
	/// 触发碰撞体
	/// </summary>
	private List<Transform> mEnterColliderList = new List<Transform>(); 
	
	/// <summary>
	/// 离开碰撞体
	/// </summary>
	private List<Transform> mLeaveColliderList = new List<Transform>(); 

	/// <summary>
	/// 重新进入游戏 记录位置
	/// </summary>
	private Dictionary<string, Vector3> mRecordSectionPosMap = new Dictionary<string, Vector3>(); 
	
	/// <summary>
	/// 背景
	/// </summary>
	private GameBackgroundControl mBackgroundControl; 
	
	/// <summary>
	/// 战斗场景重置点
	/// </summary>
	private Vector3 mBattleSpaceResetPoint = Vector3.zero; 
	/// <summary>
	/// Guards lazy creation in Instance, so threads that race on first access still share one
	/// object.
	/// </summary>
	private static object mLock = new object();
	private static CreateEndlessSectionManager mInstance = null;
	
	/// <summary>
	/// 无尽数据
	/// </summary>
	public EndlessModeData pEndlessModeData
	{
		get { return mEndlessModeData; }
	}

	/// <summary>
	/// 无限模式 section 的list
	/// </summary>
	public List<Section> pSectionList
	{
		get { return mSectionList; }
	}
	
	/// <summary>
	/// 战斗场景重置点
	/// </summary>
	public Vector3 pBattleSpaceResetPoint
	{
		get { return mBattleSpaceResetPoint; }
		set { mBattleSpaceResetPoint = value; }
	}

	public static CreateEndlessSectionManager Instance
	{
		get
		{
			lock (mLock)
			{
				if (mInstance == null)
				{
					mInstance = new CreateEndlessSectionManager();
				}
				return mInstance;
			}
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	protected override void OnSystemInit()
	{
		base.OnSystemInit();
		GetEndlessData();
		// Runs after the data is loaded; the counter starts from zero for each init.
		SectionCount = 0;
	}
	
	protected override void OnSystemLateUpdate(float deltaTime)
	{
		base.OnSystemLateUpdate(deltaTime);
		if(mBackgroundControl!=null)
		{
			mBackgroundControl.LateUpdate(deltaTime);
		}
	}
	
	
	/// <summary>
	/// 获取无限模式的list
	/// </summary>
	protected void GetEndlessData()
	{
		mEndlessModeData = EndlessModeData.RandomData();
	}
	
	/// <summary>
	/// 获取随机的普通id
	/// </summary>
	protected string GetRandomSectionId()
	{
		// The id is roadSection plus one plus the random value; for example, with roadSection 2000
		// and a random value of 3, the id is "2004".
		int minId = mEndlessModeData.roadSection;
		minId += RandomHelper.GetRandom(mEndlessModeData.count) + 1;
		return minId.ToString();
	}

	/// <summary>
	/// 获取随机的levelId的数组
	/// </summary>
	/// <returns>The random section identifier array.</returns>
	protected string[] GetRandomSectionIdArray()
	{
		return GetRandomSection(MAX_RANDOM_SECTION_COUNT);
	}
	
	/// <summary>
	/// 获取随机的起始 id
	/// </summary>
	/// <returns>The random start identifier.</returns>
	protected string GetRandomStartId()
	{
		int randomValue = RandomHelper.GetRandom(mEndlessModeData.startGroup.Count);
		return mEndlessModeData.startGroup[randomValue].ToString();
	}
	
	/// <summary>
	///  获取随机的部分
	///  高度等同于起始数量 defaultBegin.Length
	/// </summary>
	/// <returns>The random.</returns>
	/// <param name="count">随机个的数量.</param>
	/// <param name="defaultBegin">起始数组</param>
	protected string[] GetRandomSection(int count, params string[] defaultBegin)
	{
		// Worked case: count 10 with one start id gives an 11-entry array; the start id is at
		// index 0 and indices 1 to 10 are random.
		int startLength = defaultBegin.Length;
		int totalLength = count + startLength;

		string[] randomArray = new string[totalLength];
		defaultBegin.CopyTo(randomArray, 0);
		for (int i = startLength; i < totalLength; ++i)
		{
			randomArray[i] = GetRandomSectionId();
		}
		return randomArray;
	}
	
	/// <summary>
	/// 检查Section id List
	/// </summary>
	protected void CheckSectionIDList()
	{
		// Once the index reaches the end of the list, another 10 random ids are appended, so
		// mSectionIDList[mSectionIndex] can always be read.
		if (mSectionIndex >= mSectionIDList.Count)
		{
			mSectionIDList.AddRange(GetRandomSectionIdArray());
		}
	}
	
	/// <summary>
	/// 创建关卡需要的环境
	/// </summary>
	public void CreateGameScene()
	{
		// The index resets, but mSectionIDList is cleared only in ExitGameScene; this call appends
		// to it.
		mSectionIndex = 0;
		// mEndlessModeData is set in OnSystemInit; without it, the scene is not built.
		if (mEndlessModeData == null)
		{
			Logger.Error("Missing Endless Mode Data");
			return;
		}

		mBackgroundControl = new GameBackgroundControl();
		mBackgroundControl.Init();
		EnvironmentManager.Instance.CreateEnvironment(mEndlessModeData.skyBox);
		mBackgroundControl.CreateBackground(mEndlessModeData.backGround);
		
		//起始id 不要改
		mSectionIDList.AddRange(GetRandomSection(MAX_RANDOM_SECTION_COUNT, GetRandomStartId()));
		//创建Section
		Section section = CreateSection(mSectionIDList[0], false, mSectionIndex);
		// Records where this section was placed, keyed by its name, so ResetSection can put a
		// rebuilt copy back there.
		if (mRecordSectionPosMap.ContainsKey(section.pSectionName))
		{
			mRecordSectionPosMap[section.pSectionName] = section.transform.position;
		}
		else
		{
			mRecordSectionPosMap.Add(section.pSectionName, section.transform.position);
		}
	}
	/// <summary>
	/// 生成 Section
	/// </summary>
	/// <param name="ID"></param>
	private Section CreateSection(string ID, bool useRecordPos, int sectionIndex)
	{
		//每第五个 section 换成特殊 section; a rebuilt section keeps the id recorded for it
		if (!useRecordPos)
		{
			// Only new sections advance the counter. A rebuild leaves it at 4 or below, so the
			// special branch is never taken for it.
			SectionCount++;
		}
		// The counter goes 1 to 4 for normal sections; the fifth new section takes this branch and
		// the counter resets to 0.
		if (SectionCount > 4)
		{
			// The integer overload of Random.Range excludes its maximum, so specialIndex is 1 to 4
			// and each case is reachable.
			int specialIndex = Random.Range(1, 5);
			switch (specialIndex)
			{
				case 1:
					ID = "30003";
					break;
				case 2:
					ID = "30005";
					break;
				case 3:
					ID = "30006";
					break;
				case 4:
					ID = "30009";
					break;
			}
			SectionCount = 0;
			// Writes the chosen id back into the list, so a later rebuild at this index loads the
			// same section.
			mSectionIDList[sectionIndex] = ID;
		}

		Transform sectionTrans = SpawnManager.Instance.SpawnItemByPath(SECTION_OBJECT_PATH, 5);
		if (null == sectionTrans)
		{
			return null;
		}
		// Detaches the spawned object from any parent so it sits at the top level of the scene.
		sectionTrans.parent = null;

		//初始化
		Section section = sectionTrans.GetComponent<Section>();
		section.InitByID(SECTION_DEFINE, ID, sectionIndex);
		// The section and its two colliders are appended together, which keeps the three lists
		// aligned for RemoveAt(0) in RecyclePreSection.
		mSectionList.Add(section);

		//触发碰撞体
		mEnterColliderList.Add(section.mEnterCollider);
		mLeaveColliderList.Add(section.mLeaveCollider);

		//重新记录位置
		if (useRecordPos && mRecordSectionPosMap.ContainsKey(section.pSectionName))
		{
			// The recorded position is applied only for rebuilds. New sections are placed by their
			// callers.
			sectionTrans.position =  mRecordSectionPosMap[section.pSectionName];
		}
		return section;
	}

	/// <summary>
	/// 是否进入 Section
	/// </summary>
	/// <param name="trans"></param>
	/// <returns></returns>
	public bool IsSectionEnterCollider(Transform trans)
	{
		// A transform counts as an enter trigger only if it belongs to a section that is currently
		// live.
		if (mEnterColliderList.IndexOf(trans) >= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否离开 Section
	/// </summary>
	/// <param name="trans"></param>
	/// <returns></returns>
	public bool IsSectionLeaveCollider(Transform trans)
	{
		if (mLeaveColliderList.IndexOf(trans) >= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 生成紧接着的Section
	/// </summary>
	public void CreateNextSection()
	{
		mSectionIndex++;
		CheckSectionIDList();
		Section section = CreateSection(mSectionIDList[mSectionIndex], false, mSectionIndex);
		//设置section位置
		Section lastSection = mSectionList[mSectionList.Count - 2];
		// The new section starts exactly at the previous section's end point, which chains the
		// track.
		section.transform.position = lastSection.mEndPosition.position;
		
		if (mRecordSectionPosMap.ContainsKey(section.pSectionName))
		{
			mRecordSectionPosMap[section.pSectionName] = section.transform.position;
		}
		else
		{
			mRecordSectionPosMap.Add(section.pSectionName, section.transform.position);
		}
	}
	
	/// <summary>
	/// 回收上一个的section
	/// </summary>
	public void RecyclePreSection()
	{
		// Keeps at least one section alive, so the Count-2 lookup in CreateNextSection has a
		// section to read.
		if (mSectionList.Count < 2)
		{
			return;
		}
		// Removes the oldest entry from all three lists in step, so they stay aligned.
		mEnterColliderList.RemoveAt(0);
		mLeaveColliderList.RemoveAt(0);
		mSectionList[0].Recycle();
		SpawnManager.Instance.DespawnItem(mSectionList[0].transform);
		mSectionList.RemoveAt(0);
	}
	
	/// <summary>
	/// 获取最近的重生点
	/// </summary>
	/// <returns>The nearest safe reborn point position.</returns>
	public Vector3 GetNearestSafeRebornPointPos(Transform role)
	{
		// Goes through sections oldest first and returns the first road that reports a point other
		// than DEFAULT_NEAREST_POINT; this is not a distance comparison across all roads.
		for (int i = 0; i < mSectionList.Count; i++)
		{
			for (int j = 0; j < mSectionList[i].pRoadList.Count; j++)
			{
				Vector3 roadPos = mSectionList[i].pRoadList[j].GetNearestRoad(role);
				if (roadPos != RoadBase.DEFAULT_NEAREST_POINT)
				{
					return roadPos;
				}
			}
		}
		// Vector3.zero is returned when no road in any live section gives a point.
		return Vector3.zero;
	}

	/// <summary>
	/// 获取含有最近重生点的Section
	/// </summary>
	/// <returns>The nearest safe reborn section.</returns>
	public Section GetNearestSafeRebornSection(Transform role)
	{
		// Uses the same search order as GetNearestSafeRebornPointPos, so both methods pick the
		// same section; null means none matched.
		for (int i = 0; i < mSectionList.Count; i++)
		{
			for (int j = 0; j < mSectionList[i].pRoadList.Count; j++)
			{
				Vector3 roadPos = mSectionList[i].pRoadList[j].GetNearestRoad(role);
				if (roadPos != RoadBase.DEFAULT_NEAREST_POINT)
				{
					return mSectionList[i];
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// 退出无限模式
	/// </summary>
	public void ExitGameScene()
	{
		mEnterColliderList.Clear();
		mLeaveColliderList.Clear();
		if(mBackgroundControl!=null)
		{
			mBackgroundControl.Destroy();
		}
		for (int i = 0; i < mSectionList.Count; i++)
		{
			mSectionList[i].Recycle();
			SpawnManager.Instance.DespawnItem(mSectionList[i].transform);
		}
		mSectionList.Clear();
		// Clearing the ids and recorded positions means the next CreateGameScene starts fresh from
		// a new start id.
		mSectionIDList.Clear();
		mRecordSectionPosMap.Clear();
	}

	/// <summary>
	/// 进入失败 隐藏section
	/// </summary>
	public void HideSectionRoad()
	{
		mEnterColliderList.Clear();
		mLeaveColliderList.Clear();
		if(mBackgroundControl!=null)
		{
			mBackgroundControl.Destroy();
		}
		for (int i = 0; i < mSectionList.Count; i++)
		{
			mSectionList[i].Recycle();
			SpawnManager.Instance.DespawnItem(mSectionList[i].transform);
		}
		// Unlike ExitGameScene, this leaves mSectionIDList, mSectionIndex and mRecordSectionPosMap
		// in place, because ResetSection reads them.
		mSectionList.Clear();
	}


	/// <summary>
	/// 重新生成recycle的上一个Section
	/// </summary>
	public void ResetSection()
	{
		mBackgroundControl = new GameBackgroundControl();
		mBackgroundControl.Init();
		EnvironmentManager.Instance.CreateEnvironment(mEndlessModeData.skyBox);
		mBackgroundControl.CreateBackground(mEndlessModeData.backGround);

		//需要把现在两个section重生
		//先重生前一个
		if (mSectionIndex > 0)
		{
			// The previous section is rebuilt first so mSectionList keeps oldest-first order,
			// which RecyclePreSection and CreateNextSection depend on. With an index of 3,
			// sections 2 and then 3 are rebuilt.
			int preIndex = mSectionIndex - 1;
			CreateSection(mSectionIDList[preIndex], true, preIndex);
		}
		//再重生后一个
		CreateSection(mSectionIDList[mSectionIndex], true, mSectionIndex);
	}
}
