/*
 * Calls an Android helper class to check whether the Kakao Talk or Kakao Story app is installed,
 * and to share a message to either app. Each method creates the helper, fetches the current
 * Android activity through UnityPlayer, and calls a static Java method with that activity. Whether
 * the game runs in the editor is read once in Awake. In the editor every check returns false and
 * every share does nothing.
 */
using UnityEngine;

public class KakaoLinkManager : MonoBehaviour {
    public static KakaoLinkManager instance;

    /// <summary>
    /// Cached so the Android-only calls are skipped in the editor, where they cannot run.
    /// </summary>
    bool isEditor;

    void Awake() {
        instance = this;

        isEditor = Application.isEditor;
    }

    public bool CanOpenKakaoTalk() {
        bool ret = false;

        if (!isEditor) {
            // A new helper object and activity handle are created on each call, and nothing is
            // kept between calls.
            AndroidJavaObject core = new AndroidJavaObject("com.selrolia.helper.kakaoopenapi.KakaoHelper");

            //Unity에서 안드로이드호출을 하기위한 클래스
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            //안드로이드 android.app.Activity 에 해당되는 클래스를 불러온다
            AndroidJavaObject activity = jc.GetStatic <AndroidJavaObject>("currentActivity");

            // The Java method reports whether the package named by the last argument is installed.
            // CanOpenKakaoStory differs from this method only in that package name.
            ret = core.CallStatic<bool>("IsAppInstalled", activity, "com.kakao.talk");
        }

        return ret;
    }

    public bool CanOpenKakaoStory() {
        bool ret = false;

        if (!isEditor) {
            AndroidJavaObject core = new AndroidJavaObject("com.selrolia.helper.kakaoopenapi.KakaoHelper");

            //Unity에서 안드로이드호출을 하기위한 클래스
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            //안드로이드 android.app.Activity 에 해당되는 클래스를 불러온다
            AndroidJavaObject activity = jc.GetStatic <AndroidJavaObject>("currentActivity");

            ret = core.CallStatic<bool>("IsAppInstalled", activity, "com.kakao.story");
        }

        return ret;
    }

    /// <summary>
    /// Passes the message plus four fixed link strings to the helper's SendKakaoTalkAppLink, in the
    /// order that method takes them.
    /// </summary>
    public void ShareKakaoTalk(string message) {
        if (!isEditor) {
            AndroidJavaObject core = new AndroidJavaObject("com.selrolia.helper.kakaoopenapi.KakaoHelper");

            //Unity에서 안드로이드호출을 하기위한 클래스
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            //안드로이드 android.app.Activity 에 해당되는 클래스를 불러온다
            AndroidJavaObject activity = jc.GetStatic <AndroidJavaObject>("currentActivity");

            //KakaoHelper에 전달할 값을 만든다.
            //activity - 안드로이드 Current Activity
            core.CallStatic("SendKakaoTalkAppLink", activity, message, "https://www.facebook.com/examplegamepage", "http://itunes.apple.com/app/idYOUR_APP_ID?mt=8", "market://details?id=com.selrolia.crazyangkot", "https://www.facebook.com/examplegamepage");
        }
    }

    public void ShareKakaoStory(string message) {
        if (!isEditor) {
            AndroidJavaObject core = new AndroidJavaObject("com.selrolia.helper.kakaoopenapi.KakaoHelper");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic <AndroidJavaObject>("currentActivity");
            // The story post takes only the activity and the message, with no links.
            core.CallStatic("SendKakaoStoryPostLink", activity, message);
        }
    }
}
