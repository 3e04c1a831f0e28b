/*
 * Follow-up stop trigger that shows the passengers. When the slider, filled by the player's stay,
 * reaches 100, the chk guard lets it run once: fade in, show the passengers after one second, fade
 * out, then complete the level two seconds later. screenFader.firstBusStop is cleared beforehand
 * because it is static and Next_Level does not reset it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class screenFader1Level5 : MonoBehaviour
{
    public GamePlay game;
    bool chk = true;
    public GameObject passengers, Slider;
    public Slider pslider;
    public float a;
    // Start is called before the first frame update
    void Start()
    {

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
        passengers.SetActive(true);
        Fader.Instance.FadeOut(1f);
        StartCoroutine("afterFadeOut", 2f);

    }

    IEnumerator afterFadeOut(float duration)
    {
        yield return new WaitForSeconds(duration);

        Slider.SetActive(false);

        screenFader.firstBusStop = false;
        game.Level_Completed();
    }

    /// <summary>
    /// Exiting drops progress back to zero and hides the slider.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag != "Player") return;
        pslider.value = 0f;
        Slider.SetActive(false);
    }

}
