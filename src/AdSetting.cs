using UnityEngine;
using System.Collections;
using LitJson;
using Beebyte.Obfuscator;


/// <summary>
/// Decides from remote settings, cached region and network type whether the game section, the
/// WuKong section and the flash screen are shown, and broadcasts each flag so listeners can
/// refresh.
/// </summary>
public class AdSetting : MonoBehaviour
{
    /// <summary>
    /// Static, so detection runs once per process. It is set only after a full location pass, so a
    /// failed request lets a later Start try again.
    /// </summary>
    public static bool isDetect = false;
    public static bool isShow = false;
    private string _location;
    private string _3gStop;
    private string _wukongStop;
    private string _stopFlash;

	void Start () {
        // Offline path: reuses the stop lists and region cached by an earlier online run, with
        // built-in defaults on first launch.
        if (!isDetect)
        {
            _3gStop = PlayerPrefs.GetString("StopLocation", "梅州");
            _wukongStop = PlayerPrefs.GetString("StopWuKongLocation", "广州-深圳-北京-上海");
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                string contry = PlayerPrefs.GetString("Country", "中国");
                string province = PlayerPrefs.GetString("Province");
                string city = PlayerPrefs.GetString("City", "梅州");
                // Matching is plain substring containment, so a dash-separated list needs no
                // parsing. A region counts if its name appears anywhere in the list.
                if (_3gStop.Contains(contry) || _3gStop.Contains(province) || _3gStop.Contains(city))
                {
                    BeePlayerControl.isShowGame = false;
                    Messenger.Broadcast("isShowGame");
                }
                else
                {
                    BeePlayerControl.isShowGame = true;
                    Messenger.Broadcast("isShowGame");
                }

                if (_wukongStop.Contains(contry) || _wukongStop.Contains(province) || _wukongStop.Contains(city))
                {
                    BeePlayerControl.isShowWuKong = false;
                    Messenger.Broadcast("isShowWuKong");
                }
                else
                {
                    BeePlayerControl.isShowWuKong = true;
                    Messenger.Broadcast("isShowWuKong");
                }
            }
            else
            {
                StartCoroutine(GetAdSetting());
            }
        }      
    }

    void Update()
    {
        
    }

    IEnumerator GetAdSetting()
    {
        var w = new WWW("http://api.example/api/adsetting?package_name=com.example.englishcard");

        // Polls once per frame until the request completes.
        while (!w.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        if (w.error != null)
        {
            Debug.LogError(w.error);
            // On a request error the flags keep their previous values and isDetect stays false.
            yield break;
        }
        else
        {
            Debug.Log(w.text);
            JsonData data;
            data = JsonMapper.ToObject(w.text);
            // Any ad_version containing the character "1" ("1", "10", "21") takes the video
            // branch. That branch shows the game with no location lookup and leaves isDetect
            // false.
            if (data["data"]["ad_version"].ToString().Contains("1"))
            {
                //视频版本
                BeePlayerControl.isShowGame = true;
                Messenger.Broadcast("isShowGame");
            }
            else
            {
                //闪屏版本
                if (data["data"]["is_show"].ToString() == "1")
                {
                    // Remote fields are reused as stop lists: appid for the flash screen,
                    // planceid_chuilei for Wi-Fi, placeid_hengfu for carrier data, placeid_kaipin
                    // for WuKong.
                    _stopFlash = data["data"]["appid"].ToString();
                    _location = data["data"]["planceid_chuilei"].ToString();
                    _3gStop = data["data"]["placeid_hengfu"].ToString();
                    _wukongStop = data["data"]["placeid_kaipin"].ToString();
                    // Cached so the offline path in Start can use them.
                    PlayerPrefs.SetString("StopLocation", _3gStop);
                    PlayerPrefs.SetString("StopWuKongLocation", _wukongStop);
                    PlayerPrefs.SetString("LocalVersion", data["data"]["update_flag"].ToString());
                    PlayerPrefs.SetString("ShowAdType", data["data"]["ad_type"].ToString());

                    string AdType = data["data"]["ad_type"].ToString();

                    // Marker strings in the Wi-Fi list override the ad type and the WuKong list;
                    // each override is cached as well.
                    if (_location.Contains("关闭腾讯广告V9"))
                    {
                        PlayerPrefs.SetString("ShowAdType", "0");
                        AdType = "0";
                    }
                    if (_location.Contains("关闭悟空V9"))
                    {
                        _wukongStop = "中国";
                        PlayerPrefs.SetString("StopWuKongLocation", _wukongStop);
                    }
                    if (_location.Contains("审查V9"))
                    {
                        PlayerPrefs.SetString("ShowAdType", "0");
                        AdType = "0";
                    }
                    // Android-only call into the current activity. It must come after the
                    // overrides so the native side stores the final AdType.
                    AndroidJavaClass StartAc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = StartAc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("CheckAppUpdate");
                    jo.Call("SaveValue", new object[] { "ShowAdType", AdType });

                    // The lookup starts only here, after every stop list it reads has been filled.
                    StartCoroutine(GetLocation());
                }
                else
                {
                    // When is_show is not "1", all flags are cleared, but only isShowGame is
                    // broadcast.
                    BeePlayerControl.isStopFlash = false;
                    BeePlayerControl.isShowWuKong = false;
                    BeePlayerControl.isShowGame = false;
                    Messenger.Broadcast("isShowGame");
                    isShow = false;
                }
            }
        }
    }

    IEnumerator GetLocation()
    {
        var w = new WWW("http://int.dpool.sina.com.cn/iplookup/iplookup.php?format=json");

        while (!w.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        if (w.error != null)
        {
            Debug.LogError(w.error);
            yield break;
        }
        else
        {
            JsonData data;
            data = JsonMapper.ToObject(w.text);

            // Region is cached before any decision so offline launches can reuse it.
            PlayerPrefs.SetString("Country", data["country"].ToString());
            PlayerPrefs.SetString("Province", data["province"].ToString());
            PlayerPrefs.SetString("City", data["city"].ToString());

            // Wi-Fi checks the _location list and carrier data checks _3gStop. Any other
            // reachability leaves isShowGame unchanged.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                if (_location.Contains(data["country"].ToString()) || _location.Contains(data["province"].ToString()) || _location.Contains(data["city"].ToString()))
                {
                    Debug.Log("the city wifi is not show");
                    isShow = false;
                    BeePlayerControl.isShowGame = false;
                    Messenger.Broadcast("isShowGame");
                }
                else
                {
                    isShow = true;
                    Debug.Log("the city wifi is  show");
                    BeePlayerControl.isShowGame = true;
                    Messenger.Broadcast("isShowGame");
                }
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                if (_3gStop.Contains(data["country"].ToString()) || _3gStop.Contains(data["province"].ToString()) || _3gStop.Contains(data["city"].ToString()))
                {
                    isShow = false;
                    Debug.Log("the city 4g is not show");
                    BeePlayerControl.isShowGame = false;
                    Messenger.Broadcast("isShowGame");
                }
                else
                {
                    isShow = true;
                    Debug.Log("the city 4g is  show");
                    BeePlayerControl.isShowGame = true;
                    Messenger.Broadcast("isShowGame");
                }
            }
            // WuKong and flash-screen checks apply on every network type.
            if (_wukongStop.Contains(data["country"].ToString()) || _wukongStop.Contains(data["province"].ToString()) || _wukongStop.Contains(data["city"].ToString()))
            {
                BeePlayerControl.isShowWuKong = false;
                Messenger.Broadcast("isShowWuKong");
            }
            else
            {
                BeePlayerControl.isShowWuKong = true;
                Messenger.Broadcast("isShowWuKong");
            }

            if (_stopFlash.Contains(data["country"].ToString()) || _stopFlash.Contains(data["province"].ToString()) || _stopFlash.Contains(data["city"].ToString()))
            {
                BeePlayerControl.isStopFlash = true;
                Messenger.Broadcast("isStopFlash");
            }
            else
            {
                BeePlayerControl.isStopFlash = false;
                Messenger.Broadcast("isStopFlash");
            }

            // Marks detection done only after the whole pass succeeds.
            isDetect = true;
        }
    }
}
