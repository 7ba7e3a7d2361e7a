// Stand-in for the AnyThink ad SDK (a native SDK; no ad network here). Init succeeds; loading a
// placement reports it loaded, and it is ready from then until it is shown; showing it calls the
// listener's start, reward and close callbacks in that order. Only the members the client calls.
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
        // A start of the SDK: nothing is loaded yet.
        public static void initSDK(string appId, string appKey) { Inited = true; ATRewardedVideo.Instance.loaded.Clear(); }
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        ATRewardedVideoListener listener;
        internal readonly HashSet<string> loaded = new HashSet<string>();

        public bool hasAdReady(string placementId) => loaded.Contains(placementId);
        public void setListener(ATRewardedVideoListener listener) { this.listener = listener; }
        public void addsetting(string placementId, Dictionary<string, object> setting) { }

        public void loadVideoAd(string placementId, Dictionary<string, string> localInfo)
        {
            if (!ATSDKAPI.Inited) { listener?.onRewardedVideoAdLoadFail(placementId, "-1", "SDK not initialised"); return; }
            loaded.Add(placementId);
            listener?.onRewardedVideoAdLoaded(placementId);
        }

        public void showAd(string placementId)
        {
            if (listener == null) return;
            if (!loaded.Remove(placementId)) { listener.onRewardedVideoAdPlayFail(placementId, "-1", "no ad ready"); return; }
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
