/*
 * Trigger zone at a level's first bus stop. While the player stays inside, a progress slider
 * fills; at 100 the screen fades in, and two seconds later the selected level's outcome is
 * applied. Passengers are shown or hidden, the level's follow-up stop in GamePlay.nextBusStop is
 * activated, its own GamePlay.busStop entry is moved away, and the static firstBusStop is set so
 * the arrow in GamePlay turns to the next stop. The screen then fades out; levels 0 and 1 complete
 * two seconds later, and other levels rely on another trigger to call Level_Completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class screenFader : MonoBehaviour
{
    public GamePlay game;
    /// <summary>
    /// One-shot guard: once the stop has fired, filling the slider again does nothing.
    /// </summary>
    bool chk=true;
    public GameObject passengers, Slider;
    public Slider pslider;
    /// <summary>
    /// Amount added to the slider on each physics step the player spends inside; with 1 and a 0.02
    /// s step, 100 is reached after 2 s.
    /// </summary>
    public float a;
    int LeveL_Selected;
    /// <summary>
    /// Static, so it outlives scene loads. GamePlay's restart, menu, rating and game-over paths and
    /// the follow-up stop scripts clear it.
    /// </summary>
    public static bool firstBusStop;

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
                // The slider clamps its value to its range, so its maximum must be at least 100
                // for the check below to pass.
                pslider.value += a;
            
                if (chk && pslider.value >= 100)
                {
                    chk = false;
                    Fader.Instance.FadeIn(1f);
                    StartCoroutine("afterFadeIn", 2f);
                  
                }
        }
        
    }

    IEnumerator afterFadeIn(float duration)
    {
        yield return new WaitForSeconds(duration);
        if (LeveL_Selected == 0)
        {

            passengers.SetActive(false);
           
        }
        else if (LeveL_Selected == 1)
        {
            passengers.SetActive(true);
            
            
        }
        //Level 2 & Level 3 First Path Handler
        else if (LeveL_Selected ==2)
        {
            passengers.SetActive(false);
            game.nextBusStop[0].SetActive(true);
            // The stop object stays active but is moved to a fixed far point.
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
            
        }
        else if (LeveL_Selected ==3)
        {
            passengers.SetActive(false);
            game.nextBusStop[1].SetActive(true);
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
            
        }
        //Level 4 and Level 5 handler
        else if (LeveL_Selected == 4)
        {
            passengers.SetActive(false);
            game.nextBusStop[2].SetActive(true);
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
           
        }
        else if (LeveL_Selected == 5)
        {
            passengers.SetActive(true);
            game.nextBusStop[3].SetActive(true);
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
            
        }
        //Level 6 Handler
        else if (LeveL_Selected == 6)
        {
            passengers.SetActive(false);
            game.nextBusStop[4].SetActive(true);
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
            
        }
        //Level 7 Path 2 Handler
        else if(LeveL_Selected ==7)
        {
            passengers.SetActive(false);
            // Level 7 skips nextBusStop[5], which screenFader1Level7 activates for level 6's later
            // leg.
            game.nextBusStop[6].SetActive(true);
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
            
        }
        //Level 8 Path 2 Handler
        else if (LeveL_Selected == 8)
        {
            passengers.SetActive(true);
            game.nextBusStop[7].SetActive(true);
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
          
        }
        else if (LeveL_Selected ==9)
        {
            passengers.SetActive(false);
            game.nextBusStop[8].SetActive(true);
            game.busStop[LeveL_Selected].transform.position = new Vector3(-400, -400, -400);
            firstBusStop = true;
            
        }

        Fader.Instance.FadeOut(1f);
        StartCoroutine("afterFadeOut",2f);

    }

    IEnumerator afterFadeOut(float duration)
    {
        yield return new WaitForSeconds(duration);
        // Only levels 0 and 1 end here.
        if (LeveL_Selected == 0 || LeveL_Selected == 1)
        {
            Slider.SetActive(false);
            game.Level_Completed();
        }
       
        
    }

    /// <summary>
    /// The player leaving resets progress, so the wait at the stop must be unbroken.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag != "Player") return;
        pslider.value = 0f;
        Slider.SetActive(false);
    }
    
}
