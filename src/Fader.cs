using UnityEngine;
/// <summary>
/// Full-screen fade used by the stop triggers. FadeIn takes the overlay from clear to opaque and
/// FadeOut back to clear, each over the given seconds of game time.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;
    public CanvasGroup overlay;
    float target, speed;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        overlay.alpha = Mathf.MoveTowards(overlay.alpha, target, speed * Time.deltaTime);
    }

    public void FadeIn(float duration)
    {
        target = 1f;
        speed = 1f / duration;
    }

    public void FadeOut(float duration)
    {
        target = 0f;
        speed = 1f / duration;
    }
}
