/*
 * Drives lighting, fog and scene detail in the cemetery scene and wires up a tuning panel. Start
 * hooks the buttons: a panel toggle, a kill-all acting on ScrEnemyManageCC, and six presets that
 * write fixed values into the light, ambient and fog sliders. Update applies the quality level and
 * the detail toggle. While the recording group is active it copies the slider values into the
 * light, render settings and DF modifiers. Otherwise it runs an automatic day–night ambient and
 * fog cycle.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class YouHuaXingNeng_Cemetery_Scene : MonoBehaviour
{
    private float 起雾最大值 = 0.01f;
    private float 随机起雾时间 = 33;
    public bool 没有起雾阀 = true;
    private float 没有起雾的时间 = 10;

    public static YouHuaXingNeng_Cemetery_Scene Instance;
    public GameObject 灯光;
    public GameObject[] 零碎;
    public Animator 平行光动画机;
    public Light 平行光;
    public bool 黑天白夜阀;
    public bool 起雾阀;
    public Button 开关调节总阀;
    public GameObject 调节层_;
    public bool 调节层摆动阀;
    public GameObject 录视频组建;
    public Slider[] 灯光4项;
    public Slider[] 环境4项;
    public Slider[] 雾霾4项;
    public GameObject 太阳光方向层_;
    public Button 全场自杀;
    public Slider 小兵血量;
    public Slider[] 血量4塔;
    public Slider[] 攻击4塔;
    public Slider[] 攻速4塔;
    public Slider[] 范围4塔;
    public Transform 摄像机_;
    public Slider 摄像机左右;
    public Slider 摄像机上下;

    public Button 迷幻;
    public Button 黑夜;
    public Button 清晨;
    public Button 白天;
    public Button 下午;
    public Button 黄昏;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        起雾最大值 = ZendaNix.Utils.GetR(0f, 0.05f);
        随机起雾时间 = ZendaNix.Utils.GetR(55, 180);
        没有起雾的时间 = ZendaNix.Utils.GetR(15, 35);
        开关调节总阀.onClick.AddListener(() =>
        {
            // The panel takes the flag's value before the flag flips, so a false flag hides the
            // panel on the first click.
            调节层_.SetActive(调节层摆动阀);
            调节层摆动阀 = !调节层摆动阀;
        });

        全场自杀.onClick.AddListener(() =>
        {
            // Besides killing every enemy, it clears the per-wave enemy count list.
            ScrEnemyManageCC.Instance.使场上所有敌人自杀();
            ScrEnemyManageCC.Instance.每波敌人数量.Clear();
        });

        迷幻.onClick.AddListener(() =>
        {
            // In each preset, light slot 0 is intensity (×5) and slots 1–3 its colour. Ambient
            // slot 0 is the sun rotation (×360) and slots 1–3 the ambient colour. Fog slot 0 is
            // density (÷20) and slots 1–3 the fog colour. Presets only take effect through Update
            // while the recording group is active, e.g. 0.75 gives intensity 3.75.
            灯光4项[0].value = 0.75f;
            灯光4项[1].value = 0.25f;
            灯光4项[2].value = 0.45f;
            灯光4项[3].value = 0.75f;
            环境4项[0].value = 0.95f;
            环境4项[1].value = 0.9f;
            环境4项[2].value = 0.1f;
            环境4项[3].value = 0.9f;
            雾霾4项[0].value = 0.15f;
            雾霾4项[1].value = 0.75f;
            雾霾4项[2].value = 0f;
            雾霾4项[3].value = 0.9f;
        });

        黑夜.onClick.AddListener(() =>
        {
            灯光4项[0].value = 0.15f;
            灯光4项[1].value = 1f;
            灯光4项[2].value = 0.15f;
            灯光4项[3].value = 0.15f;
            环境4项[0].value = 0.55f;
            环境4项[1].value = 0.4f;
            环境4项[2].value = 0.4f;
            环境4项[3].value = 0.4f;
            雾霾4项[0].value = 0.15f;
            雾霾4项[1].value = 0.25f;
            雾霾4项[2].value = 0f;
            雾霾4项[3].value = 0f;
        });

        清晨.onClick.AddListener(() =>
        {
            灯光4项[0].value = 0.65f;
            灯光4项[1].value = 0.25f;
            灯光4项[2].value = 0.55f;
            灯光4项[3].value = 1f;
            环境4项[0].value = 0.22f;
            环境4项[1].value = 0.05f;
            环境4项[2].value = 0.15f;
            环境4项[3].value = 0.3f;
            雾霾4项[0].value = 0.2f;
            雾霾4项[1].value = 0.2f;
            雾霾4项[2].value = 0.7f;
            雾霾4项[3].value = 1f;
        });

        白天.onClick.AddListener(() =>
        {
            灯光4项[0].value = 0.45f;
            灯光4项[1].value = 1f;
            灯光4项[2].value = 0.85f;
            灯光4项[3].value = 0.75f;
            环境4项[0].value = 1;
            环境4项[1].value = 1;
            环境4项[2].value = 1;
            环境4项[3].value = 1;
            雾霾4项[0].value = 0.05f;
            雾霾4项[1].value = 1f;
            雾霾4项[2].value = 1f;
            雾霾4项[3].value = 1f;
        });

        下午.onClick.AddListener(() =>
        {
            灯光4项[0].value = 0.55f;
            灯光4项[1].value = 0.75f;
            灯光4项[2].value = 0.45f;
            灯光4项[3].value = 0.35f;
            环境4项[0].value = 0.85f;
            环境4项[1].value = 0.83f;
            环境4项[2].value = 0.57f;
            环境4项[3].value = 0.33f;
            雾霾4项[0].value = 0.24f;
            雾霾4项[1].value = 0.22f;
            雾霾4项[2].value = 0.4f;
            雾霾4项[3].value = 0.1f;
        });

        黄昏.onClick.AddListener(() =>
        {
            灯光4项[0].value = 0.55f;
            灯光4项[1].value = 1f;
            灯光4项[2].value = 0.25f;
            灯光4项[3].value = 0.15f;
            环境4项[0].value = 0.85f;
            环境4项[1].value = 0.13f;
            环境4项[2].value = 0.07f;
            环境4项[3].value = 0.03f;
            雾霾4项[0].value = 0.24f;
            雾霾4项[1].value = 1f;
            雾霾4项[2].value = 0.3f;
            雾霾4项[3].value = 0.1f;
        });
    }

    const int timeSpanMs = 500;
    int nextSendTickCount = Environment.TickCount;


    void Update()
    {
        if (Environment.TickCount <= nextSendTickCount) return;

        // Quality 0 removes shadows and 1 uses hard shadows; both hide the lamp group. Anything
        // higher shows the lamps and uses soft shadows.
        if (DF.HZ_画质等级 == 0)
        {
            灯光.SetActive(false);
            平行光.shadows = LightShadows.None;
        }
        else if (DF.HZ_画质等级 == 1)
        {
            灯光.SetActive(false);
            平行光.shadows = LightShadows.Hard;
        }
        else
        {
            灯光.SetActive(true);
            平行光.shadows = LightShadows.Soft;
        }

        float cycleLeft;
        if (DF.Eff_模型高显)
        {
            for (int i = 0; i < 零碎.Length; i++)
            {
                零碎[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < 零碎.Length; i++)
            {
                零碎[i].SetActive(false);
            }
        }

        if (录视频组建.gameObject.activeInHierarchy)
        {
            // The camera x stays 0, and the sliders set y and z at ×100.
            摄像机_.position = new Vector3(0, 摄像机上下.value * 100, 摄像机左右.value * 100);
            // 0.5 on the slider gives an enemy health multiplier of 51.
            DF.小兵血量倍数 = 小兵血量.value * 100 + 1f;
            // The loop length comes from 血量4塔, so the other three slider arrays and the DF arrays
            // need at least that many entries. Range is ×10, except towers 1 and 2, which take the
            // raw value.
            for (int i = 0; i < 血量4塔.Length; i++)
            {
                DF.某塔血量修改[i] = 血量4塔[i].value * 100;
                DF.某塔攻击修改[i] = 攻击4塔[i].value * 100;
                DF.某塔攻速修改[i] = 攻速4塔[i].value * 100;
                DF.某塔范围修改[i] = 范围4塔[i].value * 10;
                if (i == 2 || i == 1)
                {
                    DF.某塔范围修改[i] = 范围4塔[i].value;
                }
            }


            if (平行光动画机.isActiveAndEnabled)
            {
                // The light animator is turned off so it stops overwriting the manual values, and
                // nothing here turns it back on.
                平行光动画机.enabled = false;
            }

            平行光.intensity = 灯光4项[0].value * 5;
            平行光.color = new Color(灯光4项[1].value, 灯光4项[2].value, 灯光4项[3].value);
            // A slider value of 0.5 rotates the sun 180° about z.
            太阳光方向层_.transform.rotation = Quaternion.Euler(0, 0, 环境4项[0].value * 360);
            RenderSettings.ambientLight = new Color(环境4项[1].value, 环境4项[2].value, 环境4项[3].value);
            // A fog slider of 0.2 gives density 0.01.
            RenderSettings.fogDensity = 雾霾4项[0].value / 20f;
            RenderSettings.fogColor = new Color(雾霾4项[1].value, 雾霾4项[2].value, 雾霾4项[3].value);
            return;
        }
        else
        {
            // cycleLeft is the remaining fraction of a 180 cycle. At 0 or below it flips day and
            // night and deletes the key, so the next read starts a fresh cycle.
            cycleLeft = ZendaNix.Utils.GetTimeDicByKey("环境光cd__R", 180, "剩余时间百分比");
            if (cycleLeft <= 0)
            {
                黑天白夜阀 = !黑天白夜阀;
                ZendaNix.Utils.GetTimeDicByKey("环境光cd__R", 180, "删除key");
            }
            else if (!黑天白夜阀)
            {
                // Daytime ambient is the light colour × cycleLeft². At 0.5 it is a quarter of the
                // light colour, fading toward black as the cycle ends. Night uses (1 − cycleLeft)²
                // instead.
                RenderSettings.ambientLight = new Color(cycleLeft * cycleLeft * 平行光.color.r, cycleLeft * cycleLeft * 平行光.color.g, cycleLeft * cycleLeft * 平行光.color.b);
            }
            else
            {
                RenderSettings.ambientLight = new Color((1 - cycleLeft) * (1 - cycleLeft) * 平行光.color.r, (1 - cycleLeft) * (1 - cycleLeft) * 平行光.color.g, (1 - cycleLeft) * (1 - cycleLeft) * 平行光.color.b);
            }
            // Fog appears only in the last 20% of day: (0.201 − 0.2) × 0.1 = 0.0001, rising to
            // 0.0151 at 0.05.
            if (!黑天白夜阀 && cycleLeft <= 0.2f && cycleLeft > 0)
            {
                RenderSettings.fogColor = new Color(平行光.color.r, 平行光.color.g, 平行光.color.b);
                RenderSettings.fogDensity = (0.201f - cycleLeft) * 0.1f;
                return;
            }
            else if (黑天白夜阀 && cycleLeft >= 0.6f && cycleLeft < 1)
            {
                // Night fog grows from cycleLeft 0.6 and is capped at 0.15, so density peaks at
                // 0.015 from 0.75 upward.
                float nightFog = cycleLeft - 0.6f;
                if (nightFog > 0.15f)
                {
                    nightFog = 0.15f;
                }
                RenderSettings.fogColor = new Color(平行光.color.r, 平行光.color.g, 平行光.color.b);
                RenderSettings.fogDensity = nightFog * 0.1f;
                return;
            }
            else
            {
                RenderSettings.fogDensity = 0;
            }
        }
        // Only this line moves the deadline forward. The early returns in the recording branch and
        // the fog branches skip it, so while they apply the work repeats every frame.
        nextSendTickCount = Environment.TickCount + timeSpanMs;
    }


}
