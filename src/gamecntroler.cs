/*
 * Runs the in-level driving HUD and the level flow. Start activates the car chosen by
 * GameManager.carsno and one random trigger object, then hides every control; the controls return
 * only when startengine and then seatbelt lead to ScaleChangetoOne, which lays them out for
 * GameManager.setingchose (0 sliders, 1 steering wheel, 2 buttons) unless four-wheel mode (tirebtn
 * 1) is on. Pause, resume and the watch-video continue path all switch the same four flags,
 * Time.timeScale, AudioListener.pause and the car rigidbody's isKinematic together. Level progress
 * lives in the PlayerPrefs keys "levelConditions" (level being played) and "Level" (highest
 * unlocked), and a level change reloads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;     
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class gamecntroler : MonoBehaviour {
	public GameObject steerslider, gasslider, camslider, fourwheelslider, enginebutton, seatbeltbtn, enginesound, beltsound, watchvideotocontinueDialogue, Noadimage;
	public Slider steer, gascontrols, fourwheelsliders;
	float h, d;
	float Fspeed, Dforce;
	public Slider heightcamera;
	/// <summary>
	/// F_lightsChk true means the next F_lightsBtn press hides the current car's front lights;
	/// false means the next press shows them.
	/// </summary>
	public bool cam = true, park = true, F_lightsChk = true;
	public Renderer[] CarRend;
	public Text coins;
	public int coin;
	/// <summary>
	/// tirebtn is 1 while four-wheel mode is on; okk is 1 while the tiresdelay coroutine is
	/// pending. Update swaps the drive and brake buttons only while both are 0.
	/// </summary>
	public int tirebtn = 0, okk = 0;
	public GameObject Main_player, Cam;
	/// <summary>
	/// Indexed by GameManager.instance.carsno, as is frontlights, so both arrays need an entry for
	/// each car number.
	/// </summary>
	public GameObject[] Mainplayer;
	public GameObject[] innerCamPos;
	public Text  leveltext;
	public GameObject[] dumyplayer;
	public GameObject[] frontlights;
	public GameObject[] arrowsarray;
	public GameObject  timemangerobj;
	public GameObject frontlightsOn, frontlightsOFF;
	public GameObject racebtn;
	bool campostion;
	public GameObject timerdialog;
	float stuntEndTime = -1;
	float leveltime;
	/// <summary>
	/// All four are true while play runs and all false while paused; btnpause acts only when
	/// pausechk is true, so a second press before resuming does nothing.
	/// </summary>
	public bool timeoverchk, levelcompltchk, gameoverchk, pausechk;
	bool lavalreplycompltchk = true;
	public GameObject handbrakis;
	public GameObject imrdrive, imgreverse;
	public Slider slidervalget;
	public GameObject transparentobj;
	public GameObject brakebtn;
	/// <summary>
	/// Endfuntion unlocks a level only while this is true and clears it afterwards, so one
	/// completion unlocks at most one level.
	/// </summary>
	public bool levelscompletlist;
	public GameObject rccmaincamera;
	public GameObject leftbtn, rateusdilog;
	public GameObject rightbtn;
	public GameObject sliderobjis,geardriveoptn, steeringoptn, breakoptn, camobjis2, camobjis;
	bool levelstartchk;
	/// <summary>
	/// Stays true until the startdelay coroutine finishes; until then Update skips its button
	/// logic.
	/// </summary>
	bool startdelaychk = true;
	public GameObject pausedialog, gameoverdialog, levlecompletedialog, levleallgamecomplet, timeoverdialog;
	/// <summary>
	/// Start picks an index from 0 to 13, so this array needs at least 14 entries.
	/// </summary>
	public GameObject[] trigringobj;
	public GameObject trigringobj2;
	int playerindex;

	public GameObject pausebtn;


	/// <summary>
	/// True while the controls are shown by ScaleChangetoOne and false after ScaleChangetoZero;
	/// Update changes the race and brake buttons only when true.
	/// </summary>
	bool scalone = true;
	int selectedlevel;
	void Start(){
		
		// Random.Range with int arguments excludes the upper bound, so the index is 0 to 13.
		GameManager.instance.triggertemp = UnityEngine.Random.Range (0, 14);
		trigringobj [GameManager.instance.triggertemp].SetActive (true);
		// GetInt returns 0 when the key has never been saved.
		coin = PlayerPrefs.GetInt ("coin");
		coins.text = "" + coin;

		campostion = true;


		levelscompletlist = false;

		selectedlevel = PlayerPrefs.GetInt ("levelConditions");

		Main_player = Mainplayer [GameManager.instance.carsno];

		// The car must be non-kinematic to be moved by physics; btnpause sets this back to true to
		// freeze it.
		Main_player.GetComponent<Rigidbody> ().isKinematic = false;

		Main_player.SetActive (true);

		timeoverchk = true;
		levelcompltchk = true;
		gameoverchk = true;
		pausechk = true;
			
		// startdelaychk starts true, so this always runs on load: controls stay hidden until the
		// engine and seatbelt steps call ScaleChangetoOne.
		if(startdelaychk)
			{
			ScaleChangetoZero ();
				sliderobjis.SetActive (false);
				// Starting by name passes the wait time as the coroutine's single argument; the
				// camera and the Update logic start only when it finishes.
				StartCoroutine ("startdelay", 0.0f);
			}
		

	}

	/// <summary>
	/// Turns on the main camera, then clears startdelaychk so Update begins managing the drive and
	/// brake buttons.
	/// </summary>
	IEnumerator startdelay(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		rccmaincamera.SetActive (true);
		startdelaychk = false;
		levelstartchk = true;
	}
		
	/// <summary>
	/// Shows the controls for the stored scheme, numbered as the steering, slider and butons
	/// methods save it: 2 gives buttons with left and right, 0 gives sliders, 1 gives the
	/// steering wheel.
	/// </summary>
	public void btnchoseoptn(){
		if (GameManager.instance.setingchose == 2) {
			gasslider.SetActive (false);
			steerslider.SetActive (false);
			racebtn.SetActive (true);
			brakebtn.SetActive (true);
			handbrakis.SetActive (true);
			// 0.7200929 is the shown scale for the race and brake buttons and 1.387489 the
			// vertical stretch of the left and right buttons; ScaleChangetoOne, tiresdelay and the
			// scheme methods repeat the same values and should stay in step.
			racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
			geardriveoptn.SetActive (true);
			steeringoptn.SetActive (false);
			steeringoptn.transform.localScale = new Vector3 (0f,0f,0f);
			leftbtn.transform.localScale = new Vector3 (1f,1.387489f,1f);
			rightbtn.transform.localScale = new Vector3 (1f,1.387489f,1f);
			leftbtn.SetActive (true);
			rightbtn.SetActive (true);

		} else if (GameManager.instance.setingchose == 0) {
			steerslider.SetActive (true);
			gasslider.SetActive (true);
			leftbtn.SetActive (false);
			rightbtn.SetActive (false);
			leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
			rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
			racebtn.SetActive (false);
			brakebtn.SetActive (false);
			handbrakis.SetActive (false);
			racebtn.transform.localScale = new Vector3 (0f,0f,0f);
			brakebtn.transform.localScale = new Vector3 (0f,0f,0f);
			handbrakis.transform.localScale = new Vector3 (0f,0f,0f);
			geardriveoptn.SetActive (false);
			steeringoptn.SetActive (false);
			steeringoptn.transform.localScale=new Vector3 (0f,0f,0f);

		} else if (GameManager.instance.setingchose == 1) {
			gasslider.SetActive (false);
			steerslider.SetActive (false);
			geardriveoptn.SetActive (true);
			leftbtn.SetActive (false);
			rightbtn.SetActive (false);
			racebtn.SetActive (true);
			brakebtn.SetActive (true);
			handbrakis.SetActive (true);
			racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
			leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
			rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
			brakebtn.SetActive (true);
			handbrakis.SetActive (true);
			steeringoptn.SetActive (true);
			steeringoptn.transform.localScale = new Vector3 (1f,1f,1f);
		}
	}

	void tansparenimg()
	{
		transparentobj.SetActive (true);
	}
		

	void Update()
	{


		// Set every frame, so the screen is held in landscape-right for the whole level.
		Screen.orientation = ScreenOrientation.LandscapeRight;


		if (startdelaychk == false) {
			// The gear slider picks the button: a value of 0 or less shows the race button with
			// the drive image, while a value above 0 (say 0.3) shows the brake button with the
			// reverse image. This only happens with controls shown, a scheme other than sliders,
			// and no four-wheel mode or tires transition.
			if (slidervalget.value <= 0 && scalone == true && GameManager.instance.setingchose != 0 && tirebtn == 0 && okk == 0) {
				racebtn.SetActive (true);
				imrdrive.SetActive (true);
				imgreverse.SetActive (false);
				brakebtn.SetActive (false);
				racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
				brakebtn.transform.localScale = new Vector3 (0f,0f,0f);

			} else if (slidervalget.value > 0 && scalone == true && GameManager.instance.setingchose != 0 && tirebtn == 0 && okk == 0) {
				imrdrive.SetActive (false);
				imgreverse.SetActive (true);
				racebtn.SetActive (false);
				brakebtn.SetActive (true);
				racebtn.transform.localScale = new Vector3 (0f,0f,0f);
				brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			}
		}
	}
		

	/// <summary>
	/// Restores the HUD in layers: common parts and the camera controls first, then the four-wheel
	/// layout if tirebtn is 1, otherwise the layout for the stored scheme. Every scheme branch
	/// requires tirebtn 0, so none can undo the four-wheel layout.
	/// </summary>
	public void ScaleChangetoOne (){
		scalone = true;
		timerdialog.SetActive (true);
		pausebtn.SetActive (true);
		handbrakis.SetActive (true);
		AudioListener.pause = false;
		// Camera mode 0 shows the camera slider with camobjis; any other mode shows camobjis2
		// instead.
		if (GameManager.instance.camMode == 0) {
			camobjis2.SetActive (false);
			camobjis.SetActive (true);
			camslider.SetActive (true);
		} else {
			camobjis2.SetActive (true);
			camobjis.SetActive (false);
		}
		pausebtn.transform.localScale = new Vector3 (1.038868f,1.038868f,1.038868f);
		geardriveoptn.SetActive (true);
		breakoptn.SetActive (true);
		if (tirebtn == 1) {
			fourwheelslider.SetActive (true);
			geardriveoptn.SetActive (false);
			steerslider.SetActive (false);
			gasslider.SetActive (false);
			leftbtn.SetActive (false);
			rightbtn.SetActive (false);
			racebtn.SetActive (false);
			brakebtn.SetActive (false);
			handbrakis.SetActive (false);
			racebtn.transform.localScale = new Vector3 (0f,0f,0f);
			brakebtn.transform.localScale = new Vector3 (0f,0f,0f);
			handbrakis.transform.localScale = new Vector3 (0f,0f,0f);
			leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
			rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
		}
		if (GameManager.instance.setingchose == 1 && tirebtn == 0) {
			fourwheelslider.SetActive (false);
			geardriveoptn.SetActive (true);
			steerslider.SetActive (false);
			gasslider.SetActive (false);
			leftbtn.SetActive (false);
			rightbtn.SetActive (false);
			brakebtn.SetActive (true);
			handbrakis.SetActive (true);
			steeringoptn.transform.localScale = new Vector3 (1f,1f,1f);
			leftbtn.transform.localScale = new Vector3 (0f ,0f, 0f);
			rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
			racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
		} else if (GameManager.instance.setingchose == 2 && tirebtn == 0) {
			
			fourwheelslider.SetActive (false);
			geardriveoptn.SetActive (true);
			steerslider.SetActive (false);
			gasslider.SetActive (false);
			leftbtn.SetActive (true);
			rightbtn.SetActive (true);
			brakebtn.SetActive (true);
			handbrakis.SetActive (true);
			racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
			handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
			leftbtn.transform.localScale = new Vector3 (1f ,1.387489f, 1f);
			rightbtn.transform.localScale = new Vector3 (1f,1.387489f,1f);
		} else if (GameManager.instance.setingchose == 0 && tirebtn == 0) {
			fourwheelslider.SetActive (false);
			steerslider.SetActive (true);
			gasslider.SetActive (true);
			geardriveoptn.SetActive (false);
			steeringoptn.SetActive (false);
			leftbtn.SetActive (false);
			rightbtn.SetActive (false);
			racebtn.SetActive (false);
			brakebtn.SetActive (false);
			handbrakis.SetActive (false);
			racebtn.transform.localScale = new Vector3 (0f,0f,0f);
			brakebtn.transform.localScale = new Vector3 (0f,0f,0f);
			handbrakis.transform.localScale = new Vector3 (0f,0f,0f);
			leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
			rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
		}
		pausebtn.SetActive (true);

	}

	/// <summary>
	/// Hides the driving controls both by deactivating them and by scaling them to zero. Clearing
	/// scalone stops Update from showing the race or brake button again while the HUD is down.
	/// </summary>
	public void ScaleChangetoZero(){
		racebtn.SetActive (false);
		brakebtn.SetActive (false);
		leftbtn.SetActive (false);
		rightbtn.SetActive (false);
		handbrakis.SetActive (false);
		scalone = false;
		timerdialog.SetActive (false);
		pausebtn.SetActive (false);
		camslider.SetActive (false);
		steeringoptn.transform.localScale = new Vector3 (0f,0f,0f);
		racebtn.transform.localScale = new Vector3 (0f,0f,0f);
		brakebtn.transform.localScale = new Vector3 (0f,0f,0f);
		leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
		rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
		pausebtn.transform.localScale = new Vector3 (0f,0f,0f);
		handbrakis.transform.localScale=new Vector3(0f,0f,0f);
		imrdrive.SetActive (false);
		imgreverse.SetActive (false);
		geardriveoptn.SetActive (false);
		breakoptn.SetActive (false);
		camobjis.SetActive (false);
		pausebtn.SetActive (false);
	

	}

	public void deactiveleveldialogue(){
		levlecompletedialog.SetActive (false);

	}

	/// <summary>
	/// Undoes btnpause in full. steering, slider and butons also call this first, so choosing a
	/// scheme from the pause dialog also resumes play.
	/// </summary>
	public void resume_game (){
	
		Main_player.GetComponent<Rigidbody> ().isKinematic = false;

		Time.timeScale = 1;
		gameoverchk = true;
		levelcompltchk = true;
		timeoverchk = true;
		pausechk = true;
		pausedialog.SetActive (false);
		ScaleChangetoOne ();
		AudioListener.pause = false;

	}

	public void camposition(){
		if (campostion == true) {
			campostion = false;
		} else if (campostion == false) {
			campostion = true;
		}

	}
	/// <summary>
	/// The pause dialog and timeScale 0 come 0.75 s later. WaitForSeconds counts scaled time, so
	/// the coroutine could not resume if timeScale were set to 0 here.
	/// </summary>
	public void btnpause(){
		if (pausechk) {
			ScaleChangetoZero ();
			Main_player.GetComponent<Rigidbody> ().isKinematic = true;
			AudioListener.pause = true;
			gameoverchk = false;
			levelcompltchk = false;
			timeoverchk = false;
			pausechk = false;
			StartCoroutine ("pausedelly", 0.75f);
		}
	}
	/// <summary>
	/// Shows the pause dialog before stopping time; the order matters for the reason given in
	/// btnpause.
	/// </summary>
	IEnumerator pausedelly(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);

		pausedialog.SetActive (true);
		Time.timeScale = 0;
	}



	/// <summary>
	/// Loads the menu scene by name straight away, with audio unpaused just before the load.
	/// </summary>
	public void btnmainmenu(){
		Time.timeScale=0;
		AudioListener.pause = true;
		ScaleChangetoZero ();
		int current_level = PlayerPrefs.GetInt ("levelConditions");
		PlayerPrefs.SetInt ("levelConditions", current_level);
		AudioListener.pause = false;
		SceneManager.LoadScene ("Main_Menu");


	}
	/// <summary>
	/// Performs the same storing, unpausing and menu load as btnmainmenu, but after a wait in
	/// scaled time.
	/// </summary>
	IEnumerator mainmenuadd(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		int current_level = PlayerPrefs.GetInt ("levelConditions");
		PlayerPrefs.SetInt ("levelConditions", current_level);
		AudioListener.pause = false;
		SceneManager.LoadScene ("Main_Menu");
	}

	/// <summary>
	/// Advances the level being played, e.g. "levelConditions" 4 becomes 5, resets the checkpoint
	/// and reloads build index 1; it does not call Endfuntion.
	/// </summary>
	public void next_level(){
		int current_level = PlayerPrefs.GetInt ("levelConditions");
			PlayerPrefs.SetInt ("levelConditions", current_level + 1);
		levelscompletlist = true;
		GameManager.instance.checkpt = 0;
		SceneManager.LoadScene (1);
	}
	/// <summary>
	/// levelscompletlist must be set before Endfuntion so that its guard passes, and Endfuntion
	/// must run before the increment so that it compares the level just played. Example: "Level" 5
	/// and "levelConditions" 5 become 6 and 6; replaying level 3 instead leaves "Level" at 5 and
	/// moves "levelConditions" to 4.
	/// </summary>
	public void skip_level(){
		levelscompletlist = true;

		Endfuntion ();
		int current_level = PlayerPrefs.GetInt ("levelConditions");
            PlayerPrefs.SetInt("levelConditions", current_level + 1);
		GameManager.instance.checkpt = 0;
		SceneManager.LoadScene (1);
		}
	/// <summary>
	/// Reloads build index 1 with the same level number and with the checkpoint and Scene reset to
	/// 0.
	/// </summary>
	public void replay_game(){
		GameManager.instance.checkpt = 0;
		GameManager.instance.Scene = 0;
		Time.timeScale = 1;
		AudioListener.pause = true;
		int current_level = PlayerPrefs.GetInt ("levelConditions");
		PlayerPrefs.SetInt ("levelConditions", current_level);
		SceneManager.LoadScene (1);


	}
	/// <summary>
	/// Unlocks the next level only when "Level" is between 1 and 76 and the level played equals the
	/// highest unlocked one, so replaying an earlier level unlocks nothing. At "Level" 76 it
	/// becomes 77, after which the range check blocks any further increments.
	/// </summary>
	public void Endfuntion()
	{
		if ((PlayerPrefs.GetInt ("Level") >= 1) && (PlayerPrefs.GetInt("Level") <= 76)  && levelscompletlist) {
			int level = PlayerPrefs.GetInt ("Level");
			if (PlayerPrefs.GetInt ("levelConditions") == PlayerPrefs.GetInt ("Level")) {
				PlayerPrefs.SetInt ("Level", level + 1);
			}

			levelscompletlist = false;

		}
	}
		

	public void heightcam(){
		// Scales the camera-height slider by 5, so a value of 0.4 gives 2.
		h = heightcamera.value * 5;
	}	
	/// <summary>
	/// Pointer-up handlers snap their slider back to 0 when the finger is lifted.
	/// </summary>
	public void steerpointerup(){
		steer.value= 0;
			}
	public void gaspointerup(){
		gascontrols.value= 0;
	}

	public void gaspointerup4(){
		fourwheelsliders.value= 0;
	}

	/// <summary>
	/// Toggles between modes 0 and 1, switching between the camera slider with camobjis and
	/// camobjis2. Mode 2 goes to 0 and shows only the slider.
	/// </summary>
	public void camera(){
		if (GameManager.instance.camMode == 0) {
			camslider.SetActive (false);
			camobjis2.SetActive (true);
			camobjis.SetActive(false);
			GameManager.instance.camMode = 1;
		} else if (GameManager.instance.camMode == 1) {
			camslider.SetActive (true);
			camobjis2.SetActive (false);
			camobjis.SetActive(true);
			GameManager.instance.camMode = 0;
		} else if (GameManager.instance.camMode == 2) {
			camslider.SetActive (true);
			GameManager.instance.camMode = 0;
		}
	}

	/// <summary>
	/// resume_game runs first and lays out the previously stored scheme; the lines below overwrite
	/// that layout, and setingchose is stored last so the next ScaleChangetoOne uses the steering
	/// wheel. slider and butons follow the same order for schemes 0 and 2.
	/// </summary>
	public  void steering(){
		resume_game ();
		gasslider.SetActive (false);
		steerslider.SetActive (false);
		geardriveoptn.SetActive (true);
		leftbtn.SetActive (false);
		rightbtn.SetActive (false);
		racebtn.SetActive (true);
		brakebtn.SetActive (true);
		handbrakis.SetActive (true);
		racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
		brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
		handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
		leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
		rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
		brakebtn.SetActive (true);
		handbrakis.SetActive (true);
		steeringoptn.SetActive (true);
		steeringoptn.transform.localScale = new Vector3 (1f,1f,1f);
		GameManager.instance.setingchose = 1;
	}
	public  void slider(){
		resume_game ();
		steerslider.SetActive (true);
		gasslider.SetActive (true);
		leftbtn.SetActive (false);
		rightbtn.SetActive (false);
		leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
		rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
		racebtn.SetActive (false);
		brakebtn.SetActive (false);
		handbrakis.SetActive (false);
		racebtn.transform.localScale = new Vector3 (0f,0f,0f);
		brakebtn.transform.localScale = new Vector3 (0f,0f,0f);
		handbrakis.transform.localScale = new Vector3 (0f,0f,0f);
		geardriveoptn.SetActive (false);
		steeringoptn.SetActive (false);
		steeringoptn.transform.localScale=new Vector3 (0f,0f,0f);
		GameManager.instance.setingchose = 0;
	}
	public void butons(){
		resume_game ();
		gasslider.SetActive (false);
		steerslider.SetActive (false);
		racebtn.SetActive (true);
		brakebtn.SetActive (true);
		handbrakis.SetActive (true);
		racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
		brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
		handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
		geardriveoptn.SetActive (true);
		steeringoptn.SetActive (false);
		steeringoptn.transform.localScale = new Vector3 (0f,0f,0f);
		leftbtn.transform.localScale = new Vector3 (1f,1.387489f,1f);
		rightbtn.transform.localScale = new Vector3 (1f,1.387489f,1f);
		leftbtn.SetActive (true);
		rightbtn.SetActive (true);
		GameManager.instance.setingchose = 2;
	}



	/// <summary>
	/// Toggles the lights of the current car (index carsno) and swaps the on and off icons to
	/// match.
	/// </summary>
	public void F_lightsBtn(){
			if (F_lightsChk) {
				frontlights [GameManager.instance.carsno].SetActive (false);
				frontlightsOn.SetActive (true);
				frontlightsOFF.SetActive (false);

				F_lightsChk = false;
			} else if (F_lightsChk == false) {
				frontlights [GameManager.instance.carsno].SetActive (true);
				F_lightsChk = true;
				frontlightsOn.SetActive (false);
				frontlightsOFF.SetActive (true);
			}
	}

	/// <summary>
	/// Step one of the start sequence: hiding the engine button reveals the seatbelt button, and
	/// pressing that button calls seatbelt, which brings up the controls.
	/// </summary>
	public void startengine(){
		enginebutton.SetActive (false);
		seatbeltbtn.SetActive (true);
		enginesound.SetActive (true);
	}

	public void seatbelt(){
		seatbeltbtn.SetActive (false);
		ScaleChangetoOne ();
		beltsound.SetActive (true);
	}

	/// <summary>
	/// Declining the continue offer swaps the continue dialog for the game-over dialog.
	/// </summary>
	public void NoWatchVideo(){
		watchvideotocontinueDialogue.SetActive (false);
		gameoverdialog.SetActive (true);
		Noadimage.SetActive (false);
	}

	public void watchvideo(){
		StartCoroutine (HasConnection ());
	}
	/// <summary>
	/// Treats any downloaded bytes from a web request as being online, and then resumes play the
	/// same way resume_game does, but also closes the continue dialog. With no bytes, or a request
	/// that has not finished, it shows Noadimage instead.
	/// </summary>
	IEnumerator HasConnection()
	{
		WWW www = new WWW ("http://www.google.com");
		yield return www;
		if (www.isDone)
		{
			if( www.bytesDownloaded > 0 )
			{
				ScaleChangetoOne ();
				Main_player.GetComponent<Rigidbody> ().isKinematic = false;

				Time.timeScale = 1;
				gameoverchk = true;
				levelcompltchk = true;
				timeoverchk = true;
				pausechk = true;
				watchvideotocontinueDialogue.SetActive (false);
				AudioListener.pause = false;
			}
			else if(www.bytesDownloaded == 0)
			{
				adNotReady ();
			}
		}
		else
		{
			adNotReady ();
		}
	}

	/// <summary>
	/// Shows Noadimage and schedules wait by name to hide it after 2 seconds of scaled time.
	/// </summary>
	void adNotReady(){
		Invoke("wait",2);
		Noadimage.SetActive (true);
	}

	public void wait()
	{
		Noadimage.SetActive (false);
	}



	/// <summary>
	/// First press (tirebtn 0, no transition pending) enters four-wheel mode: it forces camera mode
	/// 1, hides all drive controls, moves the car part and starts the 3-second tiresdelay. A press
	/// while tirebtn is 1 leaves the mode whatever okk is, and restarts the delay.
	/// </summary>
	public void tires() {

		if (tirebtn == 0 && okk <=0 ) {
			GameManager.instance.camMode = 1;
			GameManager.instance.cam = 1;
			camslider.SetActive (false);
			geardriveoptn.SetActive (false);
			steerslider.SetActive (false);
			gasslider.SetActive (false);
			leftbtn.SetActive (false);
			rightbtn.SetActive (false);
			racebtn.SetActive (false);
			brakebtn.SetActive (false);
			handbrakis.SetActive (false);
			steeringoptn.SetActive (false);
			steeringoptn.transform.localScale = new Vector3 (0f,0f,0f);
			racebtn.transform.localScale = new Vector3 (0f,0f,0f);
			brakebtn.transform.localScale = new Vector3 (0f,0f,0f);
			handbrakis.transform.localScale = new Vector3 (0f,0f,0f);
			leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
			rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
			okk = 1;
			// Moves the object at child 0 → child 4 of the car to local y 0.2 over 4 s. The 3 s
			// delay ends before the move does, so controls come back during its last second.
			iTween.MoveTo (Main_player.transform.GetChild(0).GetChild(4).gameObject, iTween.Hash ("y",0.2f,"islocal",true,"time",4f));

			StartCoroutine ("tiresdelay", 3.0f);
			tirebtn = 1;
		} else if (tirebtn == 1) {
			fourwheelslider.SetActive (false);
			iTween.MoveTo (Main_player.transform.GetChild(0).GetChild(4).gameObject, iTween.Hash ("y",0.7f,"islocal",true,"time",4f));
			okk = 1;
			// StopCoroutine with a string only stops coroutines started with a string, which is
			// why both StartCoroutine calls here use the name.
			StopCoroutine ("tiresdelay");
			StartCoroutine ("tiresdelay", 3.0f);
			tirebtn = 0;
		}
	}

	/// <summary>
	/// Clears okk to end the transition. If four-wheel mode is now off, it rebuilds the stored
	/// scheme's layout like ScaleChangetoOne, hides child 1 → child 0 of the car and returns the
	/// camera to mode 0; if the mode is still on, it shows the four-wheel slider.
	/// </summary>
	IEnumerator tiresdelay(float duration)
	{
		yield return new WaitForSeconds(duration);
		okk = 0;
		if (tirebtn == 0) {
			if (GameManager.instance.setingchose == 1 && tirebtn == 0) {
				fourwheelslider.SetActive (false);
				geardriveoptn.SetActive (true);
				steerslider.SetActive (false);
				gasslider.SetActive (false);
				leftbtn.SetActive (false);
				rightbtn.SetActive (false);
				brakebtn.SetActive (true);
				handbrakis.SetActive (true);
				steeringoptn.SetActive (true);
				steeringoptn.transform.localScale = new Vector3 (1f,1f,1f);
				leftbtn.transform.localScale = new Vector3 (0f ,0f, 0f);
				rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
				racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
				brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
				handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
			} else if (GameManager.instance.setingchose == 2 && tirebtn == 0) {
				fourwheelslider.SetActive (false);
				geardriveoptn.SetActive (true);
				steerslider.SetActive (false);
				gasslider.SetActive (false);
				steeringoptn.SetActive (false);
				leftbtn.SetActive (true);
				rightbtn.SetActive (true);
				brakebtn.SetActive (true);
				handbrakis.SetActive (true);
				steeringoptn.transform.localScale = new Vector3 (0f,0f,0f);
				racebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
				brakebtn.transform.localScale = new Vector3 (0.7200929f,0.7200929f,0.7200929f);
				handbrakis.transform.localScale = new Vector3 (1f,1f,1f);
				leftbtn.transform.localScale = new Vector3 (1f ,1.387489f, 1f);
				rightbtn.transform.localScale = new Vector3 (1f,1.387489f,1f);
			} else if (GameManager.instance.setingchose == 0 && tirebtn == 0) {
				fourwheelslider.SetActive (false);
				steerslider.SetActive (true);
				gasslider.SetActive (true);
				geardriveoptn.SetActive (false);
				steeringoptn.SetActive (false);
				leftbtn.SetActive (false);
				rightbtn.SetActive (false);
				racebtn.SetActive (false);
				brakebtn.SetActive (false);
				handbrakis.SetActive (false);
				racebtn.transform.localScale = new Vector3 (0f,0f,0f);
				brakebtn.transform.localScale = new Vector3 (0f,0f,0f);
				handbrakis.transform.localScale = new Vector3 (0f,0f,0f);
				leftbtn.transform.localScale = new Vector3 (0f,0f,0f);
				rightbtn.transform.localScale = new Vector3 (0f,0f,0f);
			}
			Main_player.transform.GetChild (1).GetChild (0).gameObject.SetActive (false);
			GameManager.instance.camMode = 0;
			camslider.SetActive (true);
			GameManager.instance.cam = 0;
		}
			if (tirebtn == 1) {
				fourwheelslider.SetActive (true);
			}


	}
}
