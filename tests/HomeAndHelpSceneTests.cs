/*
 * Drives the game's Home and Help scenes end to end and checks what they show and print. Each test
 * starts the host with key=value settings and advances time with Engine.Frame. It presses controls
 * by name with Host.Type, then reads the scene scripts' fields and the captured console text. A
 * loopback HTTP server, started once for the class, answers every request with the shared Body
 * string and also serves as the HTTP proxy.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;
using static UnityEngine.MonoBehaviour;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The Home and Help scenes, through the host's start, its scenes and engine frames.
public class HomeAndHelpSceneTests
{
    // A server on this machine, the proxy too: answers every request with Body.
    static string Body;
    /// <summary>
    /// Initialised once, before the first test; every test reuses the same listener and port.
    /// </summary>
    static readonly string Url = Serve();
    /// <summary>
    /// xUnit makes a new instance for each test, so Out holds only the console text of the test
    /// that is running.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    string Out => output.ToString();

    /// <summary>
    /// Runs before each test: it resets the reply body and routes HTTP through the local server;
    /// the true flag lets loopback addresses bypass the proxy and be reached directly.
    /// </summary>
    public HomeAndHelpSceneTests() {
        Console.SetOut(output);
        Body = "ok";
        HttpClient.DefaultProxy = new WebProxy(Url, true);
    }

    static string Serve() {
        // Port 0 makes the system pick a free port, which is read back from LocalEndpoint to build
        // the returned URL.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Serves one connection at a time on a background thread that never stops but does not
        // keep the test process alive.
        new Thread(() => {
            while (true)
                using (var client = listener.AcceptTcpClient()) {
                    var reader = new StreamReader(client.GetStream());
                    // Reads request header lines up to the blank line and ignores them, so every
                    // path and method gets the same reply; a request body is never read.
                    while (reader.ReadLine() != "") { }
                    var body = Encoding.UTF8.GetBytes(Body);
                    // Content-Length counts UTF-8 bytes, so "ok" gives 2; Connection: close
                    // matches the client being disposed after each reply.
                    client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n").Concat(body).ToArray());
                }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
    }

    static HomeSceneScript Home(params string[] settings) {
        Host.Start(settings);
        // A zero-length frame lets the scene start and its first update run without any time
        // passing.
        Engine.Frame(0);
        return FindObjectOfType<HomeSceneScript>();
    }

    static int Balance(string currency) {
        int balance = -1;
        // Amount is left at zero, so the call reads the balance without changing it; balance stays
        // -1 unless the callback runs before the method returns.
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { VirtualCurrency = currency }, result => balance = result.Balance, null);
        return balance;
    }

    [Fact]
    public void HomeStartShowsThePlayersInfo() {
        var home = Home("PlayfabId=P7", "DisplayName=Ann", "CO=120", "ST=7", "CP=33");
        Assert.Equal(new[] { "Ann", "120", "7", "33" }, new[] { home.nameTextValue.text, home.coinsTextValue.text, home.staminasTextValue.text, home.clickyPointsTextValue.text });
        Assert.Contains("banner asked for at Top", Out);
        Assert.Equal("P7", home.diceController.playfabId);
        Assert.All(new[] { home.Statistice_Notice_Button, home.Rate_This_App_Page, home.Update_Now_Page, home.Privacy_Policy_Page, home.Logout_Page }, page => Assert.False(page.activeSelf));
        // The loading page is still up after 0.25 s and is gone by 0.5 s.
        Engine.Frame(0.25f);
        Assert.True(home.Home_Scene_Loading_Page.activeSelf);
        Engine.Frame(0.25f);
        Assert.False(home.Home_Scene_Loading_Page.activeSelf);
    }

    [Fact]
    public void UnknownPlayfabIdPrintsTheFailure() {
        Host.Start(new string[0]);
        // Set after Start but before the first frame, so the home scene's first frame looks up
        // this id.
        PlayerPrefs.SetString("SavePlayfabId", "NOBODY");
        Engine.Frame(0);
        Assert.Contains("AccountNotFound", Out);
        Assert.Null(FindObjectOfType<HomeSceneScript>().nameTextValue.text);
    }

    [Fact]
    public void UpdatePageShowsForAnotherVersion() {
        Assert.False(Home("version=1.2", "latestVersion=1.2").Update_Now_Page.activeSelf);
        Assert.True(Home("version=1.1", "latestVersion=1.2").Update_Now_Page.activeSelf);
        Host.Type("UpdateButton");
        Assert.Contains("Google Play opened", Out);
    }

    [Fact]
    public void RatePromptShowsAtTheSetBalanceAndRateOpensGooglePlay() {
        // Entering Home adds one RP, so 3 becomes 4, below the prompt balance of 5. Leaving for
        // Help and coming back makes it 5, so the prompt shows. Rate then adds 100, giving 105.
        var home = Home("RP=3", "showRatingsPage=5");
        Engine.Frame(0.5f);
        Assert.Equal(4, Balance("RP"));
        Assert.False(home.Rate_This_App_Page.activeSelf);
        Host.Type("GoToHelpSceneButton");
        Host.Type("GoBackToHomeScene");
        home = FindObjectOfType<HomeSceneScript>();
        Engine.Frame(0);
        Engine.Frame(0.5f);
        Assert.True(home.Rate_This_App_Page.activeSelf);
        Host.Type("RateButton");
        Assert.Equal(105, Balance("RP"));
        Assert.False(home.Rate_This_App_Page.activeSelf);
        Assert.True(home.Home_Scene_Loading_Page.activeSelf);
        // The store opens between 1.5 s and 2 s after Rate, and the loading page is gone by 3 s.
        Engine.Frame(1.5f);
        Assert.DoesNotContain("Google Play", Out);
        Engine.Frame(0.5f);
        Assert.Contains("Google Play opened", Out);
        Engine.Frame(1);
        Assert.False(home.Home_Scene_Loading_Page.activeSelf);
    }

    [Fact]
    public void LaterHidesThePromptAndTakesFourRatePoints() {
        // 4 plus the one RP for entering Home reaches 5 and shows the prompt; Later takes 4,
        // leaving 1.
        var home = Home("RP=4", "showRatingsPage=5");
        Engine.Frame(0.5f);
        Host.Type("LaterButton");
        Assert.False(home.Rate_This_App_Page.activeSelf);
        Assert.Equal(1, Balance("RP"));
    }

    [Fact]
    public void HomeButtonsLoadTheirScenes() {
        foreach (var scene in new[] { "Help", "Payout", "Game" }) {
            Home();
            Host.Type("GoTo" + scene + "SceneButton");
            Assert.Contains("Scene loaded: " + scene + "Scene", Out);
        }
    }

    [Fact]
    public void StatisticsNoticeShowsAndCloses() {
        var home = Home();
        Host.Type("GoToStatisticsSceneButton");
        Assert.True(home.Statistice_Notice_Button.activeSelf);
        Host.Type("closeStatisticeNoticeButton");
        Assert.False(home.Statistice_Notice_Button.activeSelf);
    }

    [Fact]
    public void ContactUsAsksThePhoneForAnEmail() {
        Home();
        Host.Type("ContactUsButton");
        Assert.Contains("e-mail to support@diceroll.example, subject \"\", message \"\"", Out);
    }

    [Fact]
    public void PrivacyPolicyOpensAndCloses() {
        var home = Home();
        Host.Type("OpenPrivacyPolicyPageButton");
        Assert.True(home.Privacy_Policy_Page.activeSelf);
        Host.Type("ClosePrivacyPolicyPageButton");
        Assert.False(home.Privacy_Policy_Page.activeSelf);
    }

    [Fact]
    public void LogoutAsksThenForgetsThePlayer() {
        var home = Home();
        Host.Type("LogoutButton");
        Host.Type("CancelUserLogoutButton");
        Assert.False(home.Logout_Page.activeSelf);
        Host.Type("LogoutButton");
        Assert.True(home.Logout_Page.activeSelf);
        Host.Type("ProceedUserLogoutButton");
        // GetString with a null default and string concatenation treat null as empty, so this
        // passes only if each of the three keys is missing or empty.
        Assert.Equal("", PlayerPrefs.GetString("SavePlayfabId", null) + PlayerPrefs.GetString("SaveUserEmail", null) + PlayerPrefs.GetString("SaveUserPassword", null));
        Assert.Contains("Scene loaded: AuthenticationScene", Out);
    }

    [Fact]
    public void PermissionsPageHidesWithinTwoSecondsOfTheGrant() {
        // With no permissions granted, the page must show on start.
        DeadMosquito.AndroidGoodies.AGPermissions.Granted.Clear();
        Home("package=com.example.test");
        var page = FindObjectOfType<EnableRequiredPermissionsScript>().Enable_Required_Permissions_Page;
        Assert.True(page.activeSelf);
        Host.Type("grant android.permission.ACCESS_FINE_LOCATION");
        // The page stays up 1.5 s after the grant and is gone at 2 s.
        Engine.Frame(1.5f);
        Assert.True(page.activeSelf);
        Engine.Frame(0.5f);
        Assert.False(page.activeSelf);
        Host.Type("GoToSettingsButton");
        Assert.Contains("settings of com.example.test opened", Out);
    }

    [Fact]
    public void ConnectionCheckStaysWhenConnectedAndLeavesWhenNot() {
        Home();
        Engine.Frame(2.5f);
        Assert.Contains("Connected", Out);
        Assert.NotNull(FindObjectOfType<HomeSceneScript>());
        // This proxy has no bypass flag and points at port 1, which the test expects to refuse, so
        // from here every request fails.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1/");
        // The 15 s frame and the following 2.5 s one give the check time to fail and to leave the
        // scene.
        Engine.Frame(15);
        Engine.Frame(2.5f);
        Assert.Contains("No connection", Out);
        Assert.Contains("Scene loaded: NoConnectionScene", Out);
    }

    [Fact]
    public void CountryLookupReadsTheSiteAndGoesOnAfterAFailure() {
        // Set before Home so that the lookup made on start receives this JSON.
        Body = "{\"country\":\"Norway\",\"countryCode\":\"NO\"}";
        Home("OriginalJsonSite=" + Url);
        Engine.Frame(0);
        var locater = FindObjectOfType<IpAddressLocater>();
        Assert.Equal(("Norway", "NO"), (locater.userCountry, locater.userCountryCode));
        // An unreachable site must print no error, must leave the country null and must still hide
        // the loading page after 0.5 s.
        Home("OriginalJsonSite=http://127.0.0.1:1/");
        Engine.Frame(0);
        Assert.DoesNotContain("Error:", Out);
        Assert.Null(FindObjectOfType<IpAddressLocater>().userCountry);
        Engine.Frame(0.5f);
        Assert.Contains("Home_Scene_Loading_Page hidden", Out);
    }

    [Fact]
    public void HelpPagesOpenAndCloseAndBackGoesHome() {
        Home();
        Host.Type("GoToHelpSceneButton");
        Engine.Frame(0);
        Assert.Contains("Ads: initialised", Out);
        Assert.Contains("Ads: banner hidden", Out);
        var help = FindObjectOfType<HelpSceneScript>();
        var pages = new[] { help.Game_Overview_Page, help.How_To_Play_Page, help.How_To_Get_More_Stamina_Page, help.When_Will_I_Get_Paid_Page, help.How_Do_I_Get_Paid_Page, help.Why_Submit_Button_Is_Locked_Page };
        // Control names for the pages above, in the same order; each gets an Open or Close prefix.
        var pageNames = new[] { "GameOverviewPageButton", "HowToPlayPageButton", "HowToGetMoreStaminaPageButton", "WhenWillIGetPaidPageButton", "HowDoIGetPaidPageButton", "WhySubmitButtonIsLockedPage" };
        for (int i = 0; i < pages.Length; i++) {
            Assert.False(pages[i].activeSelf);
            Host.Type("Open" + pageNames[i]);
            Assert.True(pages[i].activeSelf);
            Host.Type("Close" + pageNames[i]);
            Assert.False(pages[i].activeSelf);
        }
        Host.Type("GoBackToHomeScene");
        Assert.NotNull(FindObjectOfType<HomeSceneScript>());
    }

    [Fact]
    public void DiceTableIsKeptAcrossScenes() {
        var kept = Home().diceController;
        Host.Type("GoToHelpSceneButton");
        Host.Type("GoBackToHomeScene");
        // Going to Help and back must neither duplicate the tagged table nor replace the home
        // scene's controller.
        Assert.Single(GameObject.FindGameObjectsWithTag("DiceRollTable"));
        Assert.Same(kept, FindObjectOfType<HomeSceneScript>().diceController);
    }
}
