/*
 * Starts a gameplay level for the tests and reads names, text and slider values from the scene.
 * Tests run one at a time because they share static state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host example on a level, as a fresh run of the game would, and reads the scene.</summary>
static class Play
{
    public static Host Level(int level, params string[] commands)
    {
        // Static fields keep their values between tests, so they are reset before each new host.
        screenFader.firstBusStop = false;
        screenFader1Level7.nextNextStop = false;
        GameManager.instance.setingchose = 2;
        GameManager.instance.camMode = 0;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        RCC_Settings.instance.useAccelerometerForSteering = false;
        Host host = new Host();
        // The level preference is set before the scene loads, so the scene starts on that level.
        host.Run("pref levelConditions " + level);
        host.Run("load Gameplay");
        foreach (string command in commands)
        {
            host.Run(command);
        }
        return host;
    }

    public static bool Shown(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    public static string Text(string name)
    {
        return Host.Find(name).GetComponent<Text>().text;
    }

    public static float Bar
    {
        get { return Host.Find("Slider").GetComponent<Slider>().value; }
    }
}
