using System.Collections;
using System.Collections.Generic;
using ZendaNix;
using UnityEngine;

public class ScrEnemyCreateCC : MonoBehaviour
{
	public static ScrEnemyCreateCC Instance;

	private int ID_lj;

	public List<GameObject> EnemyObj_high_list = new List<GameObject>();
	public List<GameObject> EnemyObj_low__list = new List<GameObject>();

	public List<GameObject> EnemyObj_list = new List<GameObject>();
	public List<GameObject> EnemyObj_list_Low = new List<GameObject>();

	private float 生产敌人延迟_计时器;

	private float[] ls_z;

	private ScrEnemyManageCC enemyManage;

	private int ls_累计阀;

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
		this.enemyManage = ScrEnemyManageCC.Instance;
	}

	private void 判外挂_业务逻辑(int c层数)
	{
		// Two separate checks, each freezing for 10 seconds. The first fires when the floor
		// differs from the stored value minus 999 and is at least two below it. With a stored
		// 1009, floor 8 fires and floor 9 does not.
		if (DF.playerData.DataBoNum_yg - 999 != c层数 && c层数 <= DF.playerData.DataBoNum_yg - 999 - 2)
		{
			Debug.LogError("外挂处理 = 2");
			GameManager.Instance.FreezeAC(10f);
		}
		// This second check fires on any floor of 330 or more, whatever the stored value.
		if (c层数 >= 330)
		{
			Debug.LogError("外挂处理 = 2_1");
			GameManager.Instance.FreezeAC(10f);
		}
	}

	/// <summary>
	/// Builds one wave. It records the wave size, rolls stats and gear per enemy, then starts one
	/// coroutine per enemy, so every enemy of the wave appears later than this call.
	/// </summary>
	public void 自动组装生成敌人(int c层数, int cType, int c当前波次, int c副本当前波次)
	{
		if (ScrEnemyManageCC.Instance)
		{
			ScrEnemyManageCC.Instance.当前刷波类型 = cType;
		}
		this.判外挂_业务逻辑(c层数);
		// Cycles 0..15 once per wave and is passed to the spawn point picker for mode 0.
		this.ls_累计阀++;
		if (this.ls_累计阀 > 15)
		{
			this.ls_累计阀 = 0;
		}
		// Floors 1 to 4 are all treated as floor 1.
		if (c层数 <= 4)
		{
			c层数 = 1;
		}
		int num = c层数 + 30;
		int num2 = (int)(Utils.Get10进制_个位数(c层数) / 3.01f + 1f);
		int num3 = (int)(Utils.Get10进制_个位数(c副本当前波次) / 3.01f + 1f);
		// Base stat for HP and attack. With floor 10 and num2 = 1: 10*10*1/2 = 50, 50/2.11 ≈ 23.7,
		// +1 gives 24.
		int num4 = (int)((float)(c层数 * c层数 * num2 / 2) / 2.11f + 1f);
		// The integer division runs before the float division. Floor 30 gives 30/10 = 3, then
		// 3/3.01 ≈ 0.997, and 3.997 truncates to 3.
		int num5 = (int)(3f + (float)(c层数 / 10) / 3.01f);
		int num6 = (int)(2f + (float)(c层数 / 10) / 3.01f);
		if (cType == 0)
		{
			num5 += 2 + c层数 * 2;
			num6 += 8 + c层数 * 2;
			num4 = c层数 * c层数 * num2 / 5;
		}
		else if (cType == 1)
		{
			num4 *= 4;
			// Mode 1 scales by the next floor. Every later floor test in this call sees the
			// increased value.
			c层数++;
			num6 += 3;
		}
		else if (cType == 2)
		{
			num5 = 3 + num3 / 4;
			num6 = 2 + num3 / 4;
			num4 = num4 * c副本当前波次 / 20;
		}
		// If base and random distance together reach 12, both reset to 8 and 5.
		if (num6 + num5 >= 12)
		{
			num6 = 5;
			num5 = 8;
		}
		// Modes 0 and 3 use a count per floor band times DF.Eff_小兵数量. Mode 2 uses fixed counts.
		// Mode 1 uses floor+30+50 scaled by band.
		if (cType != 1 && cType != 2)
		{
			if (c层数 < 10)
			{
				num = 8 * DF.Eff_小兵数量;
			}
			else if (c层数 < 30)
			{
				num = 10 * DF.Eff_小兵数量;
			}
			else if (c层数 < 90)
			{
				num = 12 * DF.Eff_小兵数量;
			}
			else if (c层数 < 120)
			{
				num = 10 * DF.Eff_小兵数量;
			}
			else if (c层数 < 150)
			{
				num = 9 * DF.Eff_小兵数量;
			}
			else
			{
				num = 7 * DF.Eff_小兵数量;
			}
		}
		else if (cType == 2)
		{
			if (c层数 < 10)
			{
				num = 22;
			}
			else if (c层数 < 30)
			{
				num = 33;
			}
			else if (c层数 < 90)
			{
				num = 44;
			}
			else if (c层数 < 120)
			{
				num = 55;
			}
			else if (c层数 < 150)
			{
				num = 44;
			}
			else
			{
				num = 33;
			}
		}
		else
		{
			// Floor 20 in mode 1 becomes 21, so (21+30+50)*5 = 505 enemies.
			num += 50;
			if ((float)c层数 < 60.2f)
			{
				num = (int)((float)num * 5f);
			}
			else if ((float)c层数 < 90.3f)
			{
				num = (int)((float)num * 3f);
			}
			else
			{
				num = (int)((float)num * 2.5f);
			}
		}
		// The count is stored before any enemy exists, because the spawns are delayed coroutines.
		ScrEnemyManageCC.Instance.每波敌人数量.Add(num);
		int[] array = new int[2];
		int[] array2 = new int[]
		{
			1,
			1
		};
		int[] array3 = new int[]
		{
			1,
			4
		};
		int[] array4 = new int[]
		{
			1,
			3
		};
		int[] array5 = new int[]
		{
			1,
			1
		};
		int[] array6 = new int[]
		{
			1,
			0
		};
		int[] array7 = new int[2];
		// All five calls take the same floor and return the same bounds. Index 0 is the left hand,
		// 1 the right hand, 2 the head, 3 the feet and 4 the chest.
		array[1] = this.根据层数返回不同部件的范围区间(c层数)[0];
		array2[1] = this.根据层数返回不同部件的范围区间(c层数)[1];
		array5[1] = this.根据层数返回不同部件的范围区间(c层数)[2];
		array7[1] = this.根据层数返回不同部件的范围区间(c层数)[3];
		array6[1] = this.根据层数返回不同部件的范围区间(c层数)[4];
		int[] array8 = new int[2];
		// Floor 80 matches the first branch, so it gets bound 1, not 2.
		if (c层数 >= 40 && c层数 <= 80)
		{
			array8[1] = 1;
		}
		else if (c层数 >= 80)
		{
			array8[1] = 2;
		}
		float num7 = 1f;
		// The loop takes the first matching id in list order, not the strongest one. A list
		// holding 16021 before 16023 yields 0.4.
		if (Utils.YFHaveSkId(16021, DF.pDt.HjSkList))
		{
			for (int i = 0; i < DF.pDt.HjSkList.Count; i++)
			{
				if (DF.pDt.HjSkList[i] == 16023)
				{
					num7 = 0.2f;
					break;
				}
				if (DF.pDt.HjSkList[i] == 16022)
				{
					num7 = 0.3f;
					break;
				}
				if (DF.pDt.HjSkList[i] == 16021)
				{
					num7 = 0.4f;
					break;
				}
			}
		}
		for (int j = 0; j < num; j++)
		{
			this.ID_lj++;
			int num8 = num4 + 1;
			int num9 = num4 + 1;
			float cMoveSP;
			float cAtkSP;
			float cAtkRG;
			int[] array9 = new int[7];
			int num10 = Utils.GetR兵种(array8[0], array8[1] + 1);
			// Unit type 2 takes fixed ranged stats. Its gear array stays all zeros.
			if (num10 == 2)
			{
				num9 = (int)((float)num9 * 0.2982f) + 1;
				cMoveSP = 1.5f * Utils.GetR(0.7f, 2.3f);
				cAtkSP = 0.1f * Utils.GetR(0.7f, 2.3f);
				cAtkRG = (float)(8 + num2) * Utils.GetR(0.5f, 1.5f);
			}
			else
			{
				// The left-hand slot is rolled only when the left bound plus 1 reaches 4. Below
				// that it stays 0.
				if (array[1] + 1 >= 6)
				{
					array9[0] = Utils.GetR盾弓法(1, 4);
				}
				else if (array[1] + 1 >= 5)
				{
					array9[0] = Utils.GetR盾弓法(1, 3);
				}
				else if (array[1] + 1 >= 4)
				{
					array9[0] = Utils.GetR盾弓法(1, 2);
				}
				else
				{
					array9[0] = 0;
				}
				array9[1] = Utils.GetR(array2[0], array2[1] + 1);
				array9[2] = Utils.GetR(array5[0], array5[1] + 1);
				array9[3] = Utils.GetR(array7[0], array7[1] + 1);
				array9[4] = Utils.GetR(array6[0], array6[1] + 1);
				array9[5] = Utils.GetR(array3[0], array3[1] + 1);
				array9[6] = Utils.GetR(array4[0], array4[1] + 1);
				// Left-hand indices 6 and up force the right hand, head and chest to fixed pieces.
				if (array9[0] >= 6)
				{
					array9[1] = 0;
					array9[2] = 6;
					array9[4] = 1;
				}
				num8 = (int)((float)num8 * this.左手Hp百分比[array9[0]] * this.头Hp百分比[array9[2]] * this.胸甲Hp百分比[array9[4]] * this.兵种大类的Hp百分比[num10] * Utils.GetR(0.7f, 1.3f)) + 1;
				// Attack adds the two hand factors, then multiplies by a 0.2–0.4 roll and the
				// skill factor.
				num9 = (int)((float)num9 * (this.左手Atk百分比[array9[0]] + this.右手Atk百分比[array9[1]]) * Utils.GetR(0.2f, 0.4f) * num7) + 1;
				// With any of the skills active, attack loses 6 more and is floored at 0.
				if (num7 != 1f)
				{
					num9 -= 6;
					if (num9 <= 0)
					{
						num9 = 0;
					}
				}
				cMoveSP = this.兵种大类的Move[num10] * this.脚Move百分比[array9[6]] * Utils.GetR(0.7f, 1.3f);
				// The lower of the two hand attack-speed values is used.
				if (this.左手攻速[array9[0]] >= this.右手攻速[array9[1]])
				{
					cAtkSP = this.右手攻速[array9[1]] * this.手甲Sp百分比[array9[5]] * Utils.GetR(0.7f, 1.3f);
				}
				else
				{
					cAtkSP = this.左手攻速[array9[0]] * this.手甲Sp百分比[array9[5]] * Utils.GetR(0.7f, 1.3f);
				}
				// Left-hand indices 5 and up take range from the left-hand table. All others use
				// the right hand.
				if (array9[0] >= 5)
				{
					cAtkRG = this.左手攻距[array9[0]] * Utils.GetR(0.7f, 1.3f);
				}
				else
				{
					cAtkRG = this.右手攻距[array9[1]] * Utils.GetR(0.7f, 1.3f);
				}
			}
			// In modes 2 and 3, attack is always 1, whatever was rolled.
			if (cType == 2 || cType == 3)
			{
				num9 = 1;
			}
			// From floor 360, HP and attack are fixed at 10000000 and the three speeds are
			// doubled.
			if (c层数 >= 360)
			{
				num8 = 10000000;
				num9 = 10000000;
				cAtkRG *= 2f;
				cAtkSP *= 2f;
				cMoveSP *= 2f;
			}
			if (cType == 1 && (float)c层数 >= 150f)
			{
				num9 = (int)((float)num9 * (float)Utils.Get10进制_个位数(c层数 - 150) * 1.61f);
				cMoveSP += Utils.GetR(0f, (float)Utils.Get10进制_个位数(c层数 - 150)) / 4.1f;
				num8 *= Utils.Get10进制_个位数(c层数 - 150);
			}
			else if (cType == 0)
			{
				num8 *= Utils.Get10进制_个位数(c层数);
				num9 /= Utils.Get10进制_个位数(c层数) * Utils.Get10进制_个位数(c层数);
			}
			if (cType != 1 && cType != 2)
			{
				// For modes 0 and 3, HP is scaled by 20 over DF.Eff_小兵数量 squared, plus 2. With a
				// value of 2, HP becomes HP*5+2.
				num8 = (int)((float)num8 * 20f / (float)(DF.Eff_小兵数量 * DF.Eff_小兵数量) + 2f);
			}
			// Catches int overflow from the multiplications above. Any result at or above 1E+08,
			// or below 1, becomes 90000900.
			if ((float)num8 >= 1E+08f || num8 < 1)
			{
				num8 = 90000900;
			}
			base.StartCoroutine(this.组装组合生产单个敌人(num10, cType, this.ID_lj, num5, num6, (int)((float)(num8 * DF.小兵血量倍数) + (float)DF.小兵血量倍数), num9, cMoveSP, cAtkSP, cAtkRG + 1f, array9));
		}
		ScrUILeftPanle.Instance.刷新剩余敌人数量();
	}

	/// <summary>
	/// Waits a random delay, then places one enemy and applies its stats. For mode 1, the same
	/// delay also sets strength and size.
	/// </summary>
	private IEnumerator 组装组合生产单个敌人(int c兵种类型, int c副本类型, int cId, int c基础距, int c随机距, int cHP, int cAtk, float cMoveSP, float cAtkSP, float cAtkRG, int[] c组装零件组)
	{
		float min = 0.001f;
		float num = 5.01f;
		// The mode stored on the manager counts as well as the argument. A later wave changing it
		// affects enemies that are still waiting.
		int num2 = ScrEnemyManageCC.Instance.当前刷波类型;
		if (c副本类型 == 2 || c副本类型 == 3 || num2 == 2 || num2 == 3)
		{
			num = 0.001f;
		}
		// Mode 1 delays range up to 30 seconds and are checked after modes 2 and 3, so mode 1
		// wins.
		if (c副本类型 == 1 || num2 == 1)
		{
			num = 30.001f;
		}
		float 生产敌人随机延迟 = Utils.GetR(min, num);
		float ls_boss环节根据时间产生的强度 = 1f;
		float ls_boss环节根据时间产生的大小 = 1f;
		if (c副本类型 == 1 || num2 == 1)
		{
			// HP scales with the delay. A 13-second delay gives full HP, earlier spawns are weaker
			// and later ones are stronger.
			ls_boss环节根据时间产生的强度 = 生产敌人随机延迟 / 13.001f;
			// A 30-second delay gives (15+5)/10 ≈ 2, clamped to 1.6. Zero delay gives 0.5, clamped
			// to 0.8.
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
		if (c兵种类型 == 2 && c副本类型 != 2 && c副本类型 != 3)
		{
			// Unit type 2 spawns 5 further out, except in modes 2 and 3.
			c基础距 += 5;
		}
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
		this.enemyManage.AllEnemys.Add(scrEnemy_1CC);
		// The enemy just added is last, so index count-1 refers to it.
		int num3 = this.enemyManage.AllEnemys.Count;
		this.enemyManage.AllEnemys[num3 - 1].SetEnemyBrith_组合(cId, c副本类型, c兵种类型, (float)cHP * ls_boss环节根据时间产生的强度, cAtk, cMoveSP, cAtkSP, cAtkRG, c组装零件组);
		// The middle part uses the 层数 field, which this class never changes from 1.
		this.enemyManage.AllEnemys[num3 - 1].name = string.Concat(new object[]
		{
			"enemy_",
			c组装零件组[1],
			"_",
			this.层数,
			"_",
			cId
		});
		// When the monster view has no target, the camera goes to the middle enemy: count/2-1. A
		// single enemy gives index 0.
		if (DF.摄像机是否处于怪物视角 && DF.摄像机处于几号怪物 == -1)
		{
			Debug.Log("创建时因为没有摄像机所以创建给小怪");
			DF.摄像机处于几号怪物 = 0;
			int num4 = 1;
			if (ScrEnemyManageCC.Instance.AllEnemys.Count >= 2)
			{
				num4 = 2;
			}
			this.enemyManage.AllEnemys[this.enemyManage.AllEnemys.Count / num4 - 1].camera_obj.SetActive(true);
			ScrEnemyManageCC.Instance.AllEnemys[this.enemyManage.AllEnemys.Count / num4 - 1].摄像机目前是否在我的身上 = true;
			ScrUILeftPanle.Instance.小兵头像Group.SetActive(true);
			GameController.Instance.camera_Main.SetActive(false);
		}
		yield break;
	}

	/// <summary>
	/// Returns the five gear upper bounds for a floor: left hand, right hand, head, feet and chest.
	/// Floors 80 and up share one row.
	/// </summary>
	public int[] 根据层数返回不同部件的范围区间(int c层数)
	{
		int[] array = new int[2];
		int[] array2 = new int[]
		{
			1,
			1
		};
		int[] array3 = new int[]
		{
			1,
			1
		};
		int[] array4 = new int[2];
		int[] array5 = new int[2];
		if (c层数 <= 3)
		{
			array3[1] = 1;
			array5[1] = 1;
			array4[1] = 1;
			array[1] = 0;
			array2[1] = 1;
		}
		else if (c层数 <= 5)
		{
			array3[1] = 2;
			array5[1] = 1;
			array4[1] = 1;
			array[1] = 1;
			array2[1] = 2;
		}
		else if (c层数 <= 9)
		{
			array3[1] = 2;
			array5[1] = 2;
			array4[1] = 1;
			array[1] = 2;
			array2[1] = 2;
		}
		else if (c层数 <= 14)
		{
			array3[1] = 2;
			array5[1] = 2;
			array4[1] = 1;
			array[1] = 1;
			array2[1] = 3;
		}
		else if (c层数 <= 19)
		{
			array3[1] = 3;
			array5[1] = 2;
			array4[1] = 1;
			array[1] = 2;
			array2[1] = 3;
		}
		else if (c层数 <= 29)
		{
			array3[1] = 3;
			array5[1] = 2;
			array4[1] = 1;
			array[1] = 2;
			array2[1] = 4;
		}
		else if (c层数 <= 39)
		{
			array3[1] = 4;
			array5[1] = 3;
			array4[1] = 1;
			array[1] = 3;
			array2[1] = 4;
		}
		else if (c层数 <= 49)
		{
			array3[1] = 5;
			array5[1] = 4;
			array4[1] = 2;
			array[1] = 4;
			array2[1] = 5;
		}
		else if (c层数 <= 59)
		{
			array3[1] = 6;
			array5[1] = 5;
			array4[1] = 2;
			array[1] = 5;
			array2[1] = 6;
		}
		else if (c层数 <= 69)
		{
			array3[1] = 7;
			array5[1] = 5;
			array4[1] = 2;
			array[1] = 6;
			array2[1] = 7;
		}
		else if (c层数 <= 79)
		{
			array3[1] = 8;
			array5[1] = 5;
			array4[1] = 2;
			array[1] = 7;
			array2[1] = 8;
		}
		else if (c层数 <= 89)
		{
			array3[1] = 9;
			array5[1] = 5;
			array4[1] = 2;
			array[1] = 8;
			array2[1] = 8;
		}
		else
		{
			array3[1] = 9;
			array5[1] = 5;
			array4[1] = 2;
			array[1] = 8;
			array2[1] = 8;
		}
		int[] array6 = new int[5];
		array6[0] = array[1];
		array6[1] = array2[1];
		array6[2] = array3[1];
		array6[3] = array4[1];
		array6[4] = array5[1];
		return array6;
	}

	/// <summary>
	/// Each weight is multiplied by its own 0.2–1.8 roll, so the six values need not sum to 1.
	/// </summary>
	public float[] GetArmsRatioByWaveNum(int waveNum)
	{
		float[] array = new float[6];
		if (waveNum <= 5)
		{
			array[0] = 1f;
			array[1] = 0f;
			array[2] = 0f;
			array[3] = 0f;
			array[4] = 0f;
			array[5] = 0f;
		}
		else if (waveNum <= 10)
		{
			array[0] = 0.8f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 20)
		{
			array[0] = 0.7f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 30)
		{
			array[0] = 0.6f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 40)
		{
			array[0] = 0.5f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 50)
		{
			array[0] = 0.4f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 60)
		{
			array[0] = 0.3f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 70)
		{
			array[0] = 0.3f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 80)
		{
			array[0] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 90)
		{
			array[0] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.3f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.2f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 100)
		{
			array[0] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.3f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.3f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.1f * Utils.GetR(0.2f, 1.8f);
		}
		else if (waveNum <= 150)
		{
			array[0] = 0f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.3f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.3f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.2f * Utils.GetR(0.2f, 1.8f);
		}
		else
		{
			array[0] = 0f * Utils.GetR(0.2f, 1.8f);
			array[1] = 0f * Utils.GetR(0.2f, 1.8f);
			array[2] = 0.4f * Utils.GetR(0.2f, 1.8f);
			array[3] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[4] = 0.1f * Utils.GetR(0.2f, 1.8f);
			array[5] = 0.4f * Utils.GetR(0.2f, 1.8f);
		}
		return array;
	}

	public int[] GetArmsListByWaveNumAndArmRatio(int waveNum, float[] ratio)
	{
		// Total count is log10(wave)*100+30, capped at 150. Wave 1 gives 30, and wave 10 gives
		// 130.
		int num = (int)(System.Math.Log10((double)waveNum) * 100.0) + 30;
		if (num >= 150)
		{
			num = 150;
		}
		int[] array = new int[]
		{
			1,
			0,
			0,
			0,
			0,
			0
		};
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (int)((float)num * ratio[i]);
		}
		// Slot 0 takes whatever the other five leave over, clamped at 0, so the total never
		// exceeds the count.
		array[0] = num - array[1] - array[2] - array[3] - array[4] - array[5];
		if (array[0] < 0)
		{
			array[0] = 0;
		}
		return array;
	}
}
