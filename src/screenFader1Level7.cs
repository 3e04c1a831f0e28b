/*
 * Trigger for the middle stop of a three-stop route. Once the player's stay fills the slider to
 * 100, it fades in, hides the passengers and fades out. One second later it activates
 * GamePlay.nextBusStop[5], disables busStop[6], clears screenFader.firstBusStop and sets the
 * static nextNextStop. GamePlay.Update reads nextNextStop to point the arrow at nextBusStop[5] on
 * level 6 or at ThirdStop on level 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class screenFader1Level7 : MonoBehaviour
{
    public GamePlay game;
    bool chk = true;
    public GameObject passengers, Slider;
    public Slider pslider;
    public float a;
    /// <summary>
    /// Static, so it survives scene loads; GamePlay's restart, menu, rating and game-over paths
    /// clear it, and so does screenFader1Level71.
    /// </summary>
    public static bool nextNextStop;
    int LeveL_Selected;

    // Start is called before the first frame update
    void Start()
    {
        LeveL_Selected = PlayerPrefs.GetInt("levelConditions");
    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            Slider.SetActive(true);
            pslider.value += a;
            if (chk && pslider.value >= 100)
            {
                chk = false;
                Fader.Instance.FadeIn(1f);
                StartCoroutine("afterFadeIn", 1f);

            }
        }

    }

    IEnumerator afterFadeIn(float duration)
    {
        yield return new WaitForSeconds(duration);
        passengers.SetActive(false);
        Fader.Instance.FadeOut(1f);
        StartCoroutine("afterFadeOut", 1f);

    }

    IEnumerator afterFadeOut(float duration)
    {
        yield return new WaitForSeconds(duration);

        game.nextBusStop[5].SetActive(true);
        game.busStop[6].SetActive(false);
        screenFader.firstBusStop = false;
        nextNextStop = true;
        // Level 9 also activates ThirdStop, its final target.
        if(LeveL_Selected == 9)
        {
            game.ThirdStop.SetActive(true);
            game.busStop[6].SetActive(false);
            screenFader.firstBusStop = false;
            nextNextStop = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag != "Player") return;
        pslider.value = 0f;
        Slider.SetActive(false);
    }

}
