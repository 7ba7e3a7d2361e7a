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
            Add<NewShopPanel>("NewShopPanel", canvas.transform);
        }
    }
}
