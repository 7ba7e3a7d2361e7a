/*
 * Loads saved display settings from PlayerPrefs in Awake into DF statics and chartletQuality, so
 * later scripts read them from DF rather than from PlayerPrefs. Each missing key gets a default,
 * and most defaults are written back so the next launch finds the key. SetChartletQuality writes
 * the quality key: it maps the layer to a Unity quality level, applies that level and saves it.
 */
using UnityEngine;

public class QualityAndChartletManger : MonoBehaviour {
    public QualityLayer chartletQuality;
    public static QualityAndChartletManger Instance;

    private void Awake()
    {
        // Assigned in Awake, so it is set before any Start method runs.
        Instance = this;

        // A missing liuhaiToggle key turns DF.刘海偏移开关 on but, unlike the keys below, is not saved.
        if (PlayerPrefs.HasKey("liuhaiToggle"))
        {
            if (PlayerPrefs.GetInt("liuhaiToggle") == 0)
            {
                DF.刘海偏移开关 = false;
            }
            else
            {
                DF.刘海偏移开关 = true;
            }
        }
        else
        {
            DF.刘海偏移开关 = true;
        }

        if (PlayerPrefs.HasKey("EnemyNumLevel"))
        {
            // Only 10, 5, 3 and 1 are recognised; any other stored value leaves DF.Eff_小兵数量 as it
            // was.
            if (PlayerPrefs.GetInt("EnemyNumLevel") == 10)
            {
                DF.Eff_小兵数量 = 10;
            }
            else if (PlayerPrefs.GetInt("EnemyNumLevel") == 5)
            {
                DF.Eff_小兵数量 = 5;
            }
            else if (PlayerPrefs.GetInt("EnemyNumLevel") == 3)
            {
                DF.Eff_小兵数量 = 3;
            }
            else if (PlayerPrefs.GetInt("EnemyNumLevel") == 1)
            {
                DF.Eff_小兵数量 = 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("EnemyNumLevel", 3);
            DF.Eff_小兵数量 = 3;
        }



        if (PlayerPrefs.HasKey("quality"))
        {
            // Reads back what SetChartletQuality saves: 5 gives hight, 3 gives center and 2 gives
            // low. Any value of 4 or more counts as hight, and anything under 3 counts as low. The
            // stored number itself is then passed to SetQualityLevel.
            if (PlayerPrefs.GetInt("quality") >= 4)
            {
                chartletQuality = QualityLayer.hight;
            }
            else if (PlayerPrefs.GetInt("quality") == 3)
            {
                chartletQuality = QualityLayer.center;
            }
            else
            {
                chartletQuality = QualityLayer.low;
            }

            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("quality"));
        }
        else
        {
            // With no saved quality, low is applied, which also saves 2 under the quality key.
            SetChartletQuality(QualityLayer.low);
        }

        if (PlayerPrefs.HasKey("detail_clooud"))
        {
            if (PlayerPrefs.GetInt("detail_clooud") == 1)
            {
                DF.Eff_弓箭高渲染 = true;
            }
            else
            {
                DF.Eff_弓箭高渲染 = false;
            }
        }
        else
        {
             DF.Eff_弓箭高渲染 = true;
             PlayerPrefs.SetInt("detail_clooud", 1);
        }


        if (PlayerPrefs.HasKey("detail_shawon"))
        {
            if (PlayerPrefs.GetInt("detail_shawon") == 1)
            {
                DF.Eff_模型高显 = true;
            }
            else
            {
                DF.Eff_模型高显 = false;
            }
        }

        else
        {
            DF.Eff_模型高显 = true;
            PlayerPrefs.SetInt("detail_shawon", 1);
        }


        if (PlayerPrefs.HasKey("detail_hurtanimation"))
        {
            if (PlayerPrefs.GetInt("detail_hurtanimation") == 1)
            {
                DF.Eff_飙血特效 = true;
            }
            else
            {
                DF.Eff_飙血特效 = false;
            }
        }
        else
        {
            DF.Eff_飙血特效 = true;
            PlayerPrefs.SetInt("detail_hurtanimation", 1);
        }


        // Unlike the three flags above, detail_harmWord and modleHD default to off and save 0.
        if (PlayerPrefs.HasKey("detail_harmWord"))
        {
            if (PlayerPrefs.GetInt("detail_harmWord") == 1)
            {
                DF.Eff_伤害文字_阀 = true;
            }
            else
            {
                DF.Eff_伤害文字_阀 = false;
            }
        }
        else
        {
            DF.Eff_伤害文字_阀 = false;
            PlayerPrefs.SetInt("detail_harmWord", 0);
        }


        if (PlayerPrefs.HasKey("modleHD"))
        {
            if (PlayerPrefs.GetInt("modleHD") == 1)
            {
                DF.Eff_小兵高显 = true;
            }
            else
            {
                DF.Eff_小兵高显 = false;
            }
        }
        else
        {
            DF.Eff_小兵高显 = false;
            PlayerPrefs.SetInt("modleHD", 0);
        }
    }


    /// <summary>
    /// 初始化贴合的质量
    /// </summary>
    /// <param name="level"></param>
    public void SetChartletQuality(QualityLayer level)
    {
        // Each case sets the field, applies a fixed Unity quality level and saves that same level,
        // so Awake restores the same layer on the next launch. A value outside the three cases
        // changes nothing.
        switch (level)
        {
            case QualityLayer.low:
                chartletQuality = QualityLayer.low;
                QualitySettings.SetQualityLevel(2);
                PlayerPrefs.SetInt("quality", 2);
                break;
            case QualityLayer.center:
                chartletQuality = QualityLayer.center;
                QualitySettings.SetQualityLevel(3);
                PlayerPrefs.SetInt("quality", 3);
                break;
            case QualityLayer.hight:
                chartletQuality = QualityLayer.hight;
                QualitySettings.SetQualityLevel(5);
                PlayerPrefs.SetInt("quality", 5);
                break;
        }
    }
}
