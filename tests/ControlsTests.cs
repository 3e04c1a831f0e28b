/*
 * Plays the gameplay scene and checks what the gamecntroler buttons, sliders and pointer handlers
 * do to shown objects, saved preferences, the time scale, the player's Rigidbody and the loaded
 * scene. Each test starts from Play.Level, which resets shared static settings and loads the
 * chosen level, then alternates host.Run commands with asserts. Wait amounts are picked so that
 * asserts fall just before and just after a timed change, as with 0.5 and then 0.3 seconds around
 * the pause delay.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ControlsTests
{
    [Fact]
    public void SceneStartShowsOneTriggerTheCoinsAndTheCarWithControlsHidden()
    {
        // The coin preference is set before the reload, so the coins text must read "250" straight
        // after it, and exactly one trigringobj entry may be active.
        Host host = Play.Level(0, "pref coin 250", "load 1");
        Assert.Single(Engine.Objects, o => o.name.StartsWith("trigringobj[") && o.activeSelf);
        Assert.Equal("250", Play.Text("coins"));
        Assert.True(Play.Shown("Player"));
        Assert.False(Host.Find("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Play.Shown("racebtn") || Play.Shown("leftbtn") || Play.Shown("pausebtn"));
        Assert.False(Play.Shown("rccmaincamera"));

        // The main camera is expected to stay hidden at load and to appear only after a short
        // wait.
        host.Run("wait 0.02");
        Assert.True(Play.Shown("rccmaincamera"));
    }

    [Fact]
    public void EngineThenSeatbeltShowTheSchemeAndThePedalsFollowTheGearSlider()
    {
        // The 0.02 second wait lets the scene start before the engine click; the engine click must
        // then swap the engine button for the seatbelt button and sound.
        Host host = Play.Level(0, "wait 0.02", "click gamecntroler.startengine");
        Assert.True(Play.Shown("seatbeltbtn") && Play.Shown("enginesound"));
        Assert.False(Play.Shown("enginebutton"));

        host.Run("click gamecntroler.seatbelt");
        host.Run("wait 0.02");
        Assert.True(Play.Shown("leftbtn") && Play.Shown("racebtn") && Play.Shown("imrdrive"));
        Assert.False(Play.Shown("brakebtn"));

        // A slider value of 0.5 must swap the race button for brake and reverse, while -0.5 after
        // the slider click must hide both race and drive.
        host.Run("slider slidervalget 0.5");
        host.Run("wait 0.02");
        Assert.True(Play.Shown("brakebtn") && Play.Shown("imgreverse"));
        Assert.False(Play.Shown("racebtn"));

        host.Run("click gamecntroler.slider");
        host.Run("slider slidervalget -0.5");
        host.Run("wait 0.02");
        Assert.False(Play.Shown("racebtn") || Play.Shown("imrdrive"));
    }

    [Theory]
    [InlineData("slider", 0, "steerslider")]
    [InlineData("steering", 1, "steeringoptn")]
    [InlineData("butons", 2, "leftbtn")]
    public void ChosenSchemeIsSavedAndShownAgainByBtnchoseoptn(string scheme, int saved, string shown)
    {
        // Pausing and waiting a full second comes first, and choosing a scheme must bring the time
        // scale back to 1 and store its number in setingchose.
        Host host = Play.Level(0, "click gamecntroler.btnpause", "wait 1", "click gamecntroler." + scheme);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(saved, GameManager.instance.setingchose);
        Assert.True(Play.Shown(shown));

        // After a reload, btnchoseoptn must restore the saved scheme, with the gas slider shown
        // only for scheme 0 and the race button shown for every other scheme.
        host.Run("load 1");
        host.Run("click gamecntroler.btnchoseoptn");
        Assert.True(Play.Shown(shown));
        Assert.Equal(saved == 0, Play.Shown("gasslider"));
        Assert.Equal(saved != 0, Play.Shown("racebtn"));
    }

    [Fact]
    public void PauseWaitsThreeQuartersOfASecondAndIgnoresASecondPress()
    {
        // Half a second after the first press the dialog is still hidden and time runs, yet the
        // body is already kinematic; the second press must not change that timing.
        Host host = Play.Level(0, "click gamecntroler.btnpause", "wait 0.5", "click gamecntroler.btnpause");
        Assert.False(Play.Shown("pausedialog"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Host.Find("Player").GetComponent<Rigidbody>().isKinematic);

        // 0.5 + 0.3 = 0.8 seconds passes the three-quarter-second delay, so now the dialog shows
        // and time stops.
        host.Run("wait 0.3");
        Assert.True(Play.Shown("pausedialog"));
        Assert.Equal(0f, Time.timeScale);

        host.Run("click gamecntroler.resume_game");
        host.Run("wait 1");
        Assert.False(Play.Shown("pausedialog"));
        Assert.True(Play.Shown("pausebtn") && Play.Shown("leftbtn"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NextSkipReplayAndMainMenuLoadTheRightLevel()
    {
        // Starting at levelConditions 3 with Level 3, next_level must raise levelConditions to 4,
        // leave Level at 3 and load build index 1.
        Host host = Play.Level(3, "pref Level 3", "click gamecntroler.next_level", "wait 0.02");
        Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        host.Run("pref levelConditions 3");
        // Skipping from 3 raises both levelConditions and Level to 4, and neither replay nor the
        // main menu may change levelConditions afterwards.
        host.Run("click gamecntroler.skip_level");
        host.Run("wait 0.02");
        Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));

        host.Run("click GamePlay.StartGame");
        host.Run("click gamecntroler.replay_game");
        host.Run("wait 0.02");
        Assert.True(Play.Shown("ObjectiveDialogue"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));

        host.Run("click gamecntroler.btnmainmenu");
        host.Run("wait 0.02");
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
    }

    [Fact]
    public void CameraModesHeightSlidersReleasedToZeroAndLevelDialogueClosed()
    {
        // Each camera click toggles camMode between 1 and 0, and each mode has its own set of
        // shown camera objects.
        Host host = Play.Level(0, "click gamecntroler.camera");
        Assert.Equal(1, GameManager.instance.camMode);
        Assert.True(Play.Shown("camobjis2"));
        Assert.False(Play.Shown("camslider") || Play.Shown("camobjis"));
        host.Run("click gamecntroler.camera");
        Assert.Equal(0, GameManager.instance.camMode);
        Assert.True(Play.Shown("camslider") && Play.Shown("camobjis"));

        host.Run("slider heightcamera 0.4");
        host.Run("click gamecntroler.heightcam");
        gamecntroler controls = Host.Find("Game").GetComponent<gamecntroler>();
        // The height value is kept in a private field, so it is read through reflection; a slider
        // value of 0.4 must yield 2.
        Assert.Equal(2f, (float)typeof(gamecntroler).GetField("h", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controls));

        foreach (string name in new[] { "steer", "gascontrols", "fourwheelsliders" })
        {
            host.Run("slider " + name + " 0.8");
        }
        // Each pointer-up handler must return its slider from 0.8 to 0.
        host.Run("click gamecntroler.steerpointerup");
        host.Run("click gamecntroler.gaspointerup");
        host.Run("click gamecntroler.gaspointerup4");
        Assert.Equal(0f, controls.steer.value);
        Assert.Equal(0f, controls.gascontrols.value);
        Assert.Equal(0f, controls.fourwheelsliders.value);

        // The dialog is switched on directly so that the close handler has something to hide.
        Host.Find("levlecompletedialog").SetActive(true);
        host.Run("click gamecntroler.deactiveleveldialogue");
        Assert.False(Play.Shown("levlecompletedialog"));
    }

    [Fact]
    public void HeadlightsToggleWithTheirTwoButtons()
    {
        Host host = Play.Level(0, "click gamecntroler.F_lightsBtn");
        Assert.False(Play.Shown("frontlights[0]") || Play.Shown("frontlightsOFF"));
        Assert.True(Play.Shown("frontlightsOn"));

        host.Run("click gamecntroler.F_lightsBtn");
        Assert.True(Play.Shown("frontlights[0]") && Play.Shown("frontlightsOFF"));
        Assert.False(Play.Shown("frontlightsOn"));
    }

    [Fact]
    public void WatchVideoResumesWhenTheConnectionCheckGetsBytesElseShowsNoAd()
    {
        // Port 0 makes the system pick a free loopback port, and the listener serves as a proxy
        // that answers exactly one connection.
        TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        int port = ((IPEndPoint)proxy.LocalEndpoint).Port;
        Task.Run(() =>
        {
            using (TcpClient client = proxy.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                // Exactly 16 request bytes are read before the reply; the reply's Content-Length
                // of 5 matches the "hello" body, and disposing the client closes the connection.
                stream.ReadExactly(new byte[16]);
                byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5\r\nConnection: close\r\n\r\nhello");
                stream.Write(reply);
            }
        });
        // Routing default HTTP traffic through the listener makes the game's connection check get
        // these bytes instead of using the network.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        Host host = Play.Level(0, "click gamecntroler.btnpause", "wait 1");
        Host.Find("watchvideotocontinueDialogue").SetActive(true);

        host.Run("click gamecntroler.watchvideo");
        host.Run("wait 0.02");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("watchvideotocontinueDialogue"));
        Assert.False(Host.Find("Player").GetComponent<Rigidbody>().isKinematic);

        // With the listener stopped, the second check gets no reply, so the no-ad image must
        // appear by 1.9 seconds and be gone by 2.1 seconds.
        proxy.Stop();
        host.Run("click gamecntroler.watchvideo");
        host.Run("wait 1.9");
        Assert.True(Play.Shown("Noadimage"));
        host.Run("wait 0.2");
        Assert.False(Play.Shown("Noadimage"));

        host.Run("click gamecntroler.NoWatchVideo");
        Assert.True(Play.Shown("gameoverdialog"));
    }

    [Fact]
    public void TiresRaiseTheWheelsThenLowerThemAndBringTheControlsBack()
    {
        // The wheels are child 4 of the player's first child, and their y is compared to three
        // decimals: 0.1 after 2 seconds, 0.2 after 4 seconds, then 0.7 once lowered.
        Host host = Play.Level(0, "wait 0.02", "click gamecntroler.seatbelt", "click gamecntroler.tires", "wait 2");
        Transform wheels = Host.Find("Player").transform.GetChild(0).GetChild(4);
        Assert.Equal(0.1f, wheels.localPosition.y, 3);
        Assert.False(Play.Shown("racebtn") || Play.Shown("leftbtn") || Play.Shown("fourwheelslider"));

        host.Run("wait 1");
        Assert.True(Play.Shown("fourwheelslider"));
        host.Run("wait 1");
        Assert.Equal(0.2f, wheels.localPosition.y, 3);

        host.Run("click gamecntroler.tires");
        // Pressing tires again must hide the slider at once, while the driving buttons come back
        // only after the 4 second lowering.
        Assert.False(Play.Shown("fourwheelslider"));
        host.Run("wait 4");
        Assert.Equal(0.7f, wheels.localPosition.y, 3);
        Assert.True(Play.Shown("leftbtn") && Play.Shown("racebtn"));
    }
}
