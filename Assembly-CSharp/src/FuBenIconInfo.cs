/*
 * Fills one card of the list built by FubenPanel from its _type and wires its confirm button to
 * start that mode. UpdateInfo is the single entry point. It sets the shared labels, then picks
 * localized strings by id for the chosen type. It decides from DF.VipLv or DF.playerData.DataBoNum
 * whether 遮罩Node covers the card, shows a count or a tip in numOrTip, and adds one SureBtn
 * listener. The 心魔之路 and 绿圈 handlers load a scene, while 鹿大师 stays in the current scene and runs
 * Go副本 as a timed sequence. 藏经阁 only opens CJGPanel; the other three clear the first four slots of
 * DF.DataTrAttValue and DF.DataTrDeathEnemy before play starts.
 */
using System.Collections;
using System.Collections.Generic;
using ZendaNix;
using UnityEngine;
using UnityEngine.UI;


public class FuBenIconInfo : MonoBehaviour
{
    /// <summary>
    /// Chooses the branch in UpdateInfo; FubenPanel never assigns it, so each prefab must carry its
    /// own value before UpdateInfo runs.
    /// </summary>
    public FubenIcon _type;

    /// <summary>
    /// Overlay shown while the entry's unlock condition is not met.
    /// </summary>
    public Transform 遮罩Node;
    public Text 遮罩TipText;

    public Text titleText;

    public Text jsTitleText;//词缀title
    public Text jlTitleText;//奖励title

    public Text jsInfoText;

    public Text wfjsInfoText;

    public Text leftTitleText;
    /// <summary>
    /// Shows either a formatted count or, when no attempts remain, a tip string.
    /// </summary>
    public Text numOrTip;

    public Text leftUnitText;
    public Button SureBtn;
    public Text SureBtnText;
    public Button teamBtn;

    void Start()
    {

    }

    public void UpdateInfo()
    {
        // Clears earlier handlers so calling UpdateInfo again leaves one click action instead of
        // stacking them.
        SureBtn.onClick.RemoveAllListeners();
        jsTitleText.text = TextDataManger.Instance.LocalLanguageDesc(622);
        jlTitleText.text = TextDataManger.Instance.LocalLanguageDesc(623);
        leftTitleText.text = TextDataManger.Instance.LocalLanguageDesc(626);

        SureBtnText.text = TextDataManger.Instance.LocalLanguageDesc(625);

        // A _type outside these four cases, such as FubenIcon.none, only gets the shared labels
        // above and no click handler.
        switch (_type)
        {
            case FubenIcon.心魔之路:
                titleText.text = TextDataManger.Instance.LocalLanguageDesc(610);
                jsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(611);
                wfjsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(612);

                leftUnitText.text = TextDataManger.Instance.LocalLanguageDesc(385);
                遮罩TipText.text = TextDataManger.Instance.LocalLanguageDesc(792);

                // Locked below VIP level 2, the same threshold FubenPanel uses when ordering the
                // cards.
                遮罩Node.gameObject.SetActive(DF.VipLv < 2);
                numOrTip.text = Utils.将数字转化kmb进(DF.playerData.TotalScore);

                // A TotalScore of 0 disables entry even when the VIP check passes.
                SureBtn.interactable = DF.playerData.TotalScore > 0;
                SureBtn.onClick.AddListener(() =>
                {
                    GameManager.Instance.加载场景中阀 = true;
                    GameManager.Instance.LoadScene("心魔之路", () =>
                    {
                        Debug.Log("成功切换场景");
                        // Resets indexes 0 to 3 only, so both arrays must hold at least four
                        // entries.
                        for (int i = 0; i < 4; i++)
                        {
                            DF.DataTrAttValue[i] = 0;
                            DF.DataTrDeathEnemy[i] = 0;
                        }
                        GameManager.Instance.白云开幕式();
                    });
                });

                break;
            case FubenIcon.藏经阁:
                titleText.text = TextDataManger.Instance.LocalLanguageDesc(613);
                jsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(614);
                wfjsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(615);

                leftUnitText.text = TextDataManger.Instance.LocalLanguageDesc(627);
                遮罩TipText.text = TextDataManger.Instance.LocalLanguageDesc(793);
                遮罩Node.gameObject.SetActive(DF.VipLv < 3);
                numOrTip.text = Utils.将数字转化kmb进(DF.cjgNum);

                // Stays clickable even while 遮罩Node is shown for a VipLv below 3.
                SureBtn.interactable = true;

                SureBtn.onClick.AddListener(() =>
                {
                    UIManager.Instance.OpenUICloseOthers(EnumUIType.CJGPanel);
                    ChatPanel.Instance.HideAll();
                });

                break;
            case FubenIcon.绿圈:
                titleText.text = TextDataManger.Instance.LocalLanguageDesc(619);
                jsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(620);
                wfjsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(621);

                leftUnitText.text = TextDataManger.Instance.LocalLanguageDesc(627);
                遮罩TipText.text = TextDataManger.Instance.LocalLanguageDesc(794);

                // Below a DataBoNum of 10 only the overlay is set; numOrTip and
                // SureBtn.interactable keep whatever state they already had, and the listener
                // below is still added.
                if (DF.playerData.DataBoNum >= 10)
                {
                    遮罩Node.gameObject.SetActive(false);

                    // Zero or a negative count shows the tip text and disables the button; an
                    // XHQLeftTimes of 3 shows "3" and enables it.
                    if (DF.XHQLeftTimes <= 0)
                    {
                        numOrTip.text = TextDataManger.Instance.LocalLanguageDesc(592);
                        SureBtn.interactable = false;
                    }
                    else
                    {
                        numOrTip.text = DF.XHQLeftTimes + "";
                        SureBtn.interactable = true;
                    }
                }
                else
                    遮罩Node.gameObject.SetActive(true);

                // The UI close animation starts before the scene load; the load callback then
                // closes all UI and calls ContinueGame before resetting the counters.
                SureBtn.onClick.AddListener(() =>
                {
                    UIManageCC.Instance.关闭UI动画_流程(3);

                    GameManager.Instance.加载场景中阀 = true;
                    GameManager.Instance.LoadScene("FB_xunhuanquancc", () =>
                    {
                        UIManager.Instance.CloseUIAll();
                        GameManager.Instance.ContinueGame();

                        Debug.Log("成功切换场景");
                        for (int i = 0; i < 4; i++)
                        {
                            DF.DataTrAttValue[i] = 0;
                            DF.DataTrDeathEnemy[i] = 0;
                        }
                        GameManager.Instance.白云开幕式();
                    });
                });
                break;
            case FubenIcon.鹿大师:
                titleText.text = TextDataManger.Instance.LocalLanguageDesc(616);
                jsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(617);
                wfjsInfoText.text = TextDataManger.Instance.LocalLanguageDesc(618);

                leftUnitText.text = TextDataManger.Instance.LocalLanguageDesc(627);
                遮罩TipText.text = TextDataManger.Instance.LocalLanguageDesc(795);

                // Same gating as 绿圈, but with a threshold of 15 and the LuMasterLeftTimes counter.
                if (DF.playerData.DataBoNum >= 15)
                {
                    遮罩Node.gameObject.SetActive(false);
                    if (DF.LuMasterLeftTimes <= 0)
                    {
                        numOrTip.text = TextDataManger.Instance.LocalLanguageDesc(592);
                        SureBtn.interactable = false;
                    }
                    else
                    {
                        numOrTip.text = DF.LuMasterLeftTimes + "";
                        SureBtn.interactable = true;
                    }

                }
                else
                    遮罩Node.gameObject.SetActive(true);

                SureBtn.onClick.AddListener(() =>
                {

                    // No scene load here: 当前刷波类型 is set to 2 and ludashi_Title_Image, quiteBtn and
                    // fubrnInfoBG are shown before FubenState runs.
                    ScrUILeftPanle.Instance.开关按钮摆动组(false);
                    UIManageCC.Instance.关闭UI动画_流程(3);
                    ScrUILeftPanle.Instance.hightViewPoint.isOn = true;
                    ScrEnemyManageCC.Instance.当前刷波类型 = 2;

                    ScrUILeftPanle.Instance.ludashi_Title_Image.gameObject.SetActive(true);
                    ScrUILeftPanle.Instance.quiteBtn.gameObject.SetActive(true);
                    ScrUILeftPanle.Instance.fubrnInfoBG.gameObject.SetActive(true);
                    ScrUILeftPanle.Instance.FubenState();

                    for (int i = 0; i < 4; i++)
                    {
                        DF.DataTrAttValue[i] = 0;
                        DF.DataTrDeathEnemy[i] = 0;
                    }
                    // The coroutine runs on the left panel: this icon is closed with its panel next.
                    ScrUILeftPanle.Instance.StartCoroutine(Go副本());
                    UIManager.Instance.CloseUIAll();

                });
                break;

        }

    }

    /// <summary>
    /// Timed lead-in for 鹿大师: after 1 s the sound plays, 2.1 s later 使场上所有敌人自杀 is called, and 2.5 s
    /// after that 刷新剩余敌人数量 runs, 5.6 s in total. WaitForSeconds uses scaled time, so a
    /// Time.timeScale of 0 stalls the sequence.
    /// </summary>
    IEnumerator Go副本()
    {
        yield return new WaitForSeconds(1);
        AudioManager.Instance.PlayAudioEffect("出兵", 1.5f);
        yield return new WaitForSeconds(2.1f);
        ScrEnemyManageCC.Instance.使场上所有敌人自杀();
        yield return new WaitForSeconds(2.5f);
        ScrUILeftPanle.Instance.刷新剩余敌人数量();
    }


}
