/*
 * Runs one arena match between four player towers and four enemy towers. Start builds each tower's
 * stats from DF.pDt and DF.eDt and plays a timed intro. Update then polls both sides about every
 * 100 ms until one side has no tower above zero HP, and SendJJCWinMessage reports that outcome to
 * the game service. The reply's Result code routes to OnWin or OnFalse, which copy rank points,
 * remaining arena attempts and gold into the shared DF state and refresh the UI. Toggle_结束开关 is
 * the one-shot gate that keeps a result from being sent twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZendaNix;
using UnityEngine;

public class JJCManagerCC : MonoBehaviour {
    public static JJCManagerCC Instance;
    /// <summary>
    /// Player towers, expected in the order sun, magic, arrow, cannon to match the attributes Start
    /// assigns; Update indexes 0 to 3 directly, so this list and eTr_z must each hold at least four
    /// entries.
    /// </summary>
    public List<ScrTower2CC> pTr_z = new List<ScrTower2CC>();
    public List<ScrTower2CC> eTr_z = new List<ScrTower2CC>();
    public bool[] 初次死亡_已处理阀 = new bool[4];
    /// <summary>
    /// Cleared once a result is sent so Update stops checking for an end; Awake sets it back to
    /// true.
    /// </summary>
    public bool Toggle_结束开关 = true;
    private Camera MCamera;
    public GameObject CanvasGameo;
    /// <summary>
    /// Next Environment.TickCount after which Update runs its checks; starting at the current tick
    /// makes the first check run as soon as the tick count moves past creation time.
    /// </summary>
    private int nextSendTickCount = Environment.TickCount;
    private const int timeSpanMs = 100;

    /// <summary>
    /// Throttles the end-of-match check to one pass per timeSpanMs; frames before the stored tick
    /// do nothing. The player side is checked first, so if both sides reach zero HP in the same
    /// pass it is reported as a loss.
    /// </summary>
    private void Update() {
        int currentTickCount = Environment.TickCount;
        if (currentTickCount > nextSendTickCount) {
            if (Toggle_结束开关) {
                //玩家英雄判验死亡
                if (pTr_z[0].Trdf.HpCur <= 0f && pTr_z[1].Trdf.HpCur <= 0f && pTr_z[2].Trdf.HpCur <= 0f && pTr_z[3].Trdf.HpCur <= 0f) {
                    for (int j = 0; j < 4; j++) {
                        // Removes, in "删除key" mode, the timer entries keyed by this object's name
                        // and each tower's Family, for both sides, before the result is sent.
                        ZendaNix.Utils.GetTimeDicByKey("TowerCC_JJC延期掉血机制" + gameObject.name + pTr_z[j].Trdf.Family, 1, "删除key");
                        ZendaNix.Utils.GetTimeDicByKey("TowerCC_JJC延期掉血机制" + gameObject.name + eTr_z[j].Trdf.Family, 1, "删除key");
                    }
                    Toggle_结束开关 = false;
                    // Only the loss path sets PVPOver here; on a win it is set later from the
                    // server reply in OnWin.
                    DF.PVPOver = true;
                    SendJJCWinMessage(DF.enemyData.UserID, false);
                    return;
                }
                //敌人英雄判验死亡
                if (eTr_z[0].Trdf.HpCur <= 0f && eTr_z[1].Trdf.HpCur <= 0f && eTr_z[2].Trdf.HpCur <= 0f && eTr_z[3].Trdf.HpCur <= 0f) {
                    for (int k = 0; k < 4; k++) {
                        ZendaNix.Utils.GetTimeDicByKey("TowerCC_JJC延期掉血机制" + gameObject.name + pTr_z[k].Trdf.Family, 1, "删除key");
                        ZendaNix.Utils.GetTimeDicByKey("TowerCC_JJC延期掉血机制" + gameObject.name + eTr_z[k].Trdf.Family, 1, "删除key");
                    }
                    Toggle_结束开关 = false;
                    SendJJCWinMessage(DF.enemyData.UserID, true);
                    return;
                }
            }
            // Reached also while the gate is closed, so the tick schedule keeps advancing after
            // the match ends.
            nextSendTickCount = Environment.TickCount + timeSpanMs;
        }
    }
    //胜利挑战结果
    public async void SendJJCWinMessage(string id, bool _result) {
        // Sends the opponent id and whether the player won. The reply's Result picks the
        // follow-up: -2 and -1 show an error box (only -1 also marks the match over), 1 and 2
        // apply the win or loss, and any other value does nothing.
        ChatApp.Shared.BattleResponse JJCWinResult = await NetManager.Instance.GameService.Battle(id, _result);
        switch (JJCWinResult.Result) {
            case -2:
                GameManager.Instance.OpenMessageBox(TextDataManger.Instance.LocalLanguageDesc(287), 60, 1f, "挑战失败", null);
                break;
            case -1:
                DF.PVPOver = true;
                GameManager.Instance.OpenMessageBox(TextDataManger.Instance.LocalLanguageDesc(288), 60, 1f, "挑战失败", null);
                break;
            case 1:
                OnWin(JJCWinResult);
                break;
            case 2:
                OnFalse(JJCWinResult);
                break;
            default:
                break;
        }
        // Starts the 30-second JJCBtnTimer after every reply, whatever its Result; its callback is
        // empty.
        TimerManager.Instance.AddTimer("JJCBtnTimer", 30f, () => { });
    }
    //竞技场胜利 刷新
    public void OnWin(long code) {
        // Example: jjcScore 1000 and code 1025 shows a gain of 25, then stores 1025 and spends one
        // attempt locally.
        if (code >= 0) {
            GameManager.Instance.ShowVictory(TextDataManger.Instance.LocalLanguageDesc(789) + ": " + (code - DF.jjcScore) + TextDataManger.Instance.LocalLanguageDesc(385) + " !");
            DF.jjcScore = code;
            DF.PVPOver = true;
            DF.jjcNum -= 1;
        }
    }

    public void OnWin(ChatApp.Shared.BattleResponse content) {
        // Applies the win only when the server's RankPoints exceed the local score; otherwise
        // nothing changes, not even PVPOver. Example: 1000 local and 1030 returned shows 30.
        // Attempts and gold are taken from the reply rather than counted locally.
        if (content.RankPoints > DF.jjcScore) {
            GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(315) + (content.RankPoints - DF.jjcScore) + TextDataManger.Instance.LocalLanguageDesc(385));
            DF.jjcScore = content.RankPoints;
            DF.PVPOver = true;
            DF.jjcNum = content.ArenaTimes;
            DF.playerData.DataGold = content.Gold;
            ScrUIRightPanle.Instance.刷新UI金币();
            // Adds the returned items to the backpack first, then shows the award with the
            // returned GetGold and the same item dictionary.
            GameManager.Instance.BackPackAddIteamList(content.ItemDic);
            GameManager.Instance.AwardIteam(1, content.GetGold, 0, content.ItemDic,false);
        }
    }

    //竞技场失败 刷新
    public void OnFalse(long result) {
        if (result >= 0) {
            // Example: jjcScore 1000 and result 980 shows a loss of 20, then stores 980.
            GameManager.Instance.OpenMessageBox(TextDataManger.Instance.LocalLanguageDesc(318) + (DF.jjcScore - result) + TextDataManger.Instance.LocalLanguageDesc(361), 60, 1f, "挑战失败", null);
            DF.jjcScore = result;
            DF.PVPOver = true;
            DF.jjcNum -= 1;
        }
    }

    public void OnFalse(ChatApp.Shared.BattleResponse content) {
        // Runs when the reply's RankPoints are not above the local score, including an unchanged
        // score, which shows a loss of 0. The message also reports the gold from GetGold. Example:
        // 1000 local and 980 returned shows 20.
        if (DF.jjcScore >= content.RankPoints) {
            GameManager.Instance.OpenMessageBox(TextDataManger.Instance.LocalLanguageDesc(318) + (DF.jjcScore - content.RankPoints) + TextDataManger.Instance.LocalLanguageDesc(385) + TextDataManger.Instance.LocalLanguageDesc(20) + content.GetGold + TextDataManger.Instance.LocalLanguageDesc(94), 60, 1f, "挑战失败", null);
            DF.jjcScore = content.RankPoints;
            DF.PVPOver = true;
            DF.jjcNum = content.ArenaTimes;
            DF.playerData.DataGold = content.Gold;
            ScrUIRightPanle.Instance.刷新UI金币();
        }
    }

    /// <summary>
    /// Resets the end gate and caches Camera.main, which JJC飙血ShowFloatingText uses to place text
    /// on screen.
    /// </summary>
    private void Awake() {
        Toggle_结束开关 = true;
        Instance = this;
        MCamera = Camera.main;
    }

    private void Start() {
        // Each tower's current and max HP are its data value times 20, so a tower with 500 max HP
        // enters the match with 10000. Family 0 marks player towers and Family 1 enemy ones; the
        // timer keys in Update are built from it.
        TrAttr pSunAttr = new TrAttr() {
            Type = TowerType.太阳塔,
            Family = 0,
            HpCur = (float)DF.pDt.DataTrHpMax[0] * 20f,
            HpMax = (float)DF.pDt.DataTrHpMax[0] * 20f,
            AtkAA = (int)DF.pDt.DataTrAtt[0],
            AtkSP = (float)DF.pDt.DataTrAttSP[0],
            AtkRG = (float)DF.pDt.DataTrAttRG[0],
            SkIds = DF.pDt.Sklist[0],
        };
        TrAttr pMagicAttr = new TrAttr() {
            Type = TowerType.魔法塔,
            Family = 0,
            HpCur = (float)DF.pDt.DataTrHpMax[1] * 20f,
            HpMax = (float)DF.pDt.DataTrHpMax[1] * 20f,
            AtkAA = (int)DF.pDt.DataTrAtt[1],
            AtkSP = (float)DF.pDt.DataTrAttSP[1],
            AtkRG = (float)DF.pDt.DataTrAttRG[1],
            SkIds = DF.pDt.Sklist[1],
        };
        TrAttr pArrowAttr = new TrAttr() {
            Type = TowerType.弓箭塔,
            Family = 0,
            HpCur = (float)DF.pDt.DataTrHpMax[2] * 20f,
            HpMax = (float)DF.pDt.DataTrHpMax[2] * 20f,
            AtkAA = (int)DF.pDt.DataTrAtt[2],
            AtkSP = (float)DF.pDt.DataTrAttSP[2],
            AtkRG = (float)DF.pDt.DataTrAttRG[2],
            SkIds = DF.pDt.Sklist[2],
        };
        TrAttr pCannonAttr = new TrAttr() {
            Type = TowerType.大炮塔,
            Family = 0,
            HpCur = (float)DF.pDt.DataTrHpMax[3] * 20f,
            HpMax = (float)DF.pDt.DataTrHpMax[3] * 20f,
            AtkAA = (int)DF.pDt.DataTrAtt[3],
            AtkSP = (float)DF.pDt.DataTrAttSP[3],
            AtkRG = (float)DF.pDt.DataTrAttRG[3],
            SkIds = DF.pDt.Sklist[3],
        };
        TrAttr eSunAttr = new TrAttr() {
            Type = TowerType.太阳塔,
            Family = 1,
            HpCur = (float)DF.eDt.DataTrHpMax[0] * 20f,
            HpMax = (float)DF.eDt.DataTrHpMax[0] * 20f,
            AtkAA = (int)DF.eDt.DataTrAtt[0],
            AtkSP = (float)DF.eDt.DataTrAttSP[0],
            AtkRG = (float)DF.eDt.DataTrAttRG[0],
            SkIds = DF.eDt.Sklist[0],
        };
        TrAttr eMagicAttr = new TrAttr() {
            Type = TowerType.魔法塔,
            Family = 1,
            HpCur = (float)DF.eDt.DataTrHpMax[1] * 20f,
            HpMax = (float)DF.eDt.DataTrHpMax[1] * 20f,
            AtkAA = (int)DF.eDt.DataTrAtt[1],
            AtkSP = (float)DF.eDt.DataTrAttSP[1],
            AtkRG = (float)DF.eDt.DataTrAttRG[1],
            SkIds = DF.eDt.Sklist[1],
        };
        TrAttr eArrowAttr = new TrAttr() {
            Type = TowerType.弓箭塔,
            Family = 1,
            HpCur = (float)DF.eDt.DataTrHpMax[2] * 20f,
            HpMax = (float)DF.eDt.DataTrHpMax[2] * 20f,
            AtkAA = (int)DF.eDt.DataTrAtt[2],
            AtkSP = (float)DF.eDt.DataTrAttSP[2],
            AtkRG = (float)DF.eDt.DataTrAttRG[2],
            SkIds = DF.eDt.Sklist[2],
        };
        TrAttr eCannonAttr = new TrAttr() {
            Type = TowerType.大炮塔,
            Family = 1,
            HpCur = (float)DF.eDt.DataTrHpMax[3] * 20f,
            HpMax = (float)DF.eDt.DataTrHpMax[3] * 20f,
            AtkAA = (int)DF.eDt.DataTrAtt[3],
            AtkSP = (float)DF.eDt.DataTrAttSP[3],
            AtkRG = (float)DF.eDt.DataTrAttRG[3],
            SkIds = DF.eDt.Sklist[3],
        };
        //双方Attr赋值
        pTr_z[0].OOSetAttr(pSunAttr);
        pTr_z[1].OOSetAttr(pMagicAttr);
        pTr_z[2].OOSetAttr(pArrowAttr);
        pTr_z[3].OOSetAttr(pCannonAttr);
        eTr_z[0].OOSetAttr(eSunAttr);
        eTr_z[1].OOSetAttr(eMagicAttr);
        eTr_z[2].OOSetAttr(eArrowAttr);
        eTr_z[3].OOSetAttr(eCannonAttr);
        // Selects the arrow tower on each side, index 2, through the UI manager once all stats are
        // in place.
        JJCUIManagerCC.Instance.OnTrClick(pTr_z[2]);
        JJCUIManagerCC.Instance.OnTrClick(eTr_z[2]);
        StartCoroutine(播放音效());
    }


    /// <summary>
    /// Plays the match intro on a fixed schedule of about 13 seconds in total: drums, a call-out
    /// for each name, the announcement, then a 5-4-3 count and a final shout.
    /// </summary>
    public IEnumerator 播放音效() {
        AudioManager.Instance.PlayBGAudio("JJC_敲鼓_背景", 0.4f, 0.85f);
        yield return new WaitForSeconds(1.0f);
        string ls_EffName = "";
        string ls_Name = "";
        string ls_敌人姓名 = "";
        if (DF.playerData != null) {
            ls_Name = DF.playerData.Name;
            ls_敌人姓名 = DF.enemyData.Name;
        }
        ls_EffName = "JJC_乱叫";

        // The clip variant comes from the name's byte count divided by 3, capped at 7: 12 bytes
        // gives 4 and "JJC_乱叫4_男", while 30 bytes gives 10, capped to 7.
        int ls_数 = Utils.Get字符串字节数(ls_Name) / 3;
        if (ls_数 >= 7) {
            ls_数 = 7;
        }
        AudioManager.Instance.PlayAudioEffect(ls_EffName + ls_数 + "_男", 1.5f, 1f);
        yield return new WaitForSeconds(1.35f);
        AudioManager.Instance.PlayAudioEffect("JJC_对阵_女", 1.5f, 1f);
        yield return new WaitForSeconds(1.5f);


        ls_数 = Utils.Get字符串字节数(ls_敌人姓名) / 3;
        if (ls_数 >= 7) {
            ls_数 = 7;
        }
        AudioManager.Instance.PlayAudioEffect(ls_EffName + ls_数 + "_女", 1.5f, 1f);
        yield return new WaitForSeconds(1.85f);
        AudioManager.Instance.PlayAudioEffect("数到三战斗即将开始", 0.9f, 1f);
        yield return new WaitForSeconds(2.3f);

        yield return new WaitForSeconds(0.5f);
        AudioManager.Instance.PlayAudioEffect("JJC倒计时_英文_5", 0.9f, 1f);
        yield return new WaitForSeconds(1.0f);

        AudioManager.Instance.PlayAudioEffect("JJC倒计时_英文_4", 1.3f, 1f);
        yield return new WaitForSeconds(1.0f);

        AudioManager.Instance.PlayAudioEffect("JJC倒计时_英文_3", 1.5f, 1f);
        yield return new WaitForSeconds(1.5f);

        AudioManager.Instance.PlayAudioEffect("JJC_弄他_女", 1.3f, 1f);
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>  
    /// 飙血显示飘字信息  
    /// </summary>  
    public void JJC飙血ShowFloatingText(Vector3 cPosition, string cText, Color color, float cSize) {
        GameObject go = ScrPoolManger.instance.OutPool("FloatingText");
        if (go != null) {
            // Scale is drawn between 0.3 and 0.5 times cSize, and the screen position is jittered
            // by -10 to 10 pixels horizontally and -10 to 30 vertically. If the pool returns null,
            // nothing is shown.
            float scale = Utils.GetR(0.3f * cSize, 0.5f * cSize);
            float offX = Utils.GetR(-10f, 10f);
            float offY = Utils.GetR(-10, 30f);
            Vector3 offv3 = new Vector3(offX, offY, 0);
            Vector3 Screenp = MCamera.WorldToScreenPoint(cPosition) + offv3;
            go.transform.SetParent(CanvasGameo.transform);
            go.transform.localScale = new Vector3(scale, scale, 0.3f);
            go.transform.position = Screenp;
            go.GetComponent<FloatingText>().Set飙血(cText, color);
        }
    }
}
