/*
 * Builds enemy waves: 自动组装生成敌人 turns c层数, a wave type and wave counters into an enemy count and
 * per-enemy stats, records the count in ScrEnemyManageCC, and starts one 组装组合生产单个敌人 coroutine per
 * enemy. Each enemy gets a class index and a seven-slot part array, and its HP, attack, move
 * speed, attack speed and range come from scaling a shared base stat by the lookup tables below,
 * indexed by those parts. The coroutine waits out a type-dependent delay and any scene loading or
 * boss flags, then instantiates the prefab, registers it in ScrEnemyManageCC.AllEnemys and hands
 * over the stats. Start must have run before a coroutine reaches its spawn step, because that step
 * uses the cached manager. GetArmsRatioByWaveNum and GetArmsListByWaveNumAndArmRatio split a
 * wave-sized total across six groups.
 */
using System.Collections;
using System.Collections.Generic;
using ZendaNix;
using UnityEngine;

public class ScrEnemyCreateCC : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so an instance that wakes later replaces an earlier one.
	/// </summary>
	public static ScrEnemyCreateCC Instance;

	/// <summary>
	/// Bumped once per enemy and never reset here; it becomes the enemy's id and the last part of
	/// its name.
	/// </summary>
	private int ID_lj;

	public List<GameObject> EnemyObj_high_list = new List<GameObject>();
	public List<GameObject> EnemyObj_low__list = new List<GameObject>();

	/// <summary>
	/// Prefabs indexed by class 0 to 2. This list is used when DF.Eff_小兵高显 is true and
	/// EnemyObj_list_Low otherwise, so both need at least three entries.
	/// </summary>
	public List<GameObject> EnemyObj_list = new List<GameObject>();
	public List<GameObject> EnemyObj_list_Low = new List<GameObject>();

	private float 生产敌人延迟_计时器;

	/// <summary>
	/// Each coroutine writes it and reads [0] as x and [1] as z in the same step, with no yield in
	/// between.
	/// </summary>
	private float[] ls_z;

	private ScrEnemyManageCC enemyManage;

	/// <summary>
	/// Runs 1 to 15, then wraps to 0, once per wave. Coroutines read it only when they spawn, after
	/// their delay, so a late spawn can see a later wave's value.
	/// </summary>
	private int ls_累计阀;

	/// <summary>
	/// Never changed in this class, so every enemy name carries 1 here.
	/// </summary>
	private int 层数 = 1;

	private readonly int[] 敌人x_HP_z = new int[6];

	private readonly int[] 敌人xAtk_z = new int[6];

	private readonly int[] 生产x敌人的距离 = new int[]
	{
		1,
		2,
		0,
		4,
		6,
		2
	};

	private readonly float[] 敌人xAtkSP_z = new float[]
	{
		0.5f,
		0.7f,
		1.2f,
		1f,
		1.2f,
		0.2f
	};

	private readonly float[] 敌人xAtkRG_z = new float[]
	{
		1.1f,
		2.6f,
		1.5f,
		5f,
		2.1f,
		8f
	};

	private readonly float[] 敌人xMoveSP_z = new float[]
	{
		1.5f,
		1.8f,
		1f,
		2.5f,
		3.5f,
		2f
	};

	/// <summary>
	/// Indexed by class; class 2 takes its own branch and never reads this or 兵种大类的Move.
	/// </summary>
	private readonly float[] 兵种大类的Hp百分比 = new float[]
	{
		4f,
		1f,
		1f
	};

	private readonly float[] 兵种大类的Move = new float[]
	{
		1f,
		1.5f,
		3f,
		0.5f
	};

	private readonly float[] 手甲Sp百分比 = new float[]
	{
		1f,
		1f,
		1.2f,
		1.4f,
		1.6f
	};

	/// <summary>
	/// Indexed by the 头 part; the highest 头 cap, 9, is the last of its ten entries.
	/// </summary>
	private readonly float[] 头Hp百分比 = new float[]
	{
		1f,
		1.3f,
		1.6f,
		1.8f,
		2.5f,
		2.8f,
		3f,
		3.5f,
		4f,
		5f
	};

	private readonly float[] 脚Move百分比 = new float[]
	{
		1f,
		1f,
		1.5f,
		1.9f
	};

	private readonly float[] 胸甲Hp百分比 = new float[]
	{
		1f,
		1f,
		1.3f,
		1.6f,
		2f,
		2.5f
	};

	/// <summary>
	/// The three 右手 tables have nine entries each and are indexed by part 1, whose cap tops out at
	/// 8.
	/// </summary>
	private readonly float[] 右手Atk百分比 = new float[]
	{
		0.02f,
		0.08f,
		0.04f,
		0.24f,
		0.3f,
		0.14f,
		0.2f,
		0.04f,
		0.06f
	};

	private readonly float[] 右手攻速 = new float[]
	{
		0.3f,
		0.4f,
		1.4f,
		0.1f,
		0.15f,
		0.2f,
		0.2f,
		3f,
		4f
	};

	private readonly float[] 右手攻距 = new float[]
	{
		1.5f,
		0.3f,
		2.8f,
		1.5f,
		2.5f,
		1.5f,
		2.5f,
		2.5f,
		3.5f
	};

	/// <summary>
	/// The 左手 tables are indexed by part 0; from index 5 up, the 左手 part also sets attack range.
	/// </summary>
	private readonly float[] 左手Atk百分比 = new float[]
	{
		0.02f,
		0.02f,
		0.02f,
		0.02f,
		0.02f,
		0.06f,
		0.12f,
		0.16f,
		0.2f
	};

	private readonly float[] 左手攻距 = new float[]
	{
		0.4f,
		0.5f,
		2f,
		2f,
		2f,
		4f,
		7f,
		9f,
		11f
	};

	private readonly float[] 左手攻速 = new float[]
	{
		1f,
		0.3f,
		0.3f,
		0.3f,
		0.3f,
		2f,
		0.5f,
		0.5f,
		0.5f
	};

	private readonly float[] 左手Hp百分比 = new float[]
	{
		1f,
		2f,
		3f,
		4f,
		5f,
		0.03f,
		0.03f,
		0.05f,
		0.1f
	};

	protected void Awake()
	{
		ScrEnemyCreateCC.Instance = this;
	}

	private void Start()
	{
		// Cached here because the spawn coroutine uses this field rather than the static instance.
		this.enemyManage = ScrEnemyManageCC.Instance;
	}

	/// <summary>
	/// Logs and calls FreezeAC(10f) when c层数 is at least two below DataBoNum_yg - 999, or when it
	/// reaches 330. With DataBoNum_yg 1010 the reference is 11: c层数 9 triggers it, while 10 and 11
	/// do not.
	/// </summary>
	private void 判外挂_业务逻辑(int c层数)
	{
		if (DF.playerData.DataBoNum_yg - 999 != c层数 && c层数 <= DF.playerData.DataBoNum_yg - 999 - 2)
		{
			Debug.LogError("外挂处理 = 2");
			GameManager.Instance.FreezeAC(10f);
		}
		if (c层数 >= 330)
		{
			Debug.LogError("外挂处理 = 2_1");
			GameManager.Instance.FreezeAC(10f);
		}
	}

	/// <summary>
	/// Types 0, 1 and 2 each change the base stat, the spawn distances and the count; any other
	/// type uses the type-0 count table. 当前刷波类型 is stored first because each coroutine runs
	/// synchronously up to its first yield and reads it during this loop.
	/// </summary>
	public void 自动组装生成敌人(int c层数, int cType, int c当前波次, int c副本当前波次)
	{
		if (ScrEnemyManageCC.Instance)
		{
			ScrEnemyManageCC.Instance.当前刷波类型 = cType;
		}
		this.判外挂_业务逻辑(c层数);
		this.ls_累计阀++;
		if (this.ls_累计阀 > 15)
		{
			this.ls_累计阀 = 0;
		}
		// Every value up to 4, including zero and negatives, behaves as 1.
		if (c层数 <= 4)
		{
			c层数 = 1;
		}
		int 敌人数量 = c层数 + 30;
		// The 3.01 divisor keeps multiples of 3 one step lower: a digit of 3 gives (int)1.997 = 1,
		// and a digit of 9 gives (int)3.99 = 3.
		int 层数系数 = (int)(Utils.Get10进制_个位数(c层数) / 3.01f + 1f);
		int 波次系数 = (int)(Utils.Get10进制_个位数(c副本当前波次) / 3.01f + 1f);
		// Base stat for HP and attack. With floor 10 and 层数系数 = 1: 10*10*1/2 = 50, 50/2.11 ≈ 23.7,
		// +1 gives 24.
		int 基础属性 = (int)((c层数 * c层数 * 层数系数 / 2) / 2.11f + 1f);
		// Integer division comes first: c层数 25 gives 25/10 = 2, so 基础距 = (int)3.66 = 3 and 随机距 =
		// (int)2.66 = 2.
		int 基础距 = (int)(3f + (c层数 / 10) / 3.01f);
		int 随机距 = (int)(2f + (c层数 / 10) / 3.01f);
		if (cType == 0)
		{
			// For type 0, 随机距 is at least 2 + 8 + 2 = 12, so the clamp below always resets it to 8
			// and 5.
			基础距 += 2 + c层数 * 2;
			随机距 += 8 + c层数 * 2;
			基础属性 = c层数 * c层数 * 层数系数 / 5;
		}
		else if (cType == 1)
		{
			基础属性 *= 4;
			// This raise comes after 敌人数量 and the stats above used the old value; the part caps,
			// class range and later scaling see the raised one.
			c层数++;
			随机距 += 3;
		}
		else if (cType == 2)
		{
			基础距 = 3 + 波次系数 / 4;
			随机距 = 2 + 波次系数 / 4;
			// Integer math: 基础属性 24 at wave 5 gives 24*5/20 = 6.
			基础属性 = 基础属性 * c副本当前波次 / 20;
		}
		// Any combined distance of 12 or more becomes 8 + 5.
		if (随机距 + 基础距 >= 12)
		{
			随机距 = 5;
			基础距 = 8;
		}
		// Types other than 1 and 2 scale with DF.Eff_小兵数量 (Eff 2 below 10 gives 16). Type 2 uses
		// fixed counts, and type 1 adds 50 and then multiplies.
		if (cType != 1 && cType != 2)
		{
			if (c层数 < 10)
			{
				敌人数量 = 8 * DF.Eff_小兵数量;
			}
			else if (c层数 < 30)
			{
				敌人数量 = 10 * DF.Eff_小兵数量;
			}
			else if (c层数 < 90)
			{
				敌人数量 = 12 * DF.Eff_小兵数量;
			}
			else if (c层数 < 120)
			{
				敌人数量 = 10 * DF.Eff_小兵数量;
			}
			else if (c层数 < 150)
			{
				敌人数量 = 9 * DF.Eff_小兵数量;
			}
			else
			{
				敌人数量 = 7 * DF.Eff_小兵数量;
			}
		}
		else if (cType == 2)
		{
			if (c层数 < 10)
			{
				敌人数量 = 22;
			}
			else if (c层数 < 30)
			{
				敌人数量 = 33;
			}
			else if (c层数 < 90)
			{
				敌人数量 = 44;
			}
			else if (c层数 < 120)
			{
				敌人数量 = 55;
			}
			else if (c层数 < 150)
			{
				敌人数量 = 44;
			}
			else
			{
				敌人数量 = 33;
			}
		}
		else
		{
			// c層数 10 set 敌人数量 to 40 before the type-1 raise; adding 50 gives 90, and the raised 11
			// is under 60.2, so the count becomes 450.
			敌人数量 += 50;
			if (c层数 < 60.2f)
			{
				敌人数量 = (int)(敌人数量 * 5f);
			}
			else if (c层数 < 90.3f)
			{
				敌人数量 = (int)(敌人数量 * 3f);
			}
			else
			{
				敌人数量 = (int)(敌人数量 * 2.5f);
			}
		}
		// Recorded before any enemy exists, because every spawn is delayed.
		ScrEnemyManageCC.Instance.每波敌人数量.Add(敌人数量);
		int[] 左手范围 = new int[2];
		int[] 右手范围 = new int[]
		{
			1,
			1
		};
		int[] 手甲范围 = new int[]
		{
			1,
			4
		};
		int[] 脚范围 = new int[]
		{
			1,
			3
		};
		int[] 头范围 = new int[]
		{
			1,
			1
		};
		int[] 胸甲范围 = new int[]
		{
			1,
			0
		};
		int[] 肩甲范围 = new int[2];
		// Each call rebuilds the same caps; indexes 0 to 4 are the 左手, 右手, 头, 肩甲 and 胸甲 caps.
		左手范围[1] = this.根据层数返回不同部件的范围区间(c层数)[0];
		右手范围[1] = this.根据层数返回不同部件的范围区间(c层数)[1];
		头范围[1] = this.根据层数返回不同部件的范围区间(c层数)[2];
		肩甲范围[1] = this.根据层数返回不同部件的范围区间(c层数)[3];
		胸甲范围[1] = this.根据层数返回不同部件的范围区间(c层数)[4];
		int[] 兵种范围 = new int[2];
		// c层数 80 matches the first test, so the class cap of 2 starts at 81.
		if (c层数 >= 40 && c层数 <= 80)
		{
			兵种范围[1] = 1;
		}
		else if (c层数 >= 80)
		{
			兵种范围[1] = 2;
		}
		float 技能攻击系数 = 1f;
		// The scan runs only when 16021 is present; the first of 16023, 16022 or 16021 met in list
		// order then picks 0.2, 0.3 or 0.4.
		if (Utils.YFHaveSkId(16021, DF.pDt.HjSkList))
		{
			for (int i = 0; i < DF.pDt.HjSkList.Count; i++)
			{
				if (DF.pDt.HjSkList[i] == 16023)
				{
					技能攻击系数 = 0.2f;
					break;
				}
				if (DF.pDt.HjSkList[i] == 16022)
				{
					技能攻击系数 = 0.3f;
					break;
				}
				if (DF.pDt.HjSkList[i] == 16021)
				{
					技能攻击系数 = 0.4f;
					break;
				}
			}
		}
		for (int j = 0; j < 敌人数量; j++)
		{
			this.ID_lj++;
			int hp = 基础属性 + 1;
			int atk = 基础属性 + 1;
			float cMoveSP;
			float cAtkSP;
			float cAtkRG;
			int[] 组装零件组 = new int[7];
			int 兵种类型 = Utils.GetR兵种(兵种范围[0], 兵种范围[1] + 1);
			if (兵种类型 == 2)
			{
				// Class 2 skips the parts, so its 组装零件组 stays all zeros, and its attack drops to
				// about 30% of the base.
				atk = (int)(atk * 0.2982f) + 1;
				cMoveSP = 1.5f * Utils.GetR(0.7f, 2.3f);
				cAtkSP = 0.1f * Utils.GetR(0.7f, 2.3f);
				cAtkRG = (8 + 层数系数) * Utils.GetR(0.5f, 1.5f);
			}
			else
			{
				// A 左手 cap of 5 or more (c层数 50 and up) picks through GetR盾弓法(1, 4), a cap of 4
				// through (1, 3) and 3 through (1, 2); lower caps leave part 0 at 0.
				if (左手范围[1] + 1 >= 6)
				{
					组装零件组[0] = Utils.GetR盾弓法(1, 4);
				}
				else if (左手范围[1] + 1 >= 5)
				{
					组装零件组[0] = Utils.GetR盾弓法(1, 3);
				}
				else if (左手范围[1] + 1 >= 4)
				{
					组装零件组[0] = Utils.GetR盾弓法(1, 2);
				}
				else
				{
					组装零件组[0] = 0;
				}
				组装零件组[1] = Utils.GetR(右手范围[0], 右手范围[1] + 1);
				组装零件组[2] = Utils.GetR(头范围[0], 头范围[1] + 1);
				// Part 3 feeds no stat in this method and is only carried in the array.
				组装零件组[3] = Utils.GetR(肩甲范围[0], 肩甲范围[1] + 1);
				组装零件组[4] = Utils.GetR(胸甲范围[0], 胸甲范围[1] + 1);
				组装零件组[5] = Utils.GetR(手甲范围[0], 手甲范围[1] + 1);
				组装零件组[6] = Utils.GetR(脚范围[0], 脚范围[1] + 1);
				if (组装零件组[0] >= 6)
				{
					组装零件组[1] = 0;
					组装零件组[2] = 6;
					组装零件组[4] = 1;
				}
				// Multiplies the chosen 左手, 头, 胸甲 and class factors with a Utils.GetR(0.7f, 1.3f)
				// factor, then adds 1.
				hp = (int)(hp * this.左手Hp百分比[组装零件组[0]] * this.头Hp百分比[组装零件组[2]] * this.胸甲Hp百分比[组装零件组[4]] * this.兵种大类的Hp百分比[兵种类型] * Utils.GetR(0.7f, 1.3f)) + 1;
				// Attack adds the two hand shares: parts 0 and 1 give 0.02 + 0.08 = 0.10, so base
				// 25 with factors 0.3 and 1 gives (int)0.75 + 1 = 1.
				atk = (int)(atk * (this.左手Atk百分比[组装零件组[0]] + this.右手Atk百分比[组装零件组[1]]) * Utils.GetR(0.2f, 0.4f) * 技能攻击系数) + 1;
				if (技能攻击系数 != 1f)
				{
					// Any reduced coefficient also subtracts 6, floored at 0.
					atk -= 6;
					if (atk <= 0)
					{
						atk = 0;
					}
				}
				cMoveSP = this.兵种大类的Move[兵种类型] * this.脚Move百分比[组装零件组[6]] * Utils.GetR(0.7f, 1.3f);
				// Takes the smaller of the two hand speeds and scales it by the 手甲 factor.
				if (this.左手攻速[组装零件组[0]] >= this.右手攻速[组装零件组[1]])
				{
					cAtkSP = this.右手攻速[组装零件组[1]] * this.手甲Sp百分比[组装零件组[5]] * Utils.GetR(0.7f, 1.3f);
				}
				else
				{
					cAtkSP = this.左手攻速[组装零件组[0]] * this.手甲Sp百分比[组装零件组[5]] * Utils.GetR(0.7f, 1.3f);
				}
				// 左手 parts 5 and above set the range; below that, the 右手 part does.
				if (组装零件组[0] >= 5)
				{
					cAtkRG = this.左手攻距[组装零件组[0]] * Utils.GetR(0.7f, 1.3f);
				}
				else
				{
					cAtkRG = this.右手攻距[组装零件组[1]] * Utils.GetR(0.7f, 1.3f);
				}
			}
			if (cType == 2 || cType == 3)
			{
				atk = 1;
			}
			// Overrides every stat from c层数 360; the type scaling below still runs on these
			// values.
			if (c层数 >= 360)
			{
				hp = 10000000;
				atk = 10000000;
				cAtkRG *= 2f;
				cAtkSP *= 2f;
				cMoveSP *= 2f;
			}
			if (cType == 1 && c层数 >= 150f)
			{
				// Type 1 from the raised c层数 150 scales by Get10进制_个位数(c层数 - 150).
				atk = (int)((float)atk * (float)Utils.Get10进制_个位数(c层数 - 150) * 1.61f);
				cMoveSP += Utils.GetR(0f, (float)Utils.Get10进制_个位数(c层数 - 150)) / 4.1f;
				hp *= Utils.Get10进制_个位数(c层数 - 150);
			}
			else if (cType == 0)
			{
				// Type 0 multiplies HP by the digit and divides attack by its square.
				hp *= Utils.Get10进制_个位数(c层数);
				atk /= Utils.Get10进制_个位数(c层数) * Utils.Get10进制_个位数(c层数);
			}
			if (cType != 1 && cType != 2)
			{
				// The count was multiplied by Eff, while HP is divided by Eff squared: Eff 2 gives
				// hp*20/4 + 2, five times plus 2.
				hp = (int)(hp * 20f / (DF.Eff_小兵数量 * DF.Eff_小兵数量) + 2f);
			}
			// Catches values at or above 1e8 and anything below 1, including an int that wrapped
			// negative.
			if (hp >= 1E+08f || hp < 1)
			{
				hp = 90000900;
			}
			// Final HP is (hp + 1) times DF.小兵血量倍数, and range gets +1.
			base.StartCoroutine(this.组装组合生产单个敌人(兵种类型, cType, this.ID_lj, 基础距, 随机距, (int)(hp * DF.小兵血量倍数 + DF.小兵血量倍数), atk, cMoveSP, cAtkSP, cAtkRG + 1f, 组装零件组));
		}
		ScrUILeftPanle.Instance.刷新剩余敌人数量();
	}

	/// <summary>
	/// Spawns one enemy after its delay. Everything up to the first yield runs inside the caller's
	/// loop.
	/// </summary>
	private IEnumerator 组装组合生产单个敌人(int c兵种类型, int c副本类型, int cId, int c基础距, int c随机距, int cHP, int cAtk, float cMoveSP, float cAtkSP, float cAtkRG, int[] c组装零件组)
	{
		float min = 0.001f;
		float max = 5.01f;
		int 当前刷波类型 = ScrEnemyManageCC.Instance.当前刷波类型;
		// Types 2 and 3 spawn almost at once. Type 1 is checked last, so it wins when one of the
		// two values is 1 and the other is 2 or 3.
		if (c副本类型 == 2 || c副本类型 == 3 || 当前刷波类型 == 2 || 当前刷波类型 == 3)
		{
			max = 0.001f;
		}
		if (c副本类型 == 1 || 当前刷波类型 == 1)
		{
			max = 30.001f;
		}
		float 生产敌人随机延迟 = Utils.GetR(min, max);
		float ls_boss环节根据时间产生的强度 = 1f;
		float ls_boss环节根据时间产生的大小 = 1f;
		if (c副本类型 == 1 || 当前刷波类型 == 1)
		{
			// For type 1 the delay also sets strength and scale. A delay of 26 gives strength ≈
			// 2.0 and size 18/10.001 ≈ 1.8, clamped to 1.6. A delay of 1 gives strength ≈ 0.08 and
			// size 0.55, raised to 0.8.
			ls_boss环节根据时间产生的强度 = 生产敌人随机延迟 / 13.001f;
			ls_boss环节根据时间产生的大小 = (生产敌人随机延迟 / 2f + 5f) / 10.001f;
			if (ls_boss环节根据时间产生的大小 < 0.8f)
			{
				ls_boss环节根据时间产生的大小 = 0.8f;
			}
			else if (ls_boss环节根据时间产生的大小 > 1.6f)
			{
				ls_boss环节根据时间产生的大小 = 1.6f;
			}
		}
		yield return new WaitForSeconds(生产敌人随机延迟);
		// Scene loading and the boss phase hold the spawn until they end.
		while (GameManager.Instance.加载场景中阀 || (DF.GoBoos时期_准备阀 && c副本类型 != 1) || (DF.GoBoos时期阀 && c副本类型 != 1))
		{
			yield return null;
		}
		// No guide is played here to finish, so a first game's spawn waits only one frame.
		if (!DF.playerData.Guide)
		{
			yield return null;
		}
		// Class 2 spawns 5 farther out, but only the GetRoundfunction path reads c基础距, so type 0
		// placement ignores it.
		if (c兵种类型 == 2 && c副本类型 != 2 && c副本类型 != 3)
		{
			c基础距 += 5;
		}
		// Type 0 places by ls_累计阀 as it stands now; other types pass c基础距 and c随机距 to
		// Utils.GetRoundfunction.
		if (c副本类型 == 0)
		{
			this.ls_z = Utils.Get每个关卡刷兵随机坐标点(this.ls_累计阀, c副本类型);
		}
		else
		{
			this.ls_z = Utils.GetRoundfunction((float)c基础距, c随机距);
		}
		ScrEnemy_1CC scrEnemy_1CC;
		if (DF.Eff_小兵高显)
		{
			scrEnemy_1CC = Object.Instantiate<GameObject>(this.EnemyObj_list[c兵种类型], new Vector3(this.ls_z[0], 0f, this.ls_z[1]), Quaternion.identity).GetComponent<ScrEnemy_1CC>();
		}
		else
		{
			scrEnemy_1CC = Object.Instantiate<GameObject>(this.EnemyObj_list_Low[c兵种类型], new Vector3(this.ls_z[0], 0f, this.ls_z[1]), Quaternion.identity).GetComponent<ScrEnemy_1CC>();
		}
		scrEnemy_1CC.transform.localScale = new Vector3(ls_boss环节根据时间产生的大小, ls_boss环节根据时间产生的大小, ls_boss环节根据时间产生的大小);
		scrEnemy_1CC.transform.SetParent(GameController.Instance.小兵节点.transform);
		// Added last, so Count - 1 below is this enemy; nothing else runs between the Add and
		// those reads.
		this.enemyManage.AllEnemys.Add(scrEnemy_1CC);
		int enemyCount = this.enemyManage.AllEnemys.Count;
		// HP is multiplied here by the type-1 strength, which is 1 for other types.
		this.enemyManage.AllEnemys[enemyCount - 1].SetEnemyBrith_组合(cId, c副本类型, c兵种类型, cHP * ls_boss环节根据时间产生的强度, cAtk, cMoveSP, cAtkSP, cAtkRG, c组装零件组);
		// Part 1 = 3 with id 42 gives enemy_3_1_42.
		this.enemyManage.AllEnemys[enemyCount - 1].name = "enemy_" + c组装零件组[1] + "_" + this.层数 + "_" + cId;
		// When the monster view is on but no enemy holds the camera, this spawn gives it to the
		// enemy at Count/divisor - 1: index 0 with one enemy, and 5/2 - 1 = 1 with five.
		if (DF.摄像机是否处于怪物视角 && DF.摄像机处于几号怪物 == -1)
		{
			Debug.Log("创建时因为没有摄像机所以创建给小怪");
			DF.摄像机处于几号怪物 = 0;
			int divisor = 1;
			if (ScrEnemyManageCC.Instance.AllEnemys.Count >= 2)
			{
				divisor = 2;
			}
			this.enemyManage.AllEnemys[this.enemyManage.AllEnemys.Count / divisor - 1].camera_obj.SetActive(true);
			ScrEnemyManageCC.Instance.AllEnemys[this.enemyManage.AllEnemys.Count / divisor - 1].摄像机目前是否在我的身上 = true;
			ScrUILeftPanle.Instance.小兵头像Group.SetActive(true);
			GameController.Instance.camera_Main.SetActive(false);
		}
		yield break;
	}

	/// <summary>
	/// Returns caps in the order 左手, 右手, 头, 肩甲, 胸甲; c层数 25 gives [2, 4, 3, 1, 2]. The 80-89 band
	/// and 90 and up give the same caps.
	/// </summary>
	public int[] 根据层数返回不同部件的范围区间(int c层数)
	{
		int[] 左手范围 = new int[2];
		int[] 右手范围 = new int[]
		{
			1,
			1
		};
		int[] 头范围 = new int[]
		{
			1,
			1
		};
		int[] 肩甲范围 = new int[2];
		int[] 胸甲范围 = new int[2];
		if (c层数 <= 3)
		{
			头范围[1] = 1;
			胸甲范围[1] = 1;
			肩甲范围[1] = 1;
			左手范围[1] = 0;
			右手范围[1] = 1;
		}
		else if (c层数 <= 5)
		{
			头范围[1] = 2;
			胸甲范围[1] = 1;
			肩甲范围[1] = 1;
			左手范围[1] = 1;
			右手范围[1] = 2;
		}
		else if (c层数 <= 9)
		{
			头范围[1] = 2;
			胸甲范围[1] = 2;
			肩甲范围[1] = 1;
			左手范围[1] = 2;
			右手范围[1] = 2;
		}
		else if (c层数 <= 14)
		{
			头范围[1] = 2;
			胸甲范围[1] = 2;
			肩甲范围[1] = 1;
			左手范围[1] = 1;
			右手范围[1] = 3;
		}
		else if (c层数 <= 19)
		{
			头范围[1] = 3;
			胸甲范围[1] = 2;
			肩甲范围[1] = 1;
			左手范围[1] = 2;
			右手范围[1] = 3;
		}
		else if (c层数 <= 29)
		{
			头范围[1] = 3;
			胸甲范围[1] = 2;
			肩甲范围[1] = 1;
			左手范围[1] = 2;
			右手范围[1] = 4;
		}
		else if (c层数 <= 39)
		{
			头范围[1] = 4;
			胸甲范围[1] = 3;
			肩甲范围[1] = 1;
			左手范围[1] = 3;
			右手范围[1] = 4;
		}
		else if (c层数 <= 49)
		{
			头范围[1] = 5;
			胸甲范围[1] = 4;
			肩甲范围[1] = 2;
			左手范围[1] = 4;
			右手范围[1] = 5;
		}
		else if (c层数 <= 59)
		{
			头范围[1] = 6;
			胸甲范围[1] = 5;
			肩甲范围[1] = 2;
			左手范围[1] = 5;
			右手范围[1] = 6;
		}
		else if (c层数 <= 69)
		{
			头范围[1] = 7;
			胸甲范围[1] = 5;
			肩甲范围[1] = 2;
			左手范围[1] = 6;
			右手范围[1] = 7;
		}
		else if (c层数 <= 79)
		{
			头范围[1] = 8;
			胸甲范围[1] = 5;
			肩甲范围[1] = 2;
			左手范围[1] = 7;
			右手范围[1] = 8;
		}
		else if (c层数 <= 89)
		{
			头范围[1] = 9;
			胸甲范围[1] = 5;
			肩甲范围[1] = 2;
			左手范围[1] = 8;
			右手范围[1] = 8;
		}
		else
		{
			头范围[1] = 9;
			胸甲范围[1] = 5;
			肩甲范围[1] = 2;
			左手范围[1] = 8;
			右手范围[1] = 8;
		}
		int[] 范围区间 = new int[5];
		范围区间[0] = 左手范围[1];
		范围区间[1] = 右手范围[1];
		范围区间[2] = 头范围[1];
		范围区间[3] = 肩甲范围[1];
		范围区间[4] = 胸甲范围[1];
		return 范围区间;
	}

	/// <summary>
	/// Before scaling, each band's six shares add to 1; then every share is multiplied by its own
	/// Utils.GetR(0.2f, 1.8f) call. Waves up to 5 put all weight on group 0, and the 51-60 and
	/// 61-70 bands share the same values.
	/// </summary>
	public float[] GetArmsRatioByWaveNum(int waveNum)
	{
		float[] ratio = new float[6];
		if (waveNum <= 5)
		{
			ratio[0] = 1f;
			ratio[1] = 0f;
			ratio[2] = 0f;
			ratio[3] = 0f;
			ratio[4] = 0f;
			ratio[5] = 0f;
		}
		else if (waveNum <= 10)
		{
			ratio[0] = 0.8f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 20)
		{
			ratio[0] = 0.7f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 30)
		{
			ratio[0] = 0.6f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 40)
		{
			ratio[0] = 0.5f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 50)
		{
			ratio[0] = 0.4f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 60)
		{
			ratio[0] = 0.3f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 70)
		{
			ratio[0] = 0.3f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 80)
		{
			ratio[0] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 90)
		{
			ratio[0] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.3f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 100)
		{
			ratio[0] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.3f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.3f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 150)
		{
			ratio[0] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.3f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.3f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.2f * Utils.GetR(0.2f, 1.8f);
		}
		else
		{
			ratio[0] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[1] = 0f * Utils.GetR(0.2f, 1.8f);
			ratio[2] = 0.4f * Utils.GetR(0.2f, 1.8f);
			ratio[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[4] = 0.1f * Utils.GetR(0.2f, 1.8f);
			ratio[5] = 0.4f * Utils.GetR(0.2f, 1.8f);
		}
		return ratio;
	}

	public int[] GetArmsListByWaveNumAndArmRatio(int waveNum, float[] ratio)
	{
		// Wave 1 gives 30, wave 10 gives 130 and wave 15 gives 147; from wave 16 the cap of 150
		// applies. ratio needs six entries.
		int total = (int)(System.Math.Log10((double)waveNum) * 100.0) + 30;
		if (total >= 150)
		{
			total = 150;
		}
		int[] counts = new int[]
		{
			1,
			0,
			0,
			0,
			0,
			0
		};
		// Shares are truncated, then group 0 is replaced by the remainder so the counts add up to
		// total: total 130 with shares 0.8 and 0.2 gives 26 for group 1 and 104 for group 0.
		for (int i = 0; i < counts.Length; i++)
		{
			counts[i] = (int)(total * ratio[i]);
		}
		counts[0] = total - counts[1] - counts[2] - counts[3] - counts[4] - counts[5];
		// If the other five already exceed total, group 0 becomes 0 and the sum is larger than
		// total.
		if (counts[0] < 0)
		{
			counts[0] = 0;
		}
		return counts;
	}
}
