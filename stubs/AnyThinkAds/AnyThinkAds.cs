// Stand-in for the AnyThink ad SDK (a native SDK; no ad network here). Init succeeds; an ad is
// ready at once (loading reports it loaded); showing it calls the listener's start, reward and
// close callbacks in that order. Only the members the client calls.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string unitId);
        void onRewardedVideoAdLoadFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayStart(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClosed(string unitId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string unitId, ATCallbackInfo callbackInfo);
        void onReward(string unitId, ATCallbackInfo callbackInfo);
    }

    public static class ATSDKAPI
    {
        internal static bool Inited;
        public static void initSDK(string appId, string appKey) { Inited = true; }
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        ATRewardedVideoListener listener;
        readonly Dictionary<string, Dictionary<string, object>> settings = new Dictionary<string, Dictionary<string, object>>();

        public bool hasAdReady(string placementId) => ATSDKAPI.Inited;
        public void setListener(ATRewardedVideoListener listener) { this.listener = listener; }
        public void addsetting(string placementId, Dictionary<string, object> setting) { settings[placementId] = setting; }

        public void loadVideoAd(string placementId, Dictionary<string, string> localInfo)
        {
            if (ATSDKAPI.Inited) listener?.onRewardedVideoAdLoaded(placementId);
            else listener?.onRewardedVideoAdLoadFail(placementId, "-1", "SDK not initialised");
        }

        public void showAd(string placementId)
        {
            if (listener == null) return;
            if (!hasAdReady(placementId)) { listener.onRewardedVideoAdPlayFail(placementId, "-1", "no ad ready"); return; }
            var info = new ATCallbackInfo();
            listener.onRewardedVideoAdPlayStart(placementId, info);
            listener.onReward(placementId, info);
            listener.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj) => System.Text.Json.JsonSerializer.Serialize(obj);
    }
}
