// The shop, the events window and the nickname panel: the prefabs UIManager opens
// ("UIPrefab/<EnumUIType>"); and the ad widgets of the main screen. A row a panel makes with
// Instantiate is a prefab of its own: the blank object the engine made for that field is taken out
// of the panel and given the row's component.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterShopAndEvents()
        {
            Engine.RegisterPrefab("UIPrefab/ShopPanel", ShopPanel);
            Engine.RegisterPrefab("UIPrefab/ActivityPanel", ActivityPanel);
            Engine.RegisterPrefab("UIPrefab/NickNamePanel", () => Make("NickNamePanel").AddComponent<NickNamePanel>().gameObject);
        }

        /// <summary>The main screen's ad widget (AdsDemo and the range an ad gives) and the own-ad
        /// screen (AdOut, hidden: nothing in the repository shows it).</summary>
        static void MainScreenAds(Transform canvas)
        {
            var demo = Add<AdsDemo>("AdsDemo", canvas);
            demo.adp = Add<AdsDiamondPanel>("adp", demo.transform);
            Nest(demo.adsNum, demo.adsNumText);
            Nest(demo.timeNode, demo.timeText);
            Hide(Add<AdOut>("AdOut", canvas));
        }

        static T Prefab<T>(GameObject blank) where T : Component
        {
            blank.transform.SetParent(null, false);
            return blank.AddComponent<T>();
        }

        static void Group(Component holder, params Toggle[] toggles)
        {
            var group = holder.gameObject.AddComponent<ToggleGroup>();
            foreach (var toggle in toggles) toggle.group = group;
        }

        /// <summary>NewShopPanel: five tabs; 积分部 holds the partner links and ads, 充值部 the
        /// top-up rows (the code hides it), VIP部 the VIP page.</summary>
        static GameObject ShopPanel()
        {
            var shop = Make("ShopPanel").AddComponent<NewShopPanel>();
            Nest(shop.linkTgl, shop.linkText, shop.linkTgl_rp);
            Nest(shop.payTgl, shop.payText);
            Nest(shop.changeTgl, shop.changeText, shop.changeTgl_rp);
            Nest(shop.giftTgl, shop.giftText, shop.giftTgl_rp);
            Nest(shop.vipTgl, shop.vipText);
            Group(shop, shop.linkTgl, shop.payTgl, shop.changeTgl, shop.giftTgl, shop.vipTgl);
            shop.linkTgl.isOn = true;

            Nest(shop.BXQT, shop.bxqtADSText);
            Nest(shop.WDTF, shop.wdtfADSText);
            Nest(shop.HSZ, shop.hszADSText);
            Nest(shop.ADSCM, shop.commonADSText);
            Nest(shop.ADSYQ, shop.luckyADSText);
            Nest(shop.ADSJQ, shop.sexADSText);
            Nest(shop.DHXJ, shop.dhxjADSText);
            Nest(shop.XMD, shop.xmdADSText);
            Nest(shop.ZHCQ, shop.zhcqADSText);
            Nest(shop.linkBtn, shop.linBtnText, shop.linkBtnIMG);
            Toggle[] links = { shop.BXQT, shop.WDTF, shop.HSZ, shop.ADSCM, shop.ADSYQ, shop.ADSJQ, shop.DHXJ, shop.XMD, shop.ZHCQ };
            Nest(shop.linkPanel, links);
            Nest(shop.linkPanel, shop.linkTitle, shop.linkInfo, shop.linkInfoETC, shop.linkBtn);
            Group(shop.linkPanel, links);
            Nest(shop.积分部.transform, shop.linkPanel);

            for (int i = 1; i <= DF.Pay_Shop.Length; i++) Add<PaySample>("pay" + i, shop.payPanel).index = i;
            Nest(shop.充值部.transform, shop.payPanel);

            var stages = Game.Server.Catalogue.VoucherStages;
            for (int i = 0; i < stages.Length; i++)
            {
                var tier = Add<ExchangeTier>("stage" + (i + 1), shop.changePanel);
                tier.stage = i + 1;
                tier.label.text = stages[i][0] + " 海棠币 → " + stages[i][1] + " 魔石";
            }
            Nest(shop.changePanel, shop.xqBtn, shop.DHQNumText, shop.MoshiNumText);

            foreach (var slot in new[] { shop.dayGift, shop.layerGift, shop.holidayGift, shop.suijiGift, shop.lockGift })
                Prefab<GiftSample>(slot);
            Nest(shop.giftPanel, shop.giftNode);

            Prefab<VipSampleInfo>(shop.infoObj);
            Nest(shop.vipPanel, shop.CurLv, shop.LvNumText, shop.originalLvText, shop.nextLvText, shop.lvNumFillAmount,
                shop.numRate, shop.node, shop.nextVIP, shop.backVIP);
            Nest(shop.VIP部.transform, shop.vipPanel);
            Hide(shop.payPanel, shop.changePanel, shop.giftPanel, shop.vipPanel, shop.linkTgl_rp, shop.changeTgl_rp, shop.giftTgl_rp);
            return shop.gameObject;
        }

        /// <summary>ActivityPanel: the five tabs (ActivityTipInfo, type 1-5) and a node per page; the
        /// sign-in and newcomer rows are in place, the product and online rows are made.</summary>
        static GameObject ActivityPanel()
        {
            var panel = Make("ActivityPanel").AddComponent<ActivityPanel>();
            var ad = Prefab<activityADInfo>(panel.actInfo_ad);
            Nest(ad.btn, ad.btnText);
            var np = Prefab<activityNPInfo>(panel.actInfo_np);
            Nest(np.getBtn, np.btnText);
            Prefab<ActivityIteam>(panel.actInfo_iteam);
            var time = Prefab<ActivityOnlineTimeInfo>(panel.actInfo_time);
            Nest(time.btn, time.btnText);
            Prefab<ActivitiesGift>(panel.actInfo_lb);
            panel.tip.transform.SetParent(null, false);
            foreach (int day in DF.SignDays) Object.Instantiate(ad.gameObject, panel.skillsACSP).name = "day" + day;
            for (int day = 1; day <= DF.NewPlayerGift.Count; day++) Object.Instantiate(np.gameObject, panel.npDataACSP).name = "day" + day;

            // Tabs 1-4 are labelled by the panel's tip texts.
            Text[] labels = { panel.技能书仓库TipText, panel.新人嘉年华TipText, panel.在线奖励TipText, panel.萌新大放送TipText };
            var tabs = new Toggle[5];
            for (int type = 1; type <= 5; type++)
            {
                var tab = Make("tab" + type, panel.tipNode);
                tabs[type - 1] = tab.AddComponent<Toggle>();
                var info = tab.AddComponent<ActivityTipInfo>();
                info.toggle.transform.SetParent(null, false);
                info.toggle = tabs[type - 1];
                info.type = type;
                if (type <= labels.Length)
                {
                    info.toggleText.transform.SetParent(null, false);
                    info.toggleText = labels[type - 1];
                    Nest(tab.transform, labels[type - 1]);
                }
                Hide(info.redPot);
            }
            Group(panel.tipNode, tabs);

            Nest(panel.skillsACNode, panel.titleTip, panel.tipText, panel.timeText, panel.skillsACSP);
            var detail = Add<ActivityTipIteamInfo>("ActivityTipIteamInfo", panel.npTimeACNode);
            Nest(detail.buyBtn, detail.buyBtnText);
            Nest(panel.npTimeACNode, panel.npTimeACSP);
            Nest(panel.onlineACNode, panel.onlineACSP);
            Nest(panel.npDataACNode, panel.npDataACSP);
            Nest(panel.giftACNode, panel.giftACSP);
            Hide(panel.npTimeACNode, panel.onlineACNode, panel.npDataACNode, panel.giftACNode);
            return panel.gameObject;
        }
    }
}
