/*
 * Checks how AdSetting turns cached region values and server settings into isShowGame,
 * isShowWuKong and isStopFlash broadcasts. The constructor subscribes one recorder per message,
 * and each recorder logs the static BeePlayerControl flag as its broadcast arrives. Dispose
 * removes the recorders, stops the server and clears the host variable, so no static state reaches
 * later tests. Serve writes the settings and starts a local HTTP server once. Online adds a fresh
 * AdSetting under a chosen reachability and waits for a given count of broadcasts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>AdSetting, offline from PlayerPrefs and online through the stand-in server.</summary>
public class AdSettingTests : SceneTest, IDisposable
{
    readonly List<string> heard = new List<string>();
    readonly Callback game, wukong, flash;
    HttpListener server;
    string settings;

    public AdSettingTests()
    {
        // Cleared first, since the online test asserts whether a run sets it.
        AdSetting.isDetect = false;
        game = () => heard.Add("isShowGame " + BeePlayerControl.isShowGame);
        wukong = () => heard.Add("isShowWuKong " + BeePlayerControl.isShowWuKong);
        flash = () => heard.Add("isStopFlash " + BeePlayerControl.isStopFlash);
        Messenger.AddListener("isShowGame", game);
        Messenger.AddListener("isShowWuKong", wukong);
        Messenger.AddListener("isStopFlash", flash);
    }

    public void Dispose()
    {
        Messenger.RemoveListener("isShowGame", game);
        Messenger.RemoveListener("isShowWuKong", wukong);
        Messenger.RemoveListener("isStopFlash", flash);
        if (server != null) server.Stop();
        Environment.SetEnvironmentVariable(WWW.HostVariable, null);
    }

    [Fact]
    public void OfflineTheCachedStopListsAndRegionDecide()
    {
        Obj("ad").AddComponent<AdSetting>();
        EngineHost.Step();
        // First launch: the code's defaults stop the game in its default city, and the empty
        // province matches every list.
        Assert.Equal(new[] { "isShowGame False", "isShowWuKong False" }, heard);

        // With a cached country, province and city, a second AdSetting turns the game flag True
        // while the WuKong flag stays False.
        heard.Clear();
        PlayerPrefs.SetString("Country", "中国");
        PlayerPrefs.SetString("Province", "广东");
        PlayerPrefs.SetString("City", "广州");
        Obj("ad").AddComponent<AdSetting>();
        EngineHost.Step();
        Assert.Equal(new[] { "isShowGame True", "isShowWuKong False" }, heard);
    }

    void Serve(string adVersion, string isShow, string wifiStop, string dataStop)
    {
        // The file is created once; later calls only rewrite it, and the return below keeps the
        // server already started on that path.
        settings = settings ?? Path.GetTempFileName();
        File.WriteAllText(settings, "{\"data\":{\"ad_version\":\"" + adVersion + "\",\"is_show\":\"" + isShow + "\",\"appid\":\"上海\",\"planceid_chuilei\":\""
            + wifiStop + "\",\"placeid_hengfu\":\"" + dataStop + "\",\"placeid_kaipin\":\"广州\",\"update_flag\":\"3\",\"ad_type\":\"2\"}}");
        if (server != null) return;
        // Binding to port 0 lets the OS pick a free port, which is read and released before the
        // server binds it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string regions = Path.GetTempFileName();
        // The region file places the loopback client in the country, province and city that the
        // later PlayerPrefs assertions expect.
        File.WriteAllText(regions, "127.0.0.1 中国 广东 广州\n");
        server = AdServer.Start(port, settings, regions);
        Environment.SetEnvironmentVariable(WWW.HostVariable, "127.0.0.1:" + port);
    }

    /// <summary>Runs frames until the broadcasts expected have come; the requests take real time.</summary>
    void Online(NetworkReachability network, int broadcasts)
    {
        Application.internetReachability = network;
        heard.Clear();
        AdSetting.isDetect = false;
        Obj("ad").AddComponent<AdSetting>();
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        // The one-millisecond sleep lets real time pass between frames; the half second after
        // catches any surplus broadcast that would break the exact list assertions.
        while (heard.Count < broadcasts && clock.Elapsed.TotalSeconds < 10) { EngineHost.Step(); System.Threading.Thread.Sleep(1); }
        EngineHost.Run(0.5f);
    }

    [Fact]
    public void OnlineTheServicesSettingsAndRegionDecide()
    {
        Serve("2", "1", "北京", "广东");
        Online(NetworkReachability.ReachableViaLocalAreaNetwork, 3);
        Assert.Equal(new[] { "isShowGame True", "isShowWuKong False", "isStopFlash False" }, heard);
        Assert.True(AdSetting.isDetect);
        Assert.Equal("广东", PlayerPrefs.GetString("StopLocation"));
        Assert.Equal("广州", PlayerPrefs.GetString("City"));
        Assert.Contains("[android] SaveValue(ShowAdType, 2)", EngineHost.Output);

        // Only reachability differs from the run before, yet on carrier data isShowGame turns
        // False.
        Online(NetworkReachability.ReachableViaCarrierDataNetwork, 3);
        Assert.Equal(new[] { "isShowGame False", "isShowWuKong False", "isStopFlash False" }, heard);

        // With ad_version 1 only the game flag is broadcast, and isDetect stays false.
        Serve("1", "1", "北京", "广东");
        Online(NetworkReachability.ReachableViaCarrierDataNetwork, 1);
        Assert.Equal(new[] { "isShowGame True" }, heard);
        Assert.False(AdSetting.isDetect);

        // With is_show 0 the game flag is False, and neither other flag is set.
        Serve("2", "0", "北京", "广东");
        Online(NetworkReachability.ReachableViaLocalAreaNetwork, 1);
        Assert.Equal(new[] { "isShowGame False" }, heard);
        Assert.False(BeePlayerControl.isShowWuKong || BeePlayerControl.isStopFlash);
        NoErrors();
    }
}
