/*
 * Drives GamePlay handlers through host commands and checks the objective flow, countdown,
 * bus-stop passenger bar, fader, level unlocking, pause, rating and steering choices. Stops are
 * entered with timed "stay" commands, and asserts then check the shown dialogues, the arrow's
 * target, the PlayerPrefs Level value and the Advertisement.shown count.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class GamePlayTests
{
    [Fact]
    public void StartGameShowsTheChosenLevelAndRunsItsCountdown()
    {
        // Before StartGame, only the objective dialogue with the level's story shows; the level
        // object appears after the start.
        Host host = Play.Level(3);
        Assert.Equal("pick the public from multiple Bus stops", Play.Text("Level_Story"));
        Assert.True(Play.Shown("ObjectiveDialogue"));
        Assert.False(Play.Shown("Levels[3]"));

        host.Run("click GamePlay.StartGame");
        host.Run("wait 1");
        Assert.False(Play.Shown("ObjectiveDialogue"));
        Assert.True(Play.Shown("ControlButton") && Play.Shown("Levels[3]") && Play.Shown("Player"));
        // The player's x is compared for exact float equality, and after one second the timer must
        // read 149.
        Assert.Equal(3680.006f, Host.Find("Player").transform.position.x);
        Assert.Equal("149", Play.Text("Timer_Text"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void TimeOutShowsGameOverTwoSecondsLater(int sound, bool audioPaused)
    {
        // At 61.5 seconds the timer already reads 0 but game over is still hidden; one more second
        // must show it, hide the controls, show one ad and stop time.
        Host host = Play.Level(0, "pref sound " + sound, "click GamePlay.StartGame", "wait 61.5");
        Assert.Equal("0", Play.Text("Timer_Text"));
        Assert.False(Play.Shown("GameOverDialogue"));

        host.Run("wait 1");
        Assert.True(Play.Shown("GameOverDialogue"));
        Assert.False(Play.Shown("ControlButton"));
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(audioPaused, AudioListener.pause);

        // Time running again, as after watch-video-to-continue, brings no second game over.
        host.Run("click GamePlay.Resume");
        host.Run("wait 3");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void FirstStopOnLevelZeroTakesThePassengersAndCompletesTheLevel()
    {
        Host host = Play.Level(0, "pref Level 0", "click GamePlay.StartGame");
        Assert.Equal("busStop[0]", Host.Arrow());

        // Staying 1.9 seconds fills the bar to 95. A stranger collider named traffic staying and
        // leaving must not change it, whereas the bus leaving and 6 seconds passing must drain it
        // to 0.
        host.Run("stay busStop[0] 1.9");
        Assert.Equal(95f, Play.Bar);
        Collider traffic = new GameObject("traffic").AddComponent<Collider>();
        Engine.Stay(Host.Find("busStop[0]"), traffic);
        Engine.Leave(Host.Find("busStop[0]"), traffic);
        Assert.Equal(95f, Play.Bar);
        host.Run("leave busStop[0]");
        host.Run("wait 6");
        Assert.Equal(0f, Play.Bar);
        Assert.False(Play.Shown("Slider"));
        Assert.True(Play.Shown("busStop[0] passengers"));

        // After a full 2 second stay, the overlay reaches alpha 1 at one second, the passengers
        // are gone at two, alpha is back to 0 at three, and the dialogue appears at four, raising
        // Level from 0 to 1.
        host.Run("stay busStop[0] 2");
        host.Run("wait 1");
        Assert.Equal(1, Fader.Instance.overlay.alpha, 3);
        host.Run("wait 1");
        Assert.False(Play.Shown("busStop[0] passengers"));
        host.Run("wait 1");
        Assert.Equal(0, Fader.Instance.overlay.alpha, 3);
        Assert.False(Play.Shown("LevelCompleteDialogue"));
        host.Run("wait 1");
        Assert.True(Play.Shown("LevelCompleteDialogue"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LevelFourArrowFollowsToTheRevealedLastStop()
    {
        // On level 4 the arrow first points at busStop[4], then follows to nextBusStop[2] once
        // that stop is revealed; completing the level must clear firstBusStop.
        Host host = Play.Level(4, "click GamePlay.StartGame");
        Assert.Equal("busStop[4]", Host.Arrow());

        host.Run("stay busStop[4] 2");
        host.Run("wait 4");
        Assert.True(Play.Shown("nextBusStop[2]"));
        Assert.Equal("nextBusStop[2]", Host.Arrow());

        host.Run("stay nextBusStop[2] 2");
        host.Run("wait 3");
        Assert.True(Play.Shown("nextBusStop[2] passengers"));
        Assert.True(Play.Shown("LevelCompleteDialogue"));
        Assert.False(screenFader.firstBusStop);
    }

    [Fact]
    public void LevelNineGoesThroughThreeStopsAndCompletesTheGame()
    {
        // Level 9 needs three stops, and the arrow must follow each one; completing it must raise
        // Level from 9 to 10, show both dialogues and show one ad.
        Host host = Play.Level(9, "pref Level 9", "click GamePlay.StartGame", "stay busStop[9] 2", "wait 4");
        Assert.Equal("nextBusStop[8]", Host.Arrow());

        host.Run("stay nextBusStop[8] 2");
        host.Run("wait 2.1");
        Assert.True(Play.Shown("ThirdStop"));
        Assert.Equal("ThirdStop", Host.Arrow());

        host.Run("stay ThirdStop 2");
        host.Run("wait 3");
        Assert.True(Play.Shown("LevelCompleteDialogue") && Play.Shown("GameCompleteDialogue"));
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void UnlockRaisesLevelOnlyFromTheHighestUnlockedAndNotPastTen()
    {
        // Level_Completed raises Level only when levelConditions equals Level: 2 with 3 stays 3,
        // 10 with 10 stays 10, and 4 with 4 becomes 5.
        Host host = Play.Level(2, "pref Level 3", "click GamePlay.Level_Completed");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));

        host.Run("pref levelConditions 10");
        host.Run("pref Level 10");
        host.Run("click GamePlay.Level_Completed");
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));

        host.Run("pref levelConditions 4");
        host.Run("pref Level 4");
        host.Run("click GamePlay.Level_Completed");
        host.Run("click GamePlay.Rate_Us");
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.True(Play.Shown("RateUsDialogue"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PauseAndResumeFreezeTimeAndAudioWithSoundOn()
    {
        // With sound set to 1, pausing must also pause the audio listener, and resuming must
        // restore both audio and time.
        Host host = Play.Level(1, "pref sound 1", "click GamePlay.StartGame", "click GamePlay.Pause");
        Assert.True(Play.Shown("PauseDialogue") && AudioListener.pause);
        Assert.Equal(0f, Time.timeScale);

        host.Run("click GamePlay.Resume");
        Assert.False(Play.Shown("PauseDialogue") || AudioListener.pause);
        Assert.True(Play.Shown("ControlButton"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartNextLevelAndMainMenuReloadWithTheStopFlagsCleared()
    {
        // The first stop sets firstBusStop, and Restart must clear it and point the arrow at
        // busStop[2] again.
        Host host = Play.Level(2, "click GamePlay.StartGame", "stay busStop[2] 2", "wait 4");
        Assert.True(screenFader.firstBusStop);
        host.Run("click GamePlay.Restart");
        host.Run("wait 0.02");
        Assert.False(screenFader.firstBusStop);
        Assert.Equal("busStop[2]", Host.Arrow());
        Assert.True(Play.Shown("ObjectiveDialogue"));

        // Next from level 2 must give levelConditions 3, whose story matches the level 3 text.
        host.Run("click GamePlay.Next_Level");
        host.Run("wait 0.02");
        Assert.Equal(3, PlayerPrefs.GetInt("levelConditions"));
        Assert.Equal("pick the public from multiple Bus stops", Play.Text("Level_Story"));

        host.Run("click GamePlay.Main_Menu");
        host.Run("wait 0.02");
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void RatingChoicesGoBackToLevelComplete()
    {
        // RateNo and RateYes both return to level complete, and RateYes must open the store page
        // for this app's identifier.
        Host host = Play.Level(0, "click GamePlay.Rate_Us", "click GamePlay.RateNo");
        Assert.True(Play.Shown("LevelCompleteDialogue"));
        Assert.False(Play.Shown("RateUsDialogue"));

        host.Run("click GamePlay.Rate_Us");
        host.Run("click GamePlay.RateYes");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Application.openedURL);
        Assert.True(Play.Shown("LevelCompleteDialogue"));
    }

    [Fact]
    public void SteeringChoicesSetTheControllerFlagsAndResume()
    {
        // Each steering choice sets at most one of the two RCC flags, and buttons clears both;
        // each choice must also resume time.
        Host host = Play.Level(0, "click GamePlay.Pause", "click GamePlay.sensors");
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal(1f, Time.timeScale);

        host.Run("click GamePlay.steering");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.instance.useAccelerometerForSteering);

        host.Run("click GamePlay.Pause");
        host.Run("click GamePlay.buttons");
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering || RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(Play.Shown("PauseDialogue"));
    }
}
