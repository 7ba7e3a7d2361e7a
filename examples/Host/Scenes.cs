// What each scene and prefab holds: the engine would load these from the game's scene files,
// which are not here. Each builder adds the objects and components of its scene; fields the
// builders do not set are filled in by the engine stand-in with blank objects.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        static readonly string[] TowerNames = { "SunTower_", "MagicTower_", "ArrowTower_", "CannonTower_" };

        public static void Register()
        {
            Engine.RegisterScene("Start_ATM_local", StartScene);
            Engine.RegisterScene("GameMainPanel", MainScene);
            Engine.RegisterPrefab("hud", () => Make("hud").AddComponent<HudComponent>().gameObject);
            Engine.RegisterPrefab("FloatingText", () => Make("FloatingText").AddComponent<FloatingText>().gameObject);
            Engine.RegisterPrefab("eff_jian_re", () => Make("eff_jian_re").AddComponent<ScrEffjianCC>().gameObject);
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

        static GameObject Enemy(string name)
        {
            var enemy = Make(name).AddComponent<ScrEnemy_1CC>();
            enemy.hit_eff = new GameObject[4];
            enemy.hit_eff_死亡 = new GameObject[4];
            return enemy.gameObject;
        }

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
                Add<ChatPanel>("ChatPanel", root.transform);
                var game = root.AddComponent<GameManager>();
                game.hud = Resources.Load<GameObject>("hud");
                root.AddComponent<GameMangerText>();
                Nest(game.noticeboard, game.noticeboardText_smo.transform, game.noticeboardText_big.transform, game.closeBtn, game.oKBtn, game.noBtn);
                Nest(game.awardIteampanel, game.coinsNum, game.diamondsNum, game.showViewPoint, game.okBtn_awardIteampanel, game.adsX2Btn);
                Nest(game.victoryPanel.transform, game.victoryText);
                Nest(game.netTip, game.textTip);
                Nest(game.结算界面, game.结算界面_retryBtn, game.结算界面_nextBtn, game.结算界面_内容);
                Nest(game.黑屏文字Obj.transform, game.黑屏Text, game.黑屏文字Btn, game.黑屏文字Ant);
                Hide(game.noticeboard, game.awardIteampanel, game.victoryPanel.transform, game.waitingPanel, game.netTip,
                    game.whiteCloudsAnimator, game.黑屏文字Obj.transform);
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
                tower.transform.position = new Vector3(i % 2 == 0 ? -2 : 2, 0, i < 2 ? -2 : 2);
                towers.塔的周围兵点[i] = tower.transform;
                charge[i] = Add<Image>("XuLi_image" + i, tower.transform);
                var script = tower.AddComponent<ScrTowerCC>();
                script.TrID = i;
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
            Add<NewShopPanel>("NewShopPanel", canvas.transform);
        }

        /// <summary>The stage list: one template per stage (FuBenIconInfo with its _type), the mask tip inside the mask.</summary>
        static GameObject FubenPanelPrefab()
        {
            var panel = Add<FubenPanel>("FubenPanel");
            GameObject Stage(FubenIcon type)
            {
                var icon = Add<FuBenIconInfo>(type.ToString());
                icon._type = type;
                Nest(icon.遮罩Node, icon.遮罩TipText);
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
}
