// What each scene and prefab holds: the engine would load these from the game's scene files,
// which are not here. Each builder adds the objects and components of its scene; fields the
// builders do not set are filled in by the engine stand-in with blank objects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static readonly string[] TowerNames = { "SunTower_", "MagicTower_", "ArrowTower_", "CannonTower_" };

        public static void Register()
        {
            Engine.RegisterScene("Start_ATM_local", StartScene);
            Engine.RegisterScene("GameMainPanel", MainScene);
            Engine.RegisterPrefab("hud", () => Make("hud").AddComponent<HudComponent>().gameObject);
            Engine.RegisterPrefab("FloatingText", () => Make("FloatingText").AddComponent<FloatingText>().gameObject);
            Engine.RegisterPrefab("eff_jian_re", () => Make("eff_jian_re").AddComponent<ScrEffjianCC>().gameObject);
            Engine.RegisterScene("JJC", ArenaScene);
            Engine.RegisterPrefab("UIPrefab/RankingPanel", RankingPanel);
            Engine.RegisterPrefab("UIPrefab/JJCPanel", JJCPanel);
            RegisterShopAndEvents();
            Engine.RegisterPrefab("UIPrefab/MarketPanel", MarketPanel);
            for (int i = 0; i < 3; i++)
            {
                int kind = i;
                Engine.RegisterPrefab("enemy" + kind, () => Enemy("enemy" + kind));
            }
            Engine.RegisterScene("FB_xunhuanquancc", GreenCircleScene);
            Engine.RegisterScene("FB_xunhuanquanLocal", GreenCircleScene);
            Engine.RegisterScene("心魔之路", GreenCircleScene);
            Engine.RegisterPrefab("UIPrefab/FubenPanel", FubenPanelPrefab);
            Engine.RegisterPrefab("UIPrefab/CJGPanel", CJGPanelPrefab);
            for (int i = 0; i < 4; i++)
            {
                int kind = i;
                Engine.RegisterPrefab("xhq_enemy" + kind, () => XHQEnemy("xhq_enemy" + kind));
            }
        }

        /// <summary>The leaderboard: two tabs in one group, five rows, the player's own row.</summary>
        static GameObject RankingPanel()
        {
            var panel = Add<RankingPanel>("RankingPanel");
            panel.jjc_Tog.isOn = true;
            panel.jjc_Tog.group = panel.layer_Tog.group = panel.gameObject.AddComponent<ToggleGroup>();
            Nest(panel.jjc_Tog, panel.jjcLabel);
            Nest(panel.layer_Tog, panel.layerLabelText);
            for (int i = 0; i < 5; i++) Add<RankingPanel_PlayerInfo>("RankingPanel_PlayerInfo" + i, panel.rankInfo);
            panel.userInfo.gameObject.AddComponent<RankingPanel_userfulInfo>();
            return panel.gameObject;
        }

        /// <summary>The arena panel: its title texts and five opponent rows, row i's button calls OnBattle with opponent i.</summary>
        static GameObject JJCPanel()
        {
            var panel = Add<JJCPanel>("JJCPanel");
            panel.gameObject.AddComponent<PvpText>();
            for (int i = 0; i < 5; i++) Add<Button>("row" + i, panel.rankInfo).gameObject.AddComponent<Text>();
            return panel.gameObject;
        }

        /// <summary>The arena: the player's four towers facing the opponent's, the tower HP texts, the hit numbers.</summary>
        static void ArenaScene()
        {
            var camera = Make("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Add<ScrPoolManger>("ScrPoolManger");
            Add<JJCUIManagerCC>("JJCUIManagerCC");
            var arena = Add<JJCManagerCC>("JJCManagerCC");
            for (int i = 0; i < 8; i++)
            {
                var tower = Add<ScrTower2CC>(TowerNames[i % 4] + i / 4, arena.transform);
                tower.transform.position = new Vector3(2 * (i % 4) - 3, 0, i < 4 ? -4 : 4);
                (i < 4 ? arena.pTr_z : arena.eTr_z).Add(tower);
            }
        }

        static GameObject Enemy(string name)
        {
            var enemy = Make(name).AddComponent<ScrEnemy_1CC>();
            enemy.hit_eff = new GameObject[4];
            enemy.hit_eff_死亡 = new GameObject[4];
            // Effect prefabs the enemy instantiates: assets, not parts of each enemy.
            foreach (var field in new[] { "eff_mofa_atk_1", "eff_mofa_Line_1", "eff_mofa_hit_1", "eff_dapao_bullet", "eff_dapao_Fire" })
            {
                enemy.transform.Find(field).SetParent(null);
                typeof(ScrEnemy_1CC).GetField(field).SetValue(enemy, Effect(field));
            }
            return enemy.gameObject;
        }

        /// <summary>A blank effect prefab (the art is not here).</summary>
        static GameObject Effect(string name) => Resources.Load<GameObject>("Effects/" + name);

        static GameObject Make(string name, Transform parent = null)
        {
            var made = new GameObject(name);
            if (parent != null) made.transform.SetParent(parent, false);
            return made;
        }

        static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

        /// <summary>Puts the parts inside the panel, as the scene nests them.</summary>
        static void Nest(Component panel, params Component[] parts)
        {
            foreach (var part in parts) part.transform.SetParent(panel.transform, false);
        }

        static void Hide(params Component[] parts)
        {
            foreach (var part in parts) part.gameObject.SetActive(false);
        }

        /// <summary>The login scene; the GameManager object and what hangs on it stay for the whole game.</summary>
        static void StartScene()
        {
            if (GameManager.Instance == null)
            {
                var root = Make("GameManager");
                root.AddComponent<NetManager>();
                root.AddComponent<AudioManager>();
                root.AddComponent<TimerTotalManger>();
                root.AddComponent<AdsManager>();
                root.AddComponent<ResManger>();
                var chat = Add<ChatPanel>("ChatPanel", root.transform);
                Nest(chat.chatNode, chat.closeBtn, chat.worldText, chat.systemText, chat.forbiddenInput, chat.forbiddenBtn);
                var game = root.AddComponent<GameManager>();
                game.hud = Resources.Load<GameObject>("hud");
                var texts = root.AddComponent<GameMangerText>();
                Nest(game.BY_Animation, texts.BY);
                Nest(game.victoryPanel.transform, texts.胜利结算PanelTitle, texts.vectoryText);
                Nest(game.结算界面, texts.结算PanelTitle);
                Nest(game.结算界面_retryBtn, texts.结算PanelAgainBtnText);
                Nest(game.结算界面_nextBtn, texts.结算PanelNextBtnText);
                Nest(game.adsX2Btn, texts.adsX2BtnText);
                Nest(game.waitingPanel, texts.loadingText);
                Nest(game.noticeboard, game.noticeboardText_smo.transform, game.noticeboardText_big.transform, game.closeBtn, game.oKBtn, game.noBtn);
                Nest(game.awardIteampanel, game.coinsNum, game.diamondsNum, game.showViewPoint, game.okBtn_awardIteampanel, game.adsX2Btn);
                Nest(game.victoryPanel.transform, game.victoryText);
                Nest(game.netTip, game.textTip);
                Nest(game.结算界面, game.结算界面_retryBtn, game.结算界面_nextBtn, game.结算界面_内容);
                Nest(game.黑屏文字Obj.transform, game.黑屏Text, game.黑屏文字Btn, game.黑屏文字Ant);
                Hide(game.noticeboard, game.awardIteampanel, game.victoryPanel.transform, game.waitingPanel, game.netTip,
                    game.whiteCloudsAnimator, game.黑屏文字Obj.transform, game.BY_Animation);
            }
            var login = Add<LoginUI>("LoginUI");
            Nest(login.registerPanel, login.register_userID, login.register_password, login.register_userName, login.okNameBtn, login.quiteBtn);
            Nest(login.nodeXY, login.xyOkBtn);
            Hide(login.registerPanel, login.nodeXY);
        }

        /// <summary>The main screen: the four towers, the managers, the enemy prefabs, the panels.</summary>
        static void MainScene()
        {
            var game = Add<GameController>("GameController");
            game.camera_Main.tag = "MainCamera";
            game.camera_Main.AddComponent<Camera>();
            var towers = Add<ScrTrManageCC>("ScrTrManageCC");
            towers.Tr_z = new ScrTowerCC[4];
            towers.塔的周围兵点 = new Transform[4];
            var charge = new Image[4];
            for (int i = 0; i < 4; i++)
            {
                var tower = Make(TowerNames[i], towers.transform);
                // Each tower in the quarter ScrEnemy_1CC.Start takes for it: 0 (-x,+z), 1 (+x,-z), 2 (+,+), 3 (-,-).
                tower.transform.position = new Vector3(i == 0 || i == 3 ? -2 : 2, 0, i == 1 || i == 3 ? -2 : 2);
                // Where enemies re-enter beside a living tower when theirs is down: outside it, away from the centre.
                towers.塔的周围兵点[i] = Make("塔的周围兵点" + i, towers.transform).transform;
                towers.塔的周围兵点[i].position = tower.transform.position * 2;
                charge[i] = Add<Image>("XuLi_image" + i, tower.transform);
                var script = tower.AddComponent<ScrTowerCC>();
                script.TrID = i;
                script.attr = new TempTowerAttr { Type = (TowerType)i, BombRG = 2 };
                script.eff_Bubllet = script.eff_Bubllet_low = Effect("eff_Bubllet");
                script.eff_魔法塔_atk = Effect("eff_魔法塔_atk");
                script.eff_魔法塔_hit = Effect("eff_魔法塔_hit");
                script.eff_大炮的atk = Effect("eff_大炮的atk");
                script.eff_大炮hit = script.eff_大炮hit_low = Effect("eff_大炮hit");
                script.eff_半藏_atk = Effect("eff_半藏_atk");
                script.XuLi_image = charge;
                towers.Tr_z[i] = script;
            }
            var create = Add<ScrEnemyCreateCC>("ScrEnemyCreateCC");
            for (int i = 0; i < 3; i++)
            {
                var prefab = Resources.Load<GameObject>("enemy" + i);
                create.EnemyObj_list.Add(prefab);
                create.EnemyObj_list_Low.Add(prefab);
            }
            Add<ScrEnemyManageCC>("ScrEnemyManageCC");
            Add<ScrPoolManger>("ScrPoolManger");
            var canvas = Make("Canvas");
            Add<UIManageCC>("UIManageCC", canvas.transform);
            Add<UIManager>("UIManager", canvas.transform);
            Add<ScrUILeftPanle>("ScrUILeftPanle", canvas.transform);
            Add<ScrUIRightPanle>("ScrUIRightPanle", canvas.transform);
            TowerPanels(ScrUIRightPanle.Instance, canvas.transform);
            MainScreenAds(canvas.transform);
            Settings(game);
            SmallScreens(canvas.transform);
        }

        /// <summary>交易行 (UIManager opens it): a page of rows made from tradeItem, a Button with its Text.</summary>
        static GameObject MarketPanel()
        {
            var market = Make("MarketPanel").AddComponent<MarketPanelPageVersion>();
            market.tradeItem.transform.SetParent(null, false);
            market.tradeItem.AddComponent<Button>();
            Add<Text>("Text", market.tradeItem.transform);
            return market.gameObject;
        }

        /// <summary>The graphics settings and the scene's light, fog and tuning panel (hidden; its switch shows it).</summary>
        static void Settings(GameController game)
        {
            Add<QualityAndChartletManger>("QualityAndChartletManger");
            var scene = Add<YouHuaXingNeng_Cemetery_Scene>("YouHuaXingNeng_Cemetery_Scene");
            var panel = scene.调节层_.transform;
            Slider[] Sliders(string name) => Enumerable.Range(0, 4).Select(i => Add<Slider>(name + i, panel)).ToArray();
            scene.零碎 = new[] { Make("零碎", scene.transform) };
            (scene.灯光4项, scene.环境4项, scene.雾霾4项) = (Sliders("灯光"), Sliders("环境"), Sliders("雾霾"));
            (scene.血量4塔, scene.攻击4塔, scene.攻速4塔, scene.范围4塔) = (Sliders("血量"), Sliders("攻击"), Sliders("攻速"), Sliders("范围"));
            scene.摄像机_ = game.camera_Main.transform;
            Nest(panel, scene.录视频组建.transform, scene.全场自杀, scene.小兵血量, scene.摄像机左右, scene.摄像机上下,
                scene.迷幻, scene.黑夜, scene.清晨, scene.白天, scene.下午, scene.黄昏);
            scene.调节层摆动阀 = true;
            Hide(panel);
        }

        /// <summary>The main screen's small parts: players online, the right panel's titles, notch
        /// offset, a press counter.</summary>
        static void SmallScreens(Transform canvas)
        {
            Add<OnLineUI>("OnLineUI", canvas);
            Add<MaskController>("MaskController", canvas);
            var right = ScrUIRightPanle.Instance.transform;
            right.gameObject.AddComponent<RightController>();
            Add<GamePanelImageSelect>("GamePanelImageSelect", right);
            Add<TestPoint>("TestPoint", canvas);
        }

        /// <summary>Beside the right panel: the skill slots (a fourth opens on mutation), the aptitude panel
        /// its button opens, auto study, and the tip, study and backpack panels UIManager opens.</summary>
        static void TowerPanels(ScrUIRightPanle right, Transform canvas)
        {
            var skills = right.TownSkillShowPanel.GetComponent<TownSkillShowPanel>();
            for (int i = 0; i < 4; i++) Add<PanelSkill>("PanelSkill" + i, skills.soltNode);
            Hide(skills.backPacPanel);
            right.AptitudePanel.GetComponent<AptitudePanel>();
            right.AptitudePanelBtn.onClick.AddListener(() => right.ShowAptitudePanel(true));
            Hide(right.AptitudePanel);
            Add<AutoStudySkill>("AutoStudySkill", canvas);
            Engine.RegisterPrefab("UIPrefab/ApTipPanel", () => Make("ApTipPanel").AddComponent<APTipPanel>().gameObject);
            Engine.RegisterPrefab("UIPrefab/StudySkillPanel", () =>
            {
                var study = Make("StudySkillPanel").AddComponent<StudySkillPanel>();
                study.bookItem.transform.SetParent(null); // a prefab of its own: one book, a Button with a Text
                Add<Text>("Text", study.bookItem.transform);
                return study.gameObject;
            });
            Engine.RegisterPrefab("UIPrefab/BackPackSys", () =>
            {
                var bag = Make("BackPackSys").AddComponent<BackpackSysteam>();
                bag.iteamObj.transform.SetParent(null); // one item: a Button with an Image "Icon" and a Text "Text"
                return bag.gameObject;
            });
        }

        /// <summary>The stage list: one template per stage (FuBenIconInfo with its _type), the mask tip inside the mask,
        /// the mask over the entry (a Cover: while shown, the entry's button does not answer).</summary>
        static GameObject FubenPanelPrefab()
        {
            var panel = Add<FubenPanel>("FubenPanel");
            GameObject Stage(FubenIcon type)
            {
                var icon = Add<FuBenIconInfo>(type.ToString());
                icon._type = type;
                Nest(icon.遮罩Node, icon.遮罩TipText);
                icon.遮罩Node.gameObject.AddComponent<Cover>();
                Nest(icon.SureBtn, icon.SureBtnText);
                return icon.gameObject;
            }
            panel.muo = Stage(FubenIcon.心魔之路);
            panel.cjg = Stage(FubenIcon.藏经阁);
            panel.xhq = Stage(FubenIcon.绿圈);
            panel.luMaster = Stage(FubenIcon.鹿大师);
            return panel.gameObject;
        }

        /// <summary>The library: a row template (MyCJGSample) cloned under playerCPNode for each book set.</summary>
        static GameObject CJGPanelPrefab()
        {
            var panel = Add<CJGPanel>("CJGPanel");
            var row = Add<MyCJGSample>("MyCJGSample");
            Nest(row.buyBtn, row.booksText);
            panel.cjgSample = row.gameObject;
            return panel.gameObject;
        }

        /// <summary>An enemy of the green circle: each gear slot has its nine parts, hidden until picked.</summary>
        static GameObject XHQEnemy(string name)
        {
            var enemy = Add<XHQEnemy>(name);
            enemy.Textures = new Texture2D[9];
            foreach (var slot in new[] { "左手", "右手", "头甲", "肩甲", "胸甲", "手臂", "腿甲" })
            {
                var parts = (System.Collections.Generic.List<GameObject>)typeof(XHQEnemy)
                    .GetField(slot, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(enemy);
                for (int i = 0; i < 9; i++)
                {
                    var part = Make(slot + i, enemy.transform);
                    part.SetActive(false);
                    parts.Add(part);
                }
            }
            Nest(enemy.HpGroup_, enemy.Hp_);
            enemy.HpGroup_.gameObject.SetActive(false);
            return enemy.gameObject;
        }

        /// <summary>
        /// The green circle (also its local twin and the demon road): waypoints on a circle, the four
        /// towers inside it, the spawner, and the info, aptitude and skill panels of this mode.
        /// </summary>
        static void GreenCircleScene()
        {
            var camera = Make("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            var path = Add<XHQPosManage>("XHQPosManage");
            path.LuJing = new Transform[8];
            for (int i = 0; i < 8; i++)
            {
                path.LuJing[i] = Make("LuJing" + i, path.transform).transform;
                path.LuJing[i].position = new Vector3(6 * Mathf.Cos(i * Mathf.PI / 4), 0, 6 * Mathf.Sin(i * Mathf.PI / 4));
            }
            Add<XHQManage>("XHQManage");
            var create = Add<XHQEnemyCreateCC>("XHQEnemyCreateCC");
            for (int i = 0; i < 4; i++) create.EnemyObj_list.Add(Resources.Load<GameObject>("xhq_enemy" + i));
            Add<XHQEnemyManage>("XHQEnemyManage");
            for (int i = 0; i < 4; i++)
            {
                var tower = Add<XHQTower>(TowerNames[i]);
                tower.TrType = i;
                tower.transform.position = new Vector3(4.5f * Mathf.Cos((i * 2 + 1) * Mathf.PI / 4), 0, 4.5f * Mathf.Sin((i * 2 + 1) * Mathf.PI / 4));
            }
            Add<ScrPoolManger>("ScrPoolManger");
            var canvas = Make("Canvas");
            Add<UIManager>("UIManager", canvas.transform);
            Add<XHQDataInfoManger>("XHQDataInfoManger", canvas.transform).CanvasGameo = canvas;
            Add<AptitudePanelXHQ>("AptitudePanelXHQ", canvas.transform);
            var skills = Add<TownSkillShowPanelXHQ>("TownSkillShowPanelXHQ", canvas.transform);
            for (int i = 0; i < 4; i++) Add<PanelSkillXHQ>("PanelSkillXHQ" + i, skills.soltNode);
        }
    }

    /// <summary>Marks a mask laid over its parent's area: while it is shown, nothing beside it answers a click.</summary>
    public class Cover : MonoBehaviour { }
}
