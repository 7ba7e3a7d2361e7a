/*
 * Runs one enemy unit that walks to one of four towers, attacks it on a cooldown, takes tower and
 * poison damage, and on death sinks into the ground before being destroyed. SetEnemyBrith_组合
 * supplies the stats and body parts, Start picks a target tower and sets looks and scale, and
 * Update (throttled to 250 ms ticks) handles retargeting, poison, range checks and attacks while
 * FixedUpdate moves the body. SetHp applies damage and, at zero HP, passes the unit to the
 * manager's 执行某人的火葬流程; 火化流程 zeroes the stats, starts sinking and schedules the camera handoff and
 * destruction. State is shared through the static DF data, the ScrEnemyManageCC, ScrTrManageCC and
 * UIManageCC singletons, and timer entries in Utils.TimeDic keyed by this object's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZendaNix;
using UnityEngine;
using Object = UnityEngine.Object;

public class ScrEnemy_1CC : MonoBehaviour
{
	/// <summary>
	/// Wave type stored at spawn by SetEnemyBrith_组合; Update compares it with the manager's current
	/// wave type to decide on self-destruction.
	/// </summary>
	private int 副本类型;

	private int 敌人类型ID;

	private string 敌人Name;

	private string 敌人类型名;

	public string 敌人播放的atk名;

	public GameObject[] hit_eff;

	public GameObject[] hit_eff_死亡;

	public GameObject 气泡;

	public bool 正在说话;

	/// <summary>
	/// Copied from the manager in Start. A value of 1 makes Start multiply the existing scale and
	/// lets Update grow Atk after each attack; a value of 2 suppresses the death effect in 火化流程.
	/// </summary>
	private int 当前副本类型;

	/// <summary>
	/// Set by 火化流程. Once true, Update does nothing but sink the body.
	/// </summary>
	private bool 尸体火化开启阀;

	/// <summary>
	/// Quadrant index from the spawn position in Start, rewritten when the unit is moved to another
	/// tower.
	/// </summary>
	private int 距离最近的TrID;

	private bool isMove;

	private Animator EnemyAnimator;

	/// <summary>
	/// Stays 0 until the first walking FixedUpdate, which starts the run animation once and sets it
	/// to 1.
	/// </summary>
	private int 跑步开启阀;

	public Transform HpGroup_;

	public Transform Hp_;

	/// <summary>
	/// Gates movement in FixedUpdate. It becomes true after the random delay from Start, is set
	/// true while Update finds the unit out of range, and is cleared once the unit is in range.
	/// </summary>
	private bool 允许行走阀;

	public ParticleSystem Eff_第六塔的hit;

	/// <summary>
	/// Index 0..3 into Tr_z, DF.playerData.HpCur and Atk for the tower being attacked.
	/// </summary>
	private int 准备打的TrId;

	/// <summary>
	/// Grows on each sinking tick, so the body sinks faster over time.
	/// </summary>
	private float 火化下沉加速度 = 0.1f;

	/// <summary>
	/// Death animation speed chosen in 火化流程; it also scales how fast the sinking accelerates.
	/// </summary>
	private float 火化死亡动画的播放速度 = 1f;

	public Texture2D[] Textures;

	public float HpMax = 1f;

	public float Hpcur = 5f;

	/// <summary>
	/// Attack per tower index, so damage against one tower can grow without affecting the others.
	/// </summary>
	private float[] Atk = new float[4] { 1f, 1f, 1f, 1f };

	public float AtkSP = 1f;

	public float AtkCD = 1f;

	/// <summary>
	/// Distance at which the unit stops and attacks; SetEnemyBrith_组合 adds a random -0.5..1, so a
	/// base of 2 gives 1.5..3.
	/// </summary>
	private float AtkRG = 2f;

	public float MoveSP = 1f;

	/// <summary>
	/// Distances to every tower, filled by 根据层数返回应该打的目标 for waves above 4.
	/// </summary>
	private readonly List<float> DistanceHeroZ = new List<float>();

	private bool eff_Birth开启阀 = true;

	public GameObject eff_Birth;

	public GameObject camera_obj;

	public Material 遮挡面;

	public bool 摄像机目前是否在我的身上;

	public bool 准备切换摄像机_死亡;

	public GameObject 箭插在身上装死用的;

	public Transform eff_L;

	public GameObject eff_mofa_atk_1;

	public GameObject eff_mofa_Line_1;

	public GameObject eff_mofa_hit_1;

	public GameObject eff_dapao_bullet;

	public GameObject eff_dapao_Fire;

	/// <summary>
	/// Knockback distance for type-9 hits; it shrinks with each such hit down to a floor, see
	/// SetHp.
	/// </summary>
	public float 击退递减距离值 = 0.4021113f;

	public bool 是否被寒冰过;

	public bool 是否被冰心过;

	public List<int> 中毒层数组 = new List<int>();

	/// <summary>
	/// Damage-taken rate from the most recent SetHp, reused to scale poison damage.
	/// </summary>
	private float 承受伤百分比_给中毒用的 = 0.9f;

	/// <summary>
	/// Sound clip name lists, filled in Awake and sampled at random when attacking.
	/// </summary>
	private readonly List<string> ls_yinyue_民兵Hit_z = new List<string>();

	private readonly List<string> ls_yinyue_长枪兵Hit_z = new List<string>();

	private readonly List<string> ls_yinyue_勇者剑士Hit_z = new List<string>();

	private readonly List<string> ls_yinyue_弓箭手Atk_z = new List<string>();

	private readonly List<string> ls_yinyue_侦察骑兵Hit_z = new List<string>();

	private readonly List<string> ls_yinyue_排炮车Atk_z = new List<string>();

	private readonly List<string> ls_yinyue_近战Hit_z = new List<string>();

	private readonly List<string> ls_yinyue_长枪Hit_z = new List<string>();

	private readonly List<string> ls_yinyue_弓箭Hit_z = new List<string>();

	private readonly List<string> ls_yinyue_法师Atk_z = new List<string>();

	private readonly List<string> ls_yinyue_大炮Hit_z = new List<string>();

	/// <summary>
	/// Nine part indices. Entries 0..6 pick which child object in 左手..腿甲 Start shows, and entries 0
	/// and 1 also decide the combat class in SetEnemyBrith_组合.
	/// </summary>
	private int[] 组合兵零件_z = new int[9] { 0, 0, 1, 0, 1, 1, 1, 0, 0 };

	[SerializeField]
	private List<GameObject> 左手;

	[SerializeField]
	private List<GameObject> 右手;

	[SerializeField]
	private List<GameObject> 头甲;

	[SerializeField]
	private List<GameObject> 肩甲;

	[SerializeField]
	private List<GameObject> 胸甲;

	[SerializeField]
	private List<GameObject> 手臂;

	[SerializeField]
	private List<GameObject> 腿甲;

	[SerializeField]
	private List<GameObject> 背着;

	[SerializeField]
	private List<GameObject> 抱着;

	public GameObject[] giftBox = new GameObject[3];

	public int type;

	private string ls_key;

	/// <summary>
	/// Millisecond tick before which Update skips its body; see timeSpanMs.
	/// </summary>
	private int nextSendTickCount = Environment.TickCount;

	private const int timeSpanMs = 250;

	/// <summary>
	/// Fills the sound name lists and sets HP to full and AtkCD from AtkSP before any other method
	/// runs.
	/// </summary>
	private void Awake()
	{
		// Unknown type ids only log; 敌人Name then keeps its previous value.
		switch (敌人类型ID)
		{
		case 0:
			敌人Name = "民兵";
			break;
		case 1:
			敌人Name = "长枪兵";
			break;
		case 2:
			敌人Name = "勇者剑士";
			break;
		case 3:
			敌人Name = "弓箭手";
			break;
		case 4:
			敌人Name = "侦察骑兵";
			break;
		case 5:
			敌人Name = "排炮车";
			break;
		default:
			Debug.LogError("敌人Name : " + 敌人Name);
			break;
		}
		Hpcur = HpMax;
		GetAtkCD(AtkSP);
		EnemyAnimator = this.transform.GetComponent<Animator>();
		for (int i = 0; i < 4; i++)
		{
			ls_yinyue_民兵Hit_z.Add("民兵Hit_" + i);
		}
		for (int j = 0; j < 2; j++)
		{
			ls_yinyue_长枪兵Hit_z.Add("长枪兵Hit_" + j);
		}
		for (int k = 0; k < 2; k++)
		{
			ls_yinyue_勇者剑士Hit_z.Add("勇者剑士Hit_" + k);
		}
		for (int l = 0; l < 1; l++)
		{
			ls_yinyue_弓箭手Atk_z.Add("弓箭手Atk_" + l);
		}
		for (int m = 0; m < 4; m++)
		{
			ls_yinyue_侦察骑兵Hit_z.Add("侦察骑兵Hit_" + m);
		}
		for (int n = 0; n < 1; n++)
		{
			ls_yinyue_排炮车Atk_z.Add("排炮车Atk_" + n);
		}
		// The melee list interleaves militia and scout clips (民兵Hit_0, 侦察骑兵Hit_0, … up to index
		// 3), then adds two swordsman clips, ten names in all.
		for (int i = 0; i < 4; i++)
		{
			ls_yinyue_近战Hit_z.Add("民兵Hit_" + i);
			ls_yinyue_近战Hit_z.Add("侦察骑兵Hit_" + i);
		}
		for (int i = 0; i < 2; i++)
		{
			ls_yinyue_近战Hit_z.Add("勇者剑士Hit_" + i);
		}
		for (int i = 0; i < 2; i++)
		{
			ls_yinyue_长枪Hit_z.Add("长枪兵Hit_" + i);
		}
		for (int i = 0; i < 1; i++)
		{
			ls_yinyue_弓箭Hit_z.Add("弓箭手Atk_" + i);
		}
		for (int i = 0; i < 1; i++)
		{
			ls_yinyue_法师Atk_z.Add("TrManaHit");
		}
		for (int i = 0; i < 1; i++)
		{
			ls_yinyue_大炮Hit_z.Add("排炮车Atk_" + i);
		}
	}

	/// <summary>
	/// Picks the target tower, faces the map centre, schedules the walk delay, and applies part
	/// visibility, texture and scale.
	/// </summary>
	private void Start()
	{
		if (eff_Birth != null && DF.Eff_阀)
		{
			eff_Birth.SetActive(true);
		}
		根据层数返回应该打的目标(DF.playerData.DataBoNum);
		// Map quadrant by sign: x≤0,z≥0 →0; x≥0,z≤0 →1; both ≥0 →2; both ≤0 →3. Points on an axis
		// take the first matching branch, so the origin gives 0.
		if (this.transform.position.x <= 0f && this.transform.position.z >= 0f)
		{
			距离最近的TrID = 0;
		}
		else if (this.transform.position.x >= 0f && this.transform.position.z <= 0f)
		{
			距离最近的TrID = 1;
		}
		else if (this.transform.position.x >= 0f && this.transform.position.z >= 0f)
		{
			距离最近的TrID = 2;
		}
		else if (this.transform.position.x <= 0f && this.transform.position.z <= 0f)
		{
			距离最近的TrID = 3;
		}
		this.transform.LookAt(new Vector3(0f, 0f, 0f));
		// Per-object key for the attack cooldown and, with a suffix, the poison timer in
		// Utils.TimeDic. Units with the same GameObject name would share these timers.
		ls_key = "Enemy_CD" + this.gameObject.name;
		// Movement starts 0.5–1 s after spawn, when Enemy移动前停顿1秒 sets 允许行走阀.
		this.Invoke("Enemy移动前停顿1秒", Utils.GetR(0.5f, 1f));
		if (ScrEnemyManageCC.Instance != null)
		{
			当前副本类型 = ScrEnemyManageCC.Instance.当前刷波类型;
		}
		if (DF.Eff_小兵高显)
		{
			// Type 2 keeps its prefab parts; other types show the child chosen by each of the
			// first seven part indices.
			if (敌人类型ID != 2)
			{
				左手[组合兵零件_z[0]].SetActive(true);
				右手[组合兵零件_z[1]].SetActive(true);
				头甲[组合兵零件_z[2]].SetActive(true);
				肩甲[组合兵零件_z[3]].SetActive(true);
				胸甲[组合兵零件_z[4]].SetActive(true);
				手臂[组合兵零件_z[5]].SetActive(true);
				腿甲[组合兵零件_z[6]].SetActive(true);
			}
			// Texture band by wave: waves up to 10 use Textures[0], 11–20 use [1], up to 71–80
			// using [7]; e.g. wave 25 gives [2]. Waves above 80 match no band and keep [0].
			Texture2D texture = Textures[0];
			for (int i = 0; i < 8; i++)
			{
				if (DF.playerData.DataBoNum <= (i + 1) * 10)
				{
					texture = Textures[i];
					break;
				}
			}
			SkinnedMeshRenderer[] skinnedRenderers = this.GetComponentsInChildren<SkinnedMeshRenderer>(true);
			foreach (SkinnedMeshRenderer skinnedRenderer in skinnedRenderers)
			{
				// Only active renderers are retextured; reading .material gives each renderer its
				// own material instance.
				if (skinnedRenderer.gameObject.activeInHierarchy)
				{
					skinnedRenderer.material.mainTexture = texture;
				}
			}
		}
		// Wave type 1 multiplies the current scale, so it compounds with any prefab scale; other
		// wave types set an absolute scale.
		if (当前副本类型 == 1)
		{
			if (敌人类型ID == 1)
			{
				this.transform.localScale *= 1.1f;
			}
			else if (敌人类型ID == 2)
			{
				this.transform.localScale *= 1.7f;
			}
			else
			{
				this.transform.localScale *= 1.3f;
			}
		}
		else if (敌人类型ID == 1)
		{
			this.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		}
		else if (敌人类型ID == 2)
		{
			this.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
		}
		else
		{
			this.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		}
	}

	/// <summary>
	/// Waves 1–4 (anything ≤1 counts as 1) target towers 0–3 in turn; later waves target the
	/// nearest tower by straight-line distance through Utils.GetMinID.
	/// </summary>
	public void 根据层数返回应该打的目标(int c层数)
	{
		if (c层数 <= 1)
		{
			准备打的TrId = 0;
			return;
		}
		if (c层数 == 2)
		{
			准备打的TrId = 1;
			return;
		}
		if (c层数 == 3)
		{
			准备打的TrId = 2;
			return;
		}
		if (c层数 == 4)
		{
			准备打的TrId = 3;
			return;
		}
		for (int i = 0; i < ScrTrManageCC.Instance.Tr_z.Length; i++)
		{
			DistanceHeroZ.Add(Vector3.Distance(this.transform.position, ScrTrManageCC.Instance.Tr_z[i].transform.position));
		}
		准备打的TrId = Utils.GetMinID(DistanceHeroZ);
	}

	private void Enemy移动前停顿1秒()
	{
		允许行走阀 = true;
	}

	/// <summary>
	/// Clears both this unit's speaking flag and the manager's shared one.
	/// </summary>
	private void 将说话阀设置为fase()
	{
		正在说话 = false;
		ScrEnemyManageCC.Instance.小兵正在说话 = false;
	}

	/// <summary>
	/// Shows a speech bubble unless one is already showing. Given text appears as a think bubble in
	/// the colour of a random tower for 3.5 s. Otherwise a localized line is chosen by wave number:
	/// wave 1 rolls Utils.GetR(1, 9), waves 3, 5, 8, 10 and 15 roll Utils.GetR(1, 4), and any other
	/// wave rolls Utils.GetR(1, 22). Roll values that match no branch leave the text empty. Type 1
	/// shows a chat bubble and type 2 a think bubble.
	/// </summary>
	public void 随机说话(string c说话内容 = null)
	{
		if (正在说话)
		{
			return;
		}
		正在说话 = true;
		if (c说话内容 != null)
		{
			UIManageCC.Instance.MsgShowFloatingText(气泡, MsgBox.think, c说话内容, GetColorByTrId(Utils.GetR(0, 4)));
			this.Invoke("将说话阀设置为fase", 3.5f);
			return;
		}
		string speech = "";
		int bubbleType = 1;
		int roll = Utils.GetR(1, 4);
		if (DF.playerData.DataBoNum == 1)
		{
			roll = Utils.GetR(1, 9);
			if (roll == 1)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(728) + "______").ToString();
			}
			else if (roll == 2)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(729) + "______").ToString();
			}
			else if (roll == 3)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(730) + "______").ToString();
			}
			else if (roll == 4)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(731) + "______").ToString();
			}
			else if (roll == 5)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(732) + "______").ToString();
			}
			else if (roll == 6)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(733) + "______").ToString();
			}
			else if (roll == 7)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(734) + "______").ToString();
			}
			else if (roll == 8)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(735) + "______").ToString();
			}
		}
		else if (DF.playerData.DataBoNum == 3)
		{
			if (roll == 1)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(736) + "....______").ToString();
			}
			else if (roll == 2)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(737) + "______").ToString();
			}
			else if (roll == 3)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(738) + "______").ToString();
			}
		}
		else if (DF.playerData.DataBoNum == 5)
		{
			if (roll == 1)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(739) + "______").ToString();
			}
			else if (roll == 2)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(740) + "______").ToString();
			}
			else if (roll == 3)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(741) + "______").ToString();
			}
		}
		else if (DF.playerData.DataBoNum == 8)
		{
			if (roll == 1)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(742) + "............______").ToString();
			}
			else if (roll == 2)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(743) + "....______").ToString();
			}
			else if (roll == 3)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(744) + " !!!!______").ToString();
			}
		}
		else if (DF.playerData.DataBoNum == 10)
		{
			if (roll == 1)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(745) + " ______").ToString();
			}
			else if (roll == 2)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(746) + " ______").ToString();
			}
			else if (roll == 3)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(747) + "!!!!!______").ToString();
			}
		}
		else if (DF.playerData.DataBoNum == 15)
		{
			if (roll == 1)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(748) + "______").ToString();
			}
			else if (roll == 2)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(749) + "______").ToString();
			}
			else if (roll == 3)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(750) + "______").ToString();
			}
		}
		else
		{
			roll = Utils.GetR(1, 22);
			if (roll == 1)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(751) + "...______").ToString();
			}
			else if (roll == 2)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(752) + "..______.").ToString();
			}
			else if (roll == 3)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(753) + "______").ToString();
			}
			else if (roll == 4)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(754) + "______").ToString();
			}
			else if (roll == 5)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(755) + "______").ToString();
			}
			else if (roll == 6)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(756) + "______").ToString();
			}
			else if (roll == 7)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(757) + "______").ToString();
			}
			else if (roll == 8)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(758) + "______").ToString();
			}
			else if (roll == 9)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(759) + "______").ToString();
			}
			else if (roll == 10)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(760) + "______").ToString();
			}
			else if (roll == 11)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(761) + "______").ToString();
			}
			else if (roll == 12)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(762) + "______").ToString();
			}
			else if (roll == 13)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(763) + "______").ToString();
			}
			else if (roll == 14)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(764) + "______").ToString();
			}
			else if (roll == 15)
			{
				bubbleType = 2;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(765) + "______").ToString();
			}
			else if (roll == 16)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(766) + "!!!______").ToString();
			}
			else if (roll == 17)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(767) + "！______").ToString();
			}
			else if (roll == 18)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(768) + "______").ToString();
			}
			else if (roll == 19)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(769) + "______").ToString();
			}
			else if (roll == 20)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(770) + "xxx______").ToString();
			}
			else if (roll == 21)
			{
				bubbleType = 1;
				speech = (Singleton<TextDataManger>.Instance.LocalLanguageDesc(771) + "______").ToString();
			}
		}
		// Display time grows with length: 20 characters give 20/4+1 = 6 s, and empty text still
		// shows for 1 s.
		float showSeconds = speech.Length / 4f + 1f;
		if (bubbleType == 1)
		{
			UIManageCC.Instance.MsgShowFloatingText(气泡, MsgBox.chat, speech, new Color(1f, 1f, 1f), Utils.GetR(0.3f, 0.35f), showSeconds);
		}
		else
		{
			UIManageCC.Instance.MsgShowFloatingText(气泡, MsgBox.think, speech, new Color(1f, 1f, 1f), Utils.GetR(0.3f, 0.35f), showSeconds);
		}
		// The speaking flag is cleared after the same time, so a new bubble cannot start while one
		// is visible.
		this.Invoke("将说话阀设置为fase", showSeconds);
	}

	/// <summary>
	/// Per-tick logic, run at most every 250 ms by the TickCount check below.
	/// </summary>
	private void Update()
	{
		if (Environment.TickCount <= nextSendTickCount)
		{
			return;
		}
		if (尸体火化开启阀)
		{
			// Sinking step: -0.005 × accel × deltaTime × 6 (×5 for type 2). With speed 1 the accel
			// goes 0.1 → 0.2 on the first tick, so at deltaTime 0.016 the body drops about 0.0001
			// units.
			火化下沉加速度 += 0.1f * 火化死亡动画的播放速度;
			int sinkFactor = 1;
			if (敌人类型ID == 2)
			{
				sinkFactor = 5;
			}
			Vector3 sinkStep = new Vector3(0f, -0.005f, 0f) * 火化下沉加速度 * Time.deltaTime * 6f * sinkFactor;
			this.transform.Translate(sinkStep, Space.World);
			return;
		}
		// An enemy whose stored wave type is 0 schedules its own death once the manager has
		// moved to another wave type; the random delay of up to 4 seconds spreads those deaths
		// out.
		if (副本类型 == 0 && ScrEnemyManageCC.Instance.当前刷波类型 != 0 && !IsInvoking("使这个敌人自杀"))
		{
			this.Invoke("使这个敌人自杀", Utils.GetR(0f, 4f));
		}
		// Keeps checking the birth effect until its timer switches it off.
		if (eff_Birth开启阀)
		{
			eff_Birth开启阀 = GetEffBirth开启阀_处理特效开关(DF.Eff_阀);
		}
		毒业务逻辑_并统计伤害();
		// Keeps the current tower if it still has HP; otherwise it may teleport the unit next to
		// another tower.
		准备打的TrId = Get准备打的TrId寻找可攻击塔业务逻辑_包含位移(准备打的TrId);
		// Out of range: the unit walks (movement happens in FixedUpdate) and the run animation
		// plays at MoveSP/1.7.
		if (Vector3.Distance(this.transform.position, ScrTrManageCC.Instance.Tr_z[准备打的TrId].transform.position) >= AtkRG)
		{
			允许行走阀 = true;
			EnemyAnimator.SetBool("run", true);
			EnemyAnimator.speed = MoveSP / 1.7f;
			return;
		}
		if (允许行走阀)
		{
			允许行走阀 = false;
			EnemyAnimator.SetBool("run", false);
		}
		// Attack fires once the cooldown timer for ls_key reports zero or less. Removing the key
		// afterwards lets the next check start a new AtkCD countdown.
		if (Utils.GetTimeDicByKey(ls_key, AtkCD, "攻击cd时间") <= 0f)
		{
			Utils.GetTimeDicByKey(ls_key, AtkCD, "删除key");
			EnemyAnimator.SetTrigger(敌人播放的atk名);
			EnemyAnimator.speed = AtkSP * 1.3f;
			// The hit sound is delayed by 0.3 s of animation time, and the animation speed is
			// reset after one attack period, 1/AtkSP.
			if (DF.HZ_音效开关)
			{
				this.Invoke("播放兵种随机音乐_组合版", 0.3f / EnemyAnimator.speed);
				this.Invoke("将动画速度设为默认速度", 1f / AtkSP);
			}
			// Type 2 fires a shell effect, and its damage lands on all four towers 4.6 s later in
			// 排炮车.
			if (敌人类型ID == 2)
			{
				if (DF.Eff_飙血特效)
				{
					GameObject bullet = Object.Instantiate<GameObject>(eff_dapao_bullet);
					bullet.transform.SetParent(GameController.Instance.eff_center.transform);
					bullet.transform.position = new Vector3(eff_L.position.x, eff_L.position.y + 1f, eff_L.position.z);
					bullet.name = this.transform.name;
				}
				this.Invoke("排炮车", 4.6f);
			}
			else if (敌人类型名 == "法师")
			{
				法师闪电链();
			}
			else
			{
				// Single-target damage truncates Atk to an int, so an Atk below 1 does no damage.
				GameData.AddHpCur(准备打的TrId, -(int)Atk[准备打的TrId]);
			}
			// While this tower's Atk is at most the sum of all tower max HP, wave type 1 grows it
			// by ×1.5+0.1 after each attack, e.g. 10 → 15.1 → 22.75. Above that sum, wave type 1
			// raises AtkSP by 10% instead and AtkCD is recomputed.
			int hpMaxSum = (int)(DF.pDt.DataTrHpMax[0] + DF.pDt.DataTrHpMax[1] + DF.pDt.DataTrHpMax[2] + DF.pDt.DataTrHpMax[3]);
			if (Atk[准备打的TrId] <= hpMaxSum)
			{
				if (当前副本类型 == 1)
				{
					Atk[准备打的TrId] = Atk[准备打的TrId] + Atk[准备打的TrId] / 2f + 0.1f;
				}
			}
			else
			{
				if (当前副本类型 == 1)
				{
					AtkSP *= 1.1f;
				}
				GetAtkCD(AtkSP);
			}
			// Tower skills respond after every attack, including the delayed cannon attack.
			处理反甲反击吸收等业务逻辑(准备打的TrId);
		}
		// The sinking and walking paths return before this line, so on those paths the tick is not
		// advanced and the body runs every frame.
		nextSendTickCount = Environment.TickCount + timeSpanMs;
	}

	/// <summary>
	/// Tower skills triggered by being attacked. Skill 17081 damages this enemy by
	/// Atk×coefficient+50 (Atk 100 with coefficient 0.12877 gives 12+50 = 62, before skill
	/// bonuses). Skill 11061 has a 30% chance to heal the tower by Atk×coefficient+1, capped at its
	/// max HP. Skill 17021 triggers with a probability equal to its coefficient sum.
	/// </summary>
	private void 处理反甲反击吸收等业务逻辑(int ls_准备打的TrId)
	{
		List<int> skills = DF.pDt.Sklist[ls_准备打的TrId];
		if (Utils.YFHaveSkId(17081, skills))
		{
			float sKLZ = Utils.某技能每个等级系数之合(17081, skills, new float[3] { 0.12877f, 0.184331f, 0.272112f });
			SetHp(ls_准备打的TrId, 17081, (int)(Atk[ls_准备打的TrId] * sKLZ) + 50);
		}
		if (Utils.YFHaveSkId(11061, skills))
		{
			float sKLZ2 = Utils.某技能每个等级系数之合(11061, skills, new float[3] { 0.31221f, 0.343332f, 0.39881f });
			if (Utils.GetYFbyBl(0.3f))
			{
				DF.playerData.HpCur[ls_准备打的TrId] += Atk[ls_准备打的TrId] * sKLZ2 + 1f;
				if (DF.playerData.HpCur[ls_准备打的TrId] >= (double)DF.pDt.DataTrHpMax[ls_准备打的TrId])
				{
					DF.playerData.HpCur[ls_准备打的TrId] = DF.pDt.DataTrHpMax[ls_准备打的TrId];
				}
				// The shown amount adds a random integer in place of the +1 actually healed, so
				// the text can differ slightly from the heal.
				UIManageCC.Instance.飙血ShowFloatingText(ScrTrManageCC.Instance.Tr_z[ls_准备打的TrId].transform.position, "吸收+" + (int)(Atk[ls_准备打的TrId] * sKLZ2 + (float)Utils.GetR(1, 5)), new Color(34f / 255f, 159f / 255f, 34f / 255f), 1.5f, true);
			}
		}
		if (Utils.YFHaveSkId(17021, skills) && Utils.GetYFbyBl(Utils.某技能每个等级系数之合(17021, skills, new float[3] { 0.05766f, 0.2111f, 0.37555f })))
		{
			// Writes 0.001 s into the tower's own cooldown entry under the "反击" mode.
			Utils.GetTimeDicByKey("TowerCC_CD" + ScrTrManageCC.Instance.Tr_z[ls_准备打的TrId].name, 0.001f, "反击");
			UIManageCC.Instance.飙血ShowFloatingText(ScrTrManageCC.Instance.Tr_z[ls_准备打的TrId].transform.position, "反击+", new Color(255f, 155f, 0f), 1.9f, false);
			UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, "反击+", new Color(255f, 155f, 0f), 1.9f, false);
		}
	}

	/// <summary>
	/// Returns the given tower if it still has HP. Otherwise it picks a random tower with HP left,
	/// or tower 0 if none have any, and teleports the unit to a random point within ±4 on x and z
	/// around that tower's spawn point. It then re-shows the birth effect and faces the tower.
	/// </summary>
	private int Get准备打的TrId寻找可攻击塔业务逻辑_包含位移(int 距离最近的TrId)
	{
		int trId = 0;
		if (DF.playerData.HpCur[距离最近的TrId] > 0.0)
		{
			return 距离最近的TrId;
		}
		List<int> aliveTrIds = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			if (DF.playerData.HpCur[i] > 0.0)
			{
				aliveTrIds.Add(i);
			}
		}
		if (aliveTrIds.Count > 0)
		{
			trId = aliveTrIds[Utils.GetR(0, aliveTrIds.Count)];
			距离最近的TrID = trId;
		}
		this.transform.position = ScrTrManageCC.Instance.塔的周围兵点[trId].position + new Vector3(Utils.GetR(-4f, 4f), 0f, Utils.GetR(-4f, 4f));
		if (eff_Birth != null && DF.Eff_阀)
		{
			eff_Birth.SetActive(true);
		}
		eff_Birth开启阀 = true;
		this.transform.LookAt(ScrTrManageCC.Instance.Tr_z[trId].transform);
		return trId;
	}

	/// <summary>
	/// Returns a second target for the mage chain: the first tower with HP left among the three
	/// other than 准备打的TrId, in ascending order, or -1. For target 2 the order is 0, 1, 3.
	/// </summary>
	private int Get准备打的_2_TrId(int 距离最近的TrId)
	{
		List<int> otherTrIds = new List<int>();
		if (准备打的TrId != 0)
		{
			otherTrIds.Add(0);
		}
		if (准备打的TrId != 1)
		{
			otherTrIds.Add(1);
		}
		if (准备打的TrId != 2)
		{
			otherTrIds.Add(2);
		}
		if (准备打的TrId != 3)
		{
			otherTrIds.Add(3);
		}
		for (int i = 0; i < 3; i++)
		{
			if (DF.playerData.HpCur[otherTrIds[i]] > 0.0)
			{
				return otherTrIds[i];
			}
		}
		return -1;
	}

	/// <summary>
	/// Hides the birth effect and returns false when effects are off or its 1.5 s countdown, keyed
	/// by object name, has run out. The false result stops Update from checking again until a
	/// retarget sets the flag back to true.
	/// </summary>
	private bool GetEffBirth开启阀_处理特效开关(bool 特效开关)
	{
		if (!特效开关 || Utils.GetTimeDicByKey(this.transform.name + "出生特效关闭时间", 1.5f, "倒计时") <= 0f)
		{
			if (eff_Birth != null)
			{
				eff_Birth.SetActive(false);
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Every 1.5 s while stacks exist, each poison entry is decoded as tower×10 + level. Entry 23
	/// means tower 2, level 3, dealing HpMax×0.0312311 plus 300 when that is ≤300: HpMax 5000 gives
	/// 156.2+300 = 456.2. The damage is credited to that tower's statistics, and the total is
	/// scaled by the latest damage-taken rate.
	/// </summary>
	private void 毒业务逻辑_并统计伤害()
	{
		float totalDamage = 0f;
		if (中毒层数组.Count >= 1 && Utils.GetTimeDicByKey(ls_key + "中毒CD", 1.5f, "倒计时1.5秒") <= 0f)
		{
			for (int i = 0; i < 中毒层数组.Count; i++)
			{
				int tier = 0;
				float damage = 0f;
				// Finds the tens digit (capped at 3) and strips it, leaving the level in the
				// entry. Levels other than 1–3 deal nothing.
				for (int tens = 3; tens >= 0; tens--)
				{
					if (中毒层数组[i] >= tens * 10)
					{
						tier = tens;
						中毒层数组[i] -= 10 * tens;
						break;
					}
				}
				if (中毒层数组[i] == 1)
				{
					damage = HpMax * 0.012112f + damage;
					if (damage <= 100f)
					{
						damage += 100f;
					}
				}
				else if (中毒层数组[i] == 2)
				{
					damage = HpMax * 0.0194775f + damage;
					if (damage <= 200f)
					{
						damage += 200f;
					}
				}
				else if (中毒层数组[i] == 3)
				{
					damage = HpMax * 0.0312311f + damage;
					if (damage <= 300f)
					{
						damage += 300f;
					}
				}
				// Restores the tens digit so the entry keeps its original value.
				中毒层数组[i] = 中毒层数组[i] + tier * 10;
				DF.DataTrAttValue[tier] += (long)damage;
				totalDamage += damage * 承受伤百分比_给中毒用的;
			}
			SetHp_中毒(totalDamage);
			// Removing the key starts the next 1.5 s poison interval.
			if (ZendaNix.Utils.TimeDic.ContainsKey(ls_key + "中毒CD"))
			{
				ZendaNix.Utils.TimeDic.Remove(ls_key + "中毒CD");
			}
		}
	}

	public void 打印攻击()
	{
		Debug.Log("time = " + Time.time + " 攻击");
	}

	/// <summary>
	/// When the monster-view camera sits on this unit, the screen overlay alpha fades toward 1 by
	/// 0.01 per step if its death handoff is pending, and otherwise fades toward 0. FixedUpdate
	/// also moves the unit while walking is allowed.
	/// </summary>
	private void FixedUpdate()
	{
		if (DF.摄像机是否处于怪物视角 && 摄像机目前是否在我的身上)
		{
			if (准备切换摄像机_死亡)
			{
				if (遮挡面.color.a <= 0.98f)
				{
					遮挡面.color = new Color(遮挡面.color.r, 遮挡面.color.g, 遮挡面.color.b, 遮挡面.color.a + 0.01f);
				}
			}
			else if (camera_obj.activeSelf && 遮挡面.color.a >= 0.02f)
			{
				遮挡面.color = new Color(遮挡面.color.r, 遮挡面.color.g, 遮挡面.color.b, 遮挡面.color.a - 0.01f);
			}
		}
		// With the monster view off, every enemy turns its own camera off and the main camera on,
		// on every fixed step.
		if (!DF.摄像机是否处于怪物视角)
		{
			camera_obj.SetActive(false);
			摄像机目前是否在我的身上 = false;
			ScrUILeftPanle.Instance.小兵头像Group.SetActive(false);
			GameController.Instance.camera_Main.SetActive(true);
		}
		if (!允许行走阀)
		{
			return;
		}
		if (跑步开启阀 == 0)
		{
			跑步开启阀 = 1;
			EnemyAnimator.SetBool("run", true);
			EnemyAnimator.speed = MoveSP / 1.7f;
		}
		// Straight-line step toward the target tower at MoveSP units per second; inside
		// FixedUpdate, Time.deltaTime returns the fixed timestep.
		Vector3 step = (ScrTrManageCC.Instance.Tr_z[准备打的TrId].transform.position - this.transform.position).normalized * MoveSP * Time.deltaTime;
		this.transform.Translate(step, Space.World);
	}

	private void 将动画速度设为默认速度()
	{
		EnemyAnimator.speed = 1f;
	}

	/// <summary>
	/// Delayed cannon hit: each of the four towers loses HP equal to its own truncated Atk entry.
	/// </summary>
	private void 排炮车()
	{
		if (DF.Eff_飙血特效)
		{
			AudioManager.Instance.PlayAudioEffect("etfx_explosion_rocket", 0.3f, 0.8f);
			GameObject fire = Object.Instantiate<GameObject>(eff_dapao_Fire);
			fire.transform.SetParent(GameController.Instance.eff_center.transform);
		}
		GameData.AddHpCur(0, -(int)Atk[0]);
		GameData.AddHpCur(1, -(int)Atk[1]);
		GameData.AddHpCur(2, -(int)Atk[2]);
		GameData.AddHpCur(3, -(int)Atk[3]);
	}

	/// <summary>
	/// Hits the target tower, then chains to one other tower that still has HP, if any. When
	/// effects are on it draws a line from eff_L to a random point near each tower.
	/// </summary>
	private void 法师闪电链()
	{
		if (DF.Eff_飙血特效)
		{
			Object.Instantiate<GameObject>(eff_mofa_atk_1, eff_L);
			GameObject line = Object.Instantiate<GameObject>(eff_mofa_Line_1);
			line.transform.SetParent(GameController.Instance.eff_center);
			Vector3 hitPos = 获得一个坐标(准备打的TrId);
			line.GetComponent<LineRenderer>().SetPositions(new Vector3[2] { eff_L.position, hitPos });
			Object.Instantiate<GameObject>(eff_mofa_hit_1, hitPos, Quaternion.identity);
		}
		GameData.AddHpCur(准备打的TrId, -(int)Atk[准备打的TrId]);
		int secondTrId = Get准备打的_2_TrId(准备打的TrId);
		if (secondTrId != -1)
		{
			if (DF.Eff_飙血特效)
			{
				Object.Instantiate<GameObject>(eff_mofa_atk_1, eff_L);
				GameObject line2 = Object.Instantiate<GameObject>(eff_mofa_Line_1);
				line2.transform.SetParent(GameController.Instance.eff_center);
				Vector3 hitPos2 = 获得一个坐标(secondTrId);
				line2.GetComponent<LineRenderer>().SetPositions(new Vector3[2] { eff_L.position, hitPos2 });
				Object.Instantiate<GameObject>(eff_mofa_hit_1, hitPos2, Quaternion.identity);
			}
			GameData.AddHpCur(secondTrId, -(int)Atk[secondTrId]);
		}
	}

	/// <summary>
	/// Attack sound chosen by combat class. For melee, right-hand part 1 uses militia clips, parts
	/// 3–6 scout clips, 7 or more swordsman clips, and any other value the mixed melee list.
	/// Unknown classes play nothing.
	/// </summary>
	private void 播放兵种随机音乐_组合版()
	{
		switch (敌人类型名)
		{
		case "近战":
			if (组合兵零件_z[1] == 1)
			{
				AudioManager.Instance.PlayAudioEffect(ls_yinyue_民兵Hit_z[Utils.GetR(0, ls_yinyue_民兵Hit_z.Count)], 0.1f, 1f);
				break;
			}
			if (组合兵零件_z[1] >= 3 && 组合兵零件_z[1] <= 6)
			{
				AudioManager.Instance.PlayAudioEffect(ls_yinyue_侦察骑兵Hit_z[Utils.GetR(0, ls_yinyue_侦察骑兵Hit_z.Count)], 0.1f, 1f);
				break;
			}
			if (组合兵零件_z[1] >= 7)
			{
				AudioManager.Instance.PlayAudioEffect(ls_yinyue_勇者剑士Hit_z[Utils.GetR(0, ls_yinyue_勇者剑士Hit_z.Count)], 0.1f, 1f);
				break;
			}
			AudioManager.Instance.PlayAudioEffect(ls_yinyue_近战Hit_z[Utils.GetR(0, ls_yinyue_近战Hit_z.Count)], 0.1f, 1f);
			break;
		case "长枪":
			AudioManager.Instance.PlayAudioEffect(ls_yinyue_长枪Hit_z[Utils.GetR(0, ls_yinyue_长枪Hit_z.Count)], 0.1f, 1f);
			break;
		case "弓箭":
			AudioManager.Instance.PlayAudioEffect(ls_yinyue_弓箭Hit_z[Utils.GetR(0, ls_yinyue_弓箭Hit_z.Count)], 0.1f, 1f);
			break;
		case "法师":
			AudioManager.Instance.PlayAudioEffect(ls_yinyue_法师Atk_z[Utils.GetR(0, ls_yinyue_法师Atk_z.Count)], 0.1f, 1.5f);
			break;
		case "大炮":
			AudioManager.Instance.PlayAudioEffect(ls_yinyue_大炮Hit_z[Utils.GetR(0, ls_yinyue_大炮Hit_z.Count)], 0.1f, 1f);
			break;
		}
	}

	/// <summary>
	/// Same idea keyed by unit name, with per-unit volumes.
	/// </summary>
	private void 播放兵种随机音乐(string c兵种名)
	{
		switch (c兵种名)
		{
		case "民兵":
		{
			string clipName = ls_yinyue_民兵Hit_z[Utils.GetR(0, ls_yinyue_民兵Hit_z.Count)];
			AudioManager.Instance.PlayAudioEffect(clipName, 0.08f, 1f);
			break;
		}
		case "长枪兵":
		{
			string clipName = ls_yinyue_长枪兵Hit_z[Utils.GetR(0, ls_yinyue_长枪兵Hit_z.Count)];
			AudioManager.Instance.PlayAudioEffect(clipName, 0.09f, 1f);
			break;
		}
		case "勇者剑士":
		{
			string clipName = ls_yinyue_勇者剑士Hit_z[Utils.GetR(0, ls_yinyue_勇者剑士Hit_z.Count)];
			AudioManager.Instance.PlayAudioEffect(clipName, 0.09f, 1f);
			break;
		}
		case "弓箭手":
		{
			string clipName = ls_yinyue_弓箭手Atk_z[Utils.GetR(0, ls_yinyue_弓箭手Atk_z.Count)];
			AudioManager.Instance.PlayAudioEffect(clipName, 0.09f, 1f);
			break;
		}
		case "侦察骑兵":
		{
			string clipName = ls_yinyue_侦察骑兵Hit_z[Utils.GetR(0, ls_yinyue_侦察骑兵Hit_z.Count)];
			AudioManager.Instance.PlayAudioEffect(clipName, 0.08f, 1f);
			break;
		}
		case "排炮车":
		{
			string clipName = ls_yinyue_排炮车Atk_z[Utils.GetR(0, ls_yinyue_排炮车Atk_z.Count)];
			AudioManager.Instance.PlayAudioEffect(clipName, 0.09f, 1f);
			break;
		}
		}
	}

	/// <summary>
	/// AtkSP 2 gives a 0.5 s cooldown; an AtkSP of 0 gives an infinite cooldown.
	/// </summary>
	public void GetAtkCD(float cAttSpeed)
	{
		AtkCD = 1f / cAttSpeed;
	}

	/// <summary>
	/// Tower id -1 takes the 1e8 base-damage path in SetHp; the kill credits no tower, and 火化流程
	/// then uses the short removal path.
	/// </summary>
	public void 使这个敌人自杀()
	{
		SetHp(-1, 1, 0);
	}

	/// <summary>
	/// Tower ids 0–3 map to yellow, blue, red and cyan; any other id gets dark red.
	/// </summary>
	private Color GetColorByTrId(int cAtkId)
	{
		Color result = new Color(0.5f, 0f, 0f);
		switch (cAtkId)
		{
		case 0:
			result = new Color(1f, 1f, 0f);
			break;
		case 1:
			result = new Color(0.4f, 0.4f, 1f);
			break;
		case 2:
			result = new Color(1f, 0f, 0f);
			break;
		case 3:
			result = new Color(0f, 1f, 1f);
			break;
		}
		return result;
	}

	/// <summary>
	/// Damage text scale by damage/HpMax ratio, e.g. 450/1000 = 0.45 → 0.9. Units with HpMax ≤5
	/// always use 1, and tower 1 adds 1 on top.
	/// </summary>
	private float Get飙血的bl(float cReduceHp, int cAtkId)
	{
		float textScale;
		if (cReduceHp / HpMax >= 2f)
		{
			textScale = 1.2f;
		}
		else if (cReduceHp / HpMax >= 1f)
		{
			textScale = 1.1f;
		}
		else if (cReduceHp / HpMax >= 0.8f)
		{
			textScale = 0.99f;
		}
		else if (cReduceHp / HpMax >= 0.6f)
		{
			textScale = 0.95f;
		}
		else if (cReduceHp / HpMax >= 0.4f)
		{
			textScale = 0.9f;
		}
		else if (cReduceHp / HpMax >= 0.3f)
		{
			textScale = 0.89f;
		}
		else if (cReduceHp / HpMax >= 0.2f)
		{
			textScale = 0.88f;
		}
		else if (cReduceHp / HpMax >= 0.1f)
		{
			textScale = 0.85f;
		}
		else
		{
			textScale = 0.8f;
		}
		if (HpMax <= 5f)
		{
			textScale = 1f;
		}
		if (cAtkId == 1)
		{
			textScale += 1f;
		}
		return textScale;
	}

	/// <summary>
	/// Applies one hit. Base damage is the tower's attack for ids 0–3 and 1e8 otherwise. ls_类型 1
	/// uses that base; any other type uses ls_特殊伤害值 instead. Either value passes through
	/// GameData.計算伤害加持BySk and is truncated to an int.
	/// </summary>
	public void SetHp(int cTrId, int ls_类型 = 1, int ls_特殊伤害值 = 0)
	{
		float damage;
		if (cTrId >= 0 && cTrId <= 3)
		{
			damage = (float)DF.pDt.DataTrAtt[cTrId];
			// When the stored attack value falls 10 or more below DataTrAtt after subtracting
			// Att_ygPwNum, the values are logged and GameManager.FreezeAC(10) is called.
			if (DF.pDt.DataTrAtt_yg[cTrId] - DF.pDt.Att_ygPwNum[cTrId] - DF.pDt.DataTrAtt[cTrId] <= -10.0)
			{
				Debug.LogWarning("Att_yg =" + DF.pDt.DataTrAtt_yg[cTrId] + " ygPwNum=" + DF.pDt.Att_ygPwNum[cTrId] + "  DF.pDt.DataTrAtt[cTrId]=" + DF.pDt.DataTrAtt[cTrId]);
				Debug.LogError("外挂处理 = 1");
				GameManager.Instance.FreezeAC(10f);
			}
		}
		else
		{
			damage = 1E+08f;
		}
		damage = ((ls_类型 == 1) ? ((int)GameData.计算伤害加持BySk(cTrId, damage, (int)HpMax)) : ((int)GameData.计算伤害加持BySk(cTrId, ls_特殊伤害值, (int)HpMax)));
		if (cTrId >= 0 && cTrId <= 3)
		{
			DF.DataTrAttValue[cTrId] += (long)damage;
		}
		float damageTakenRate;
		// Damage-taken rate by wave w: up to 297.99 it is 1.010091−0.0033524614w (wave 1 ≈1.007,
		// wave 100 ≈0.675, wave 297 ≈0.014). Up to 598.99 it is (602−w)/100000 (wave 300 ≈0.003).
		// Beyond that it is 1.14e-6. Type 2 always takes full damage.
		damageTakenRate = ((!(DF.playerData.DataBoNum <= 297.99f)) ? ((!(DF.playerData.DataBoNum <= 598.99f)) ? 1.14E-06f : ((602f - DF.playerData.DataBoNum) / 1E+05f)) : (-0.0033524614f * DF.playerData.DataBoNum + 1.010091f));
		if (敌人类型ID == 2)
		{
			damageTakenRate = 1f;
		}
		承受伤百分比_给中毒用的 = damageTakenRate;
		Hpcur -= damage * damageTakenRate;
		// While the monster camera is on this unit, each hit spawns a screen blood effect and
		// updates the portrait bar; ratios outside 0..1 show as empty.
		if (摄像机目前是否在我的身上 && ScrUILeftPanle.Instance.小兵头像Group != null && ScrUILeftPanle.Instance.小兵_红 != null)
		{
			Object.Instantiate<GameObject>(UIManageCC.Instance.屏幕飙血obj).transform.SetParent(UIManageCC.Instance.CanvasGameo.transform, false);
			float hpRatio = Hpcur / HpMax;
			if (hpRatio < 0f || hpRatio > 1f)
			{
				ScrUILeftPanle.Instance.小兵_红.fillAmount = 0f;
			}
			else
			{
				ScrUILeftPanle.Instance.小兵_红.fillAmount = Hpcur / HpMax;
			}
		}
		// Only normal hits return effects to the attacking tower, but buffs are applied for every
		// hit type.
		if (ls_类型 == 1)
		{
			GameData.返回给释放者的效果BySk(cTrId, damage);
		}
		GameData.挂载各种技能buff给小兵(cTrId, this);
		if (Hpcur <= 0f)
		{
			Hpcur = 0f;
		}
		if (Hpcur >= HpMax)
		{
			Hpcur = HpMax;
		}
		// The HP bar appears only while the unit is partly damaged. The +0.0001 keeps its scale
		// above zero.
		if (Hpcur < HpMax && Hpcur > 0f)
		{
			HpGroup_.gameObject.SetActive(true);
		}
		Hp_.localScale = new Vector3(Hpcur / HpMax + 0.0001f, 0.08f, 0.08f);
		if (DF.Eff_伤害文字_阀)
		{
			// Reflect (17081) and type 20001 hits show a localized label with the number; other
			// hits show an abbreviated number in the tower's colour and scale.
			switch (ls_类型)
			{
			case 17081:
				UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, Singleton<TextDataManger>.Instance.LocalLanguageDesc(850) + (int)damage, new Color(99f, 0f, 0f), 1f, false);
				break;
			case 20001:
				UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, Singleton<TextDataManger>.Instance.LocalLanguageDesc(851) + (int)damage, new Color(99f, 99f, 0f), 1f, false);
				break;
			default:
				UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, Utils.将数字转化kmb进((long)damage), GetColorByTrId(cTrId), Get飙血的bl(damage, cTrId), false);
				break;
			}
			if (DF.Eff_飙血特效 && cTrId >= 0 && cTrId <= 3 && hit_eff[cTrId] != null)
			{
				Transform hitEff = Object.Instantiate<GameObject>(hit_eff[cTrId]).transform;
				hitEff.SetParent(this.transform);
				hitEff.transform.localPosition = new Vector3(0f, 1.1f, 0f);
			}
		}
		// Type 9 hits knock the unit back: a killing hit pushes 10× as far over 20 steps. The
		// distance drops by 0.0301291 per hit from 0.4021113 and is clamped to 0.0292121, which
		// happens on the 13th hit; after that it stays fixed.
		if (ls_类型 == 9)
		{
			if (Hpcur <= 0f)
			{
				this.StartCoroutine(小兵后退(击退递减距离值 * 10f, 20));
			}
			else
			{
				this.StartCoroutine(小兵后退(击退递减距离值, 10));
			}
			if (击退递减距离值 > 0.0300011f)
			{
				击退递减距离值 -= 0.0301291f;
			}
			if (击退递减距离值 < 0.029311f)
			{
				击退递减距离值 = 0.0292121f;
			}
			if (DF.Eff_飙血特效)
			{
				if (!Eff_第六塔的hit.gameObject.activeInHierarchy)
				{
					Eff_第六塔的hit.gameObject.SetActive(true);
				}
				else
				{
					Eff_第六塔的hit.Play();
				}
			}
		}
		// At zero HP the bar is hidden, the BoxCollider is disabled, the death sound plays and the
		// manager takes over the death sequence; otherwise the hurt animation plays.
		if (Hpcur <= 0f)
		{
			HpGroup_.gameObject.SetActive(false);
			BoxCollider boxCollider = this.transform.GetComponent<BoxCollider>();
			if (boxCollider != null)
			{
				boxCollider.enabled = false;
			}
			AudioManager.Instance.PlayAudioDieEffect(敌人类型ID);
			ScrEnemyManageCC.Instance.执行某人的火葬流程(this, cTrId);
		}
		else
		{
			EnemyAnimator.SetTrigger("hurt");
		}
	}

	/// <summary>
	/// Pushes the unit away from its target tower in c倍数/2 steps with shrinking size: step i moves
	/// movement/((10i+10)×1.5). With MoveSP 1 and cMovement 0.4 the total is 0.8, so the steps are
	/// 0.053, 0.018, 0.011 and so on. A 0.005 s wait usually lasts one frame.
	/// </summary>
	private IEnumerator 小兵后退(float cMovement, int c倍数)
	{
		Vector3 toTower = (ScrTrManageCC.Instance.Tr_z[准备打的TrId].transform.position - this.transform.position).normalized;
		Vector3 movement = toTower * MoveSP * cMovement * 2f;
		for (int i = 0; i < c倍数; i += 2)
		{
			this.transform.Translate(-movement / ((10 * i + 10) * 1.5f), Space.World);
			yield return new WaitForSeconds(0.005f);
		}
	}

	/// <summary>
	/// Poison damage with its own purple text. It clamps like SetHp, but a killing amount leaves
	/// the unit at 1 HP, so poison alone never kills; the bar has already been drawn at zero by
	/// then.
	/// </summary>
	public void SetHp_中毒(float cAtk)
	{
		Hpcur += 0f - cAtk;
		if (Hpcur <= 0f)
		{
			Hpcur = 0f;
		}
		if (Hpcur >= HpMax)
		{
			Hpcur = HpMax;
		}
		if (Hpcur < HpMax && Hpcur > 0f)
		{
			HpGroup_.gameObject.SetActive(true);
		}
		Hp_.localScale = new Vector3(Hpcur / HpMax, 0.1f, 0.1f);
		UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, "☠" + Utils.将数字转化kmb进((long)cAtk), new Color(255f, 0f, 255f), 1.5f, false);
		if (Hpcur <= 0f)
		{
			Hpcur = 1f;
		}
		else
		{
			EnemyAnimator.SetTrigger("hurt");
		}
	}

	/// <summary>
	/// Returns a random world point near the given tower, from one of two ranges per tower; ids
	/// other than 0–2 use tower 3's ranges.
	/// </summary>
	private Vector3 获得一个坐标(int 塔的id)
	{
		if (塔的id == 0)
		{
			if (Utils.GetR(0f, 0.5f) >= 0.5f)
			{
				return new Vector3(Utils.GetR(-1.2f, -0.3f), Utils.GetR(0.2f, 1.4f), 1.5f);
			}
			return new Vector3(-1.2f, Utils.GetR(0.2f, 1.4f), Utils.GetR(0.3f, 1.3f));
		}
		if (塔的id == 1)
		{
			if (Utils.GetR(0f, 0.5f) >= 0.5f)
			{
				return new Vector3(-1.5f, Utils.GetR(0.2f, 1.4f), Utils.GetR(-1.2f, -0.3f));
			}
			return new Vector3(Utils.GetR(-1.2f, -0.3f), Utils.GetR(0.2f, 1.4f), -1.2f);
		}
		if (塔的id == 2)
		{
			if (Utils.GetR(0f, 0.5f) >= 0.5f)
			{
				return new Vector3(Utils.GetR(0.2f, 1.4f), Utils.GetR(0.2f, 1.4f), 1.4f);
			}
			return new Vector3(1.3f, Utils.GetR(0.2f, 1.4f), Utils.GetR(0.3f, 1.2f));
		}
		if (Utils.GetR(0f, 0.5f) >= 0.5f)
		{
			return new Vector3(Utils.GetR(0.2f, 1.1f), Utils.GetR(0.2f, 1.4f), -1.1f);
		}
		return new Vector3(1.1f, Utils.GetR(0.2f, 1.4f), Utils.GetR(-1f, 0f));
	}

	/// <summary>
	/// Sets up a spawned unit. HP starts full, the same attack applies to all four towers, and the
	/// part array is overwritten from c左右手 (more than nine entries would throw). The class is
	/// chosen in order: right hand 2 → spear, then left hand 5 → bow, left hand 6 or more → mage,
	/// both hands 0 → cannon, anything else → melee. Spear and bow use "attack" for type 1.
	/// </summary>
	public void SetEnemyBrith_组合(int cId, int c副本类型, int c敌人类型ID, float cHpMax, float cAtk, float cMoveSP, float cAtkSP, float cAtkRG, int[] c左右手)
	{
		副本类型 = c副本类型;
		敌人类型ID = c敌人类型ID;
		Hpcur = cHpMax + 0f;
		HpMax = cHpMax + 0f;
		Atk[0] = cAtk;
		Atk[1] = cAtk;
		Atk[2] = cAtk;
		Atk[3] = cAtk;
		MoveSP = cMoveSP;
		AtkSP = cAtkSP;
		GetAtkCD(AtkSP);
		AtkRG = cAtkRG + Utils.GetR(-0.5f, 1f);
		for (int i = 0; i < c左右手.Length; i++)
		{
			组合兵零件_z[i] = c左右手[i];
		}
		if (组合兵零件_z[1] == 2)
		{
			敌人类型名 = "长枪";
			敌人播放的atk名 = "attack3";
			if (c敌人类型ID == 1)
			{
				敌人播放的atk名 = "attack";
			}
		}
		else if (组合兵零件_z[0] == 5)
		{
			敌人类型名 = "弓箭";
			敌人播放的atk名 = "attack2";
			if (c敌人类型ID == 1)
			{
				敌人播放的atk名 = "attack";
			}
		}
		else if (组合兵零件_z[0] >= 6)
		{
			敌人类型名 = "法师";
			敌人播放的atk名 = "attack1";
		}
		else if (组合兵零件_z[0] == 0 && 组合兵零件_z[1] == 0)
		{
			敌人类型名 = "大炮";
			敌人播放的atk名 = "attack";
		}
		else
		{
			敌人类型名 = "近战";
			敌人播放的atk名 = "attack";
		}
	}

	/// <summary>
	/// Moves the monster-view camera from this dying unit to another enemy in the manager's list,
	/// at index Count/2−1 (or 0 with one enemy), e.g. 7 enemies → index 2. With no enemies left it
	/// restores the main camera and sets the watched index to -1.
	/// </summary>
	private void 切换摄像机相关流程()
	{
		if (!DF.摄像机是否处于怪物视角 || !camera_obj.activeSelf)
		{
			return;
		}
		camera_obj.SetActive(false);
		摄像机目前是否在我的身上 = false;
		ScrUILeftPanle.Instance.小兵头像Group.SetActive(false);
		if (ScrEnemyManageCC.Instance.AllEnemys.Count >= 1)
		{
			Debug.Log("切换摄像机  打开");
			int divisor = 1;
			if (ScrEnemyManageCC.Instance.AllEnemys.Count >= 2)
			{
				divisor = 2;
			}
			ScrEnemyManageCC.Instance.AllEnemys[ScrEnemyManageCC.Instance.AllEnemys.Count / divisor - 1].camera_obj.SetActive(true);
			ScrEnemyManageCC.Instance.AllEnemys[ScrEnemyManageCC.Instance.AllEnemys.Count / divisor - 1].摄像机目前是否在我的身上 = true;
			if (ScrEnemyManageCC.Instance.AllEnemys[ScrEnemyManageCC.Instance.AllEnemys.Count / divisor - 1].摄像机目前是否在我的身上 && ScrUILeftPanle.Instance.小兵头像Group != null && ScrUILeftPanle.Instance.小兵_红 != null)
			{
				float hpRatio = ScrEnemyManageCC.Instance.AllEnemys[ScrEnemyManageCC.Instance.AllEnemys.Count / divisor - 1].Hpcur / ScrEnemyManageCC.Instance.AllEnemys[ScrEnemyManageCC.Instance.AllEnemys.Count / divisor - 1].HpMax;
				if (hpRatio < 0f || hpRatio > 1f)
				{
					ScrUILeftPanle.Instance.小兵_红.fillAmount = 0f;
				}
				else
				{
					ScrUILeftPanle.Instance.小兵_红.fillAmount = ScrEnemyManageCC.Instance.AllEnemys[ScrEnemyManageCC.Instance.AllEnemys.Count / divisor - 1].Hpcur / ScrEnemyManageCC.Instance.AllEnemys[ScrEnemyManageCC.Instance.AllEnemys.Count / divisor - 1].HpMax;
				}
			}
			ScrUILeftPanle.Instance.小兵头像Group.SetActive(true);
		}
		else
		{
			DF.摄像机处于几号怪物 = -1;
			GameController.Instance.camera_Main.SetActive(true);
		}
	}

	/// <summary>
	/// Death bookkeeping. The unit leaves the manager's list first, so the camera handoff cannot
	/// pick it. It counts kills per tower, plays the death effect and animation, zeroes all combat
	/// stats, starts sinking and schedules the camera handoff and destruction.
	/// </summary>
	public void 火化流程(int cTrID)
	{
		ScrEnemyManageCC.Instance.丛列表移除某个敌人(this);
		if (DF.摄像机是否处于怪物视角 && camera_obj.activeSelf)
		{
			准备切换摄像机_死亡 = true;
		}
		if (cTrID >= 0 && cTrID <= 3)
		{
			DF.bd_记录秒死亡的[cTrID]++;
			// Kills per tower are counted in 0.1 s windows. When tower i's window expires, its
			// bonus becomes (k−1)²/13.5 for its count k (2..99), e.g. 10 kills → 6. That bonus is
			// added, plus 1, to the next kill credited to that tower.
			for (int i = 0; i < 4; i++)
			{
				if (Utils.GetTimeDicByKey("记录死亡临时用的补丁作假cd" + i, 0.1f, "记录极短时间内死亡数") <= 0f)
				{
					Utils.GetTimeDicByKey("记录死亡临时用的补丁作假cd" + i, 0.1f, "删除key");
					for (int killCount = 99; killCount > 1; killCount--)
					{
						if (DF.bd_记录秒死亡的[i] >= killCount)
						{
							DF.bd_准备往塔上加死亡补丁数字[i] = (int)((killCount - 1) * (killCount - 1) / 13.5f);
							break;
						}
					}
					DF.bd_记录秒死亡的[i] = 0;
				}
			}
			for (int j = 0; j < 4; j++)
			{
				if (j == cTrID)
				{
					GameData.AddDataTrDeathEnemy(cTrID, 1 + DF.bd_准备往塔上加死亡补丁数字[j]);
					DF.bd_准备往塔上加死亡补丁数字[j] = 0;
				}
			}
			ScrEnemyManageCC.Instance.驱动发波_敌人累计死亡数++;
		}
		if (cTrID == 2 && 箭插在身上装死用的 != null)
		{
			箭插在身上装死用的.SetActive(true);
		}
		if (DF.Eff_飙血特效 && 当前副本类型 != 2 && DF.Eff_飙血特效 && cTrID >= 0 && cTrID <= 3 && hit_eff_死亡[cTrID] != null)
		{
			Transform deathEff = Object.Instantiate<GameObject>(hit_eff_死亡[cTrID]).transform;
			deathEff.SetParent(this.transform);
			deathEff.transform.localPosition = new Vector3(0f, 0.6f, 0f);
			float effScale = Utils.GetR(0.5f, 0.9f);
			deathEff.transform.localScale = new Vector3(effScale, effScale, effScale);
		}
		float soundDelay = Utils.GetR(0f, 1f);
		this.Invoke("Invoke_死亡声音", soundDelay);
		// Both checks use the same random sound delay, so "dead" and "dead1" each play about half
		// the time; the cannon class and type 2 play neither.
		if (soundDelay >= 0.5f && 敌人类型名 != "大炮" && 敌人类型ID != 2)
		{
			EnemyAnimator.SetTrigger("dead");
		}
		else if (敌人类型名 != "大炮" && 敌人类型ID != 2)
		{
			EnemyAnimator.SetTrigger("dead1");
		}
		Atk[0] = 0f;
		Atk[1] = 0f;
		Atk[2] = 0f;
		Atk[3] = 0f;
		AtkSP = 0f;
		AtkCD = 9999f;
		AtkRG = 0f;
		MoveSP = 0f;
		尸体火化开启阀 = true;
		// Wave types 2 and 3, and kills with a tower id outside 0–9, remove the body quickly: the
		// camera handoff happens within 0.5 s and destruction 0.2 s after.
		if (ScrEnemyManageCC.Instance != null && (ScrEnemyManageCC.Instance.当前刷波类型 == 2 || ScrEnemyManageCC.Instance.当前刷波类型 == 3 || cTrID >= 10 || cTrID < 0))
		{
			float removeDelay = Utils.GetR(0f, 0.5f);
			this.Invoke("切换摄像机相关流程", removeDelay);
			this.Invoke("Invoke_尸体火化开启阀", removeDelay + 0.2f);
			return;
		}
		火化死亡动画的播放速度 = Utils.GetR(0.5f, 1.1f);
		EnemyAnimator.speed = 火化死亡动画的播放速度;
		// 3/speed is at least about 2.7 for speeds 0.5–1.1, so the camera handoff always happens
		// after 1 s. Destruction follows at 3/speed+0.1, between about 2.8 and 6.1 s.
		float cameraDelay = 3f / 火化死亡动画的播放速度;
		if (3f / 火化死亡动画的播放速度 >= 1f)
		{
			cameraDelay = 1f;
		}
		this.Invoke("切换摄像机相关流程", cameraDelay);
		this.Invoke("Invoke_尸体火化开启阀", 3f / 火化死亡动画的播放速度 + 0.1f);
		// 10% chance to grant gold equal to the current wave number.
		if (Utils.GetYFbyBl(0.1f))
		{
			DF.playerData.DataGold += DF.playerData.DataBoNum;
		}
	}

	private void Invoke_死亡声音()
	{
		AudioManager.Instance.PlayAudioEffect("死亡", Utils.GetR(0.27f, 0.43f), 1f);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the object's name can still be read
	/// afterwards to remove the attack cooldown key.
	/// </summary>
	private void Invoke_尸体火化开启阀()
	{
		if (正在说话)
		{
			将说话阀设置为fase();
		}
		Object.Destroy(this.gameObject);
		string cdKey = "Enemy_CD" + this.gameObject.name;
		if (Utils.TimeDic.ContainsKey(cdKey))
		{
			Utils.TimeDic.Remove(cdKey);
		}
	}
}
