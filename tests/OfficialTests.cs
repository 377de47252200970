/*
 * Runs the official-account panel against a local OfficialServer that all tests in the class
 * share. Each test resets the server's result code, image address and request log, then sends the
 * three address messages to UICommunicator. The panel posts user data to get the code image, and
 * after the app loses and regains focus it calls the check address. The server's Result then
 * decides whether the gift is granted, checked again or refused.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The official-account panel against the stand-in server, started here on a free port; the
// panel gets its addresses the way the SDK sends them (UICommunicator.LINKURL/CODEURL/CHECKURL).
public class OfficialTests : GameTest
{
    /// <summary>
    /// Port 0 lets the system choose a free port, and Server.Url then reports the address in use.
    /// </summary>
    static readonly OfficialServer Server = new OfficialServer(0);
    const string Content = "CarUIPanel/XCOfficialPanel/Content/", Tip = "CarUIPanel/UITipPanel/Bg/TipTxt";

    public OfficialTests()
    {
        // 1001 is the result that grants the gift in these tests; the last test uses 1004 instead.
        Server.Result = 1001;
        Server.ImgUrl = Server.Url + "/code.png";
        lock (Server.Received) Server.Received.Clear();
        PointAt(Server.Url);
    }

    static void PointAt(string server)
    {
        GameObject sdk = Find("UICommunicator");
        sdk.SendMessage("LINKURL", server + "/gongzhonghao/link.php");
        sdk.SendMessage("CODEURL", server + "/gongzhonghao/erweima.php");
        sdk.SendMessage("CHECKURL", server + "/gongzhonghao/check.php");
    }

    static Sprite Code => Find(Content + "Code").GetComponent<Image>().sprite;
    static int Checks => Server.Received.Count(r => r.StartsWith("/gongzhonghao/check.php"));

    [Fact]
    public void ShownItPostsUserDataAndShowsTheNamedImageAndRefreshAsksAgainAfterAFailedDownload()
    {
        // The comma-separated device fields are read in order. The channel ch9 later appears in
        // both the log and the request, while imei1 and imsi1 appear only in the request.
        Find("UICommunicator").SendMessage("PhoneBaseInformation", "imei1,imsi1,mac1,7,ch9,model1,android");
        Server.ImgUrl = Server.Url + "/gone.png";
        // The log names the channel but not the device's identifiers.
        TextWriter error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        Run("official", "wait 0.1");
        Console.SetError(error);
        Assert.True(log.ToString().Contains("channelId=ch9") && !log.ToString().Contains("imei1") && !log.ToString().Contains("imsi1"));
        Assert.Contains(Server.Received, r => r.StartsWith("/gongzhonghao/erweima.php {\"imei\":\"imei1\",\"imsi\":\"imsi1\"") && r.Contains("\"channelld\":\"ch9\""));
        // The download from gone.png fails, so no sprite is set. A refresh after pointing back at
        // code.png loads a sprite named after the file and removes the refresh button.
        Assert.Null(Code);
        Server.ImgUrl = Server.Url + "/code.png";
        Run("click " + Content + "BtnRefresh", "wait 0.1");
        Assert.Equal("code", Code.name);
        Assert.Null(Find(Content + "BtnRefresh"));
        // Two image requests are counted, one on opening and one from the refresh.
        Assert.Equal(2, Server.Received.Count(r => r.StartsWith("/gongzhonghao/erweima.php")));
    }

    [Fact]
    public void AddThenLeavingAndComingBackGrantsTheGiftOnce()
    {
        int gold = Player.gold, zuan = Player.zuan, danqi = Player.danqi, daodan = Player.daodan, hudun = Player.hudun;
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // BtnAdd calls the SDK's GetWeChat. Losing and regaining focus starts the check, and the 4
        // s wait lets it finish.
        try { Run("official", "click " + Content + "BtnAdd", "focus off", "focus on", "wait 4"); }
        finally { Console.SetOut(console); }
        Assert.Contains("SDK> GetWeChat()", output.ToString());
        Assert.Equal("获取道具:氮气x20,导弹x20,护盾x20,金币x22000,钻石x350", TextAt(Tip));
        // The first round grants 22000 gold, 350 diamonds and 20 of each item. The second round
        // still calls check, making two calls in all, but only shows the already-claimed tip.
        Assert.Equal(new[] { gold + 22000, zuan + 350, danqi + 20, daodan + 20, hudun + 20 }, new[] { Player.gold, Player.zuan, Player.danqi, Player.daodan, Player.hudun });
        Run("focus off", "focus on", "wait 4");
        Assert.Equal("您已经领取过礼包", TextAt(Tip));
        Assert.Equal(gold + 22000, Player.gold);
        Assert.Equal(2, Checks);
    }

    [Fact]
    public void OpenWebSiteMovesOfficialPanelOutAndUpdateStartsTheCheck()
    {
        Run("official");
        Assert.Equal(1, Player.OfficialPanelOut);
        Find("UICommunicator").SendMessage("OpenWebSite", "");
        // OfficialPanelOut reads 1 after opening, 2 after OpenWebSite and 3 once the check has
        // run, which also sets WeChatGift to 1.
        Assert.Equal(2, Player.OfficialPanelOut);
        Run("wait 4");
        Assert.Equal(3, Player.OfficialPanelOut);
        Assert.Equal(1, Checks);
        Assert.Equal(1, Player.WeChatGift);
    }

    [Fact]
    public void AnotherResultChecksAgainThenShowsTheRetryTipAndNoServerShowsTheNetworkTip()
    {
        Server.Result = 1004;
        int gold = Player.gold;
        Run("official", "focus off", "focus on", "wait 3.5");
        // With 1004, the first check shows the re-verifying tip and a second check follows. No
        // third is sent, the failure tip appears, and gold is unchanged.
        Assert.Equal("正在重新验证，请稍后", TextAt(Tip));
        Run("wait 3.5");
        Assert.Equal(2, Checks);
        Run("wait 3.5");
        Assert.Equal("无法获取验证结果,请重新进行关注操作", TextAt(Tip));
        Assert.Equal(2, Checks);
        Assert.Equal(gold, Player.gold);

        // A server that is started and stopped at once leaves an address no one answers, which
        // brings up the network tip.
        var gone = new OfficialServer(0);
        gone.Stop();
        PointAt(gone.Url);
        Run("focus off", "focus on", "wait 3.5");
        Assert.Equal("无法连接网络，请检查网络...", TextAt(Tip));
    }
}
