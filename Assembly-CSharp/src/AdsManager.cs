using System;
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;
using AnyThinkAds.ThirdParty.MiniJSON;
using ZendaNix;
using ChatApp.Shared;

public class AdsManager : MonoBehaviour {

    private static readonly String placementId = "YOUR_PLACEMENT_ID";
    public static AdsManager Instance;
    private static ATCallbackListener callbackListener;

    public bool IsOver;

    private void Awake() {
        Instance = this;
    }

    private void Update() {
        if (IsOver) {
            IsOver = false;
            AdOver();
        }
    }

    //广告观看完毕后操作
    public async void AdOver() {
        if (DF.AdsType == 0) {
            LoadRewardAd();
            return;
        }
        
        if(DF.AdsType == 3) {
            GameManager.Instance.DoubleAwardAds(1);
            Instance.LoadRewardAd();
        }
        else {
            PangolinEndResponse results = await NetManager.Instance.GameService.PangolinEnd(DF.AdsType);
            if (results != null) {
                if (results.Result == 1) {
                    GameManager.Instance.OnAdsOver(results);
                }
                else {
                    AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1f, 1f);
                    GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(370));
                }
            }
            else {
                AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1f, 1f);
                GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(371));
            }
            Instance.LoadRewardAd();
        }
    }

    /**
         * Invoke it to judge whether a video is ready.
         * @return true: The Video is ready, you can play the video. false: please wait for a second.
         */
    public bool IsInitSuccess() {
        bool isReady = ATRewardedVideo.Instance.hasAdReady(placementId);
        Debug.Log("Developer isReady video...." + isReady);
        return isReady;
    }

    /**
     * load Vidoe
     */
    public void LoadRewardAd() {
        if (callbackListener == null) {
            callbackListener = new ATCallbackListener();
            Debug.Log("Developer init video...." + "unitid:" + placementId);
            ATRewardedVideo.Instance.setListener(callbackListener);
            ATRewardedVideo.Instance.addsetting(placementId, Addsetting());
        }
        Dictionary<string, string> localInfoDic;
        localInfoDic = new Dictionary<string, string>();
        ATRewardedVideo.Instance.loadVideoAd(placementId, localInfoDic);
    }

    /**
     * Invoke it to show a Video when it is ready.
     */
    public void ShowRewardAd() {
        Debug.Log("Developer show video....");
        if (DF.AdsType == 1 || DF.AdsType == 2) {
            TimerManager.Instance.AddTimer("ADSBtnFA", 30f, () => { });
        }
        ATRewardedVideo.Instance.showAd(placementId);
    }

    /**
     * Setting must be set and rewardId is required.
     */
    private Dictionary<string, object> Addsetting() {
        Dictionary<string, object> map = new Dictionary<string, object>();

        //Setting below is optional
        Dictionary<string, object> bannerSettingMap = new Dictionary<string, object>();
        map.Add("2", Json.Serialize(bannerSettingMap));
        // Setting below is optional
        Dictionary<string, object> gdtMap = new Dictionary<string, object>();
        map.Add("6", Json.Serialize(gdtMap));
        Dictionary<string, object> ksMap = new Dictionary<string, object>();
        map.Add("5", Json.Serialize(ksMap));
        Dictionary<string, object> facebookMap = new Dictionary<string, object>();
        map.Add("4", Json.Serialize(facebookMap));
        Dictionary<string, object> pangolinMap = new Dictionary<string, object>();
        map.Add("3", Json.Serialize(pangolinMap));
        Dictionary<string, object> mintegralMap = new Dictionary<string, object>();
        map.Add("7", Json.Serialize(mintegralMap));
        Dictionary<string, object> applovinMap = new Dictionary<string, object>();
        map.Add("9", Json.Serialize(applovinMap));
        Dictionary<string, object> baiduMap = new Dictionary<string, object>();
        map.Add("10", Json.Serialize(baiduMap));
        Dictionary<string, object> admobMap = new Dictionary<string, object>();
        map.Add("11", Json.Serialize(admobMap));
        Dictionary<string, object> unityMap = new Dictionary<string, object>();
        map.Add("12", Json.Serialize(unityMap));

        Dictionary<string, object> baiduSetting = new Dictionary<string, object>();
        baiduSetting.Add("orientation", 1);
        baiduSetting.Add("isSoundEnable", true);
        baiduSetting.Add("isBackButtonImmediatelyEnable", false);
        map.Add("13", Json.Serialize(baiduSetting));

        Dictionary<string, object> vungleSetting = new Dictionary<string, object>();
        vungleSetting.Add("enableConfirmationDialog", false);
        vungleSetting.Add("enableResultsDialog", false);
        map.Add("14", Json.Serialize(vungleSetting));

        Dictionary<string, object> kuaishouSetting = new Dictionary<string, object>();
        kuaishouSetting.Add("requirePermission", true);
        kuaishouSetting.Add("orientation", 1);
        kuaishouSetting.Add("supportDeepLink", true);
        kuaishouSetting.Add("rewardName", "金币");
        kuaishouSetting.Add("rewardCount", 1);
        map.Add("15", Json.Serialize(kuaishouSetting));
        return map;
    }

    /*------------------------------------- Callback Listener init -------------------------------------------*/
    //Developer can deal with the following interfaces to achieve Ad events callback

    public class ATCallbackListener : ATRewardedVideoListener {

        // Set by onReward: an ad closed before it paid grants nothing and only loads the next one.
        bool rewarded;

        /**
         * This callback means that the resource of this unitId has been ready.<br><br>
         * @param unitId: The placementId
         */
        public void onRewardedVideoAdLoaded(string unitId) {
            Debug.Log("Developer onRewardedVideoAdLoaded------");
        }

        /**
         * This callback invokes when video loading failed.
         * @param unitId: The placementId
         * @param code: error code. For troubleshooting, please visit https://docs.anythinktech.com/
         * @param message: The detail about this error.
         */
        public void onRewardedVideoAdLoadFail(string unitId, string code, string message) {
            Debug.Log("Developer onRewardedVideoAdLoadFail------:" + "code" + code + "--message:" + message);
        }

        /**
         * This callback invokes when video played failed.
         * @param unitId: The placementId
         * @param code: error code. For troubleshooting, please visit https://docs.anythinktech.com/
         * @param message: The detail about this error.
         */
        public void onRewardedVideoAdPlayFail(string unitId, string code, string message) {
            Debug.Log("Developer onRewardedVideoAdPlayFail------" + "code:" + code + "---message:" + message);
        }

        /**
         * This callback happens when Ad start play. For some Ad, this callback means the resource have been finished downloading, ready to play.
         * @param unitId: The placementId
         * @param callbackInfo: The current needed by S2S bidding, see detail in {@link com.anythink.core.api.ATCallbackInfo}
         */
        public void onRewardedVideoAdPlayStart(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log("Developer onRewardedVideoAdPlayStart------");
        }

        /**
         * This callback happens when Ad end play.
         * @param unitId: The placementId
         * @param callbackInfo: The current needed by S2S bidding, see detail in {@link com.anythink.core.api.ATCallbackInfo}
         */
        public void onRewardedVideoAdPlayEnd(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log("Developer onRewardedVideoAdPlayEnd------");
        }

        /**
         * This callback happens when a An user has closed the Ad.
         * @param unitId: The placementId
         * @param isReward: illustrate whether the rewardName/rewardCount is available. true:available, false:unavailable <br>
         *                This value is only available in Pangle Offline HB.
         * @param callbackInfo: The current needed by S2S bidding, see detail in {@link com.anythink.core.api.ATCallbackInfo}
         */
        public void onRewardedVideoAdPlayClosed(string unitId, bool isReward, ATCallbackInfo callbackInfo) {
            if (!rewarded) DF.AdsType = 0;
            rewarded = false;
            AdsManager.Instance.IsOver = true;
            Debug.Log("Developer onRewardedVideoAdPlayClosed------" + "isReward:" + isReward);
        }

        /**
         * This callback happens when the Ad has been clicked.
         * @param unitId: The placementId
         * @param callbackInfo: The current needed by S2S bidding, see detail in {@link com.anythink.core.api.ATCallbackInfo}
         */
        public void onRewardedVideoAdPlayClicked(string unitId, ATCallbackInfo callbackInfo) {
            Debug.Log("Developer onRewardVideoAdPlayClicked------");
        }

        /**
         * This callback means the reward(just like Gold Coin)has been rewarded to the Ad receiver.<br><br>
         * @param unitId: The placementId
         * @param callbackInfo: The current needed by S2S bidding, see detail in {@link com.anythink.core.api.ATCallbackInfo}
         */
        public void onReward(string unitId, ATCallbackInfo callbackInfo) {
            rewarded = true;
            Debug.Log("Developer onReward------");
        }
    }
}
