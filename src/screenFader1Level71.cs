/*
 * Trigger for a final stop. When the player's stay fills the slider to 100, it fades in, shows the
 * passengers and fades out. Two seconds later it clears screenFader1Level7.nextNextStop and
 * completes the level; on level 9 it also shows the game-complete screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class screenFader1Level71 : MonoBehaviour
{
    public GamePlay game;
    bool chk = true;
    public GameObject passengers, Slider;
    public Slider pslider;
    public float a;
    public static bool nextNextStop;
    int LeveL_Selected;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The level is reread from PlayerPrefs every frame; afterFadeOut uses it to choose the
        // level 9 ending.
        LeveL_Selected = PlayerPrefs.GetInt("levelConditions");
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

        screenFader1Level7.nextNextStop = false;
        game.Level_Completed();
        // Level_Completed has already run here, so on level 9 both the level-complete and
        // game-complete dialogues end up active.
        if (LeveL_Selected == 9)
        {
            Slider.SetActive(false);

            screenFader1Level7.nextNextStop = false;
            game.Game_Completed();
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag != "Player") return;
        pslider.value = 0f;
        Slider.SetActive(false);
    }

}
