/*
 * Runs one level's session and its menus. Start freezes time, reads saved totals and settings from
 * PlayerPrefs, spawns the level's checkpoints and starts a 3-2-1-Go countdown that runs on real
 * time and then sets timeScale back to 1. Update routes the Escape key to the topmost open
 * overlay, else to pause or resume, and applies the saved mute flag to the Timer's sounds each
 * frame. A crash hides the player for two seconds and then restores it. The save-me flow trades
 * gold coins for ten seconds each, and levelComplete shows the results, pays rewards and saves
 * scores through GameOverWait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;

public class GameController : MonoBehaviour {
	
	/// <summary>
	/// Only the first GameController to wake sets this, and later instances leave it as it is.
	/// </summary>
	public static GameController instance;

	[HideInInspector]
	public bool gameOver;
	public Animator PausePanelAnim;
	public Animator saveInstruction;
	private PlayerController playerController;
	public GameObject playbtn;
	public GameObject overtakeTextForAnim;
	public GameObject saveMePanel;
	public GameObject noGoldCoinPanel;
	public Toggle btnMusic;
	public Toggle btnMute;
	public Text txtScore;
	public Text txtTilt;
	private int highScore;
	private int totalScore;
	public int score;
	[HideInInspector]
	public bool desktop;
	public float spawnWait;
	public float wait_Time=0.6f;

	[SerializeField]
	private GameObject timeUp_Img;
	[SerializeField]
	private GameObject missionComplete_Img;
	[SerializeField]
	private GameObject firstTime_Inst_Panel;
	[SerializeField]
	private GameObject buyCarPanel;
	[SerializeField]
	private GameObject setting_Btn;
	[SerializeField]
	private GameObject music_Btn; 
	[SerializeField]
	private GameObject mute_Btn;
	[SerializeField]
	private GameObject boosterPanel;
	[SerializeField]
	private GameObject slider_GoldCoin;
	[SerializeField]
	private GameObject NoGoldInstruction;

	[SerializeField]
	private Image levelComplete_timeUp_Or_MissionComplete_Img;
	[SerializeField]
	private Image sell_Cars;

	[SerializeField]
	private Text levelComplete_TxtScore;
	[SerializeField]
	private Text level_No;
	[SerializeField]
	private Text FirstTime_Ins_Txt;
	[SerializeField]
	private Text Count_Txt;
	[SerializeField]
	private Text goldProgressVal;
	[SerializeField]
	private Text goldSecondTxt;
	[SerializeField]
	private Text msnDollartxt;
	[SerializeField]
	private Text  msnGoldtxt;
	[SerializeField]
	private Text TotalDollartxt;
	[SerializeField]
	private Text TotalGoldtxt;
	[SerializeField]
	private Text HighScoretxt;
	
	[SerializeField]
	private AnimationClip counteranim;
	[SerializeField]
	private Sprite[] car_Sell;
	[SerializeField]
	private Slider goldCoinSLider;

	public int totalGoldCoin;
	public int totalDoller;

	public Button acceleratorBtn;

	private bool deviceAndroid;
	/// <summary>
	/// True while the pause panel is down. Escape reads it to choose between PausePanel and
	/// ResumeGame.
	/// </summary>
	private bool pauseFlag;

	private bool EscBool;
	[HideInInspector]
	public bool oneway=true;
	private int counter=3;

	/// <summary>
	/// 1 means the settings buttons are collapsed and 2 means expanded. Setting_Btn_Anim flips it,
	/// and resuming with Escape while the music button shows resets it to 1.
	/// </summary>
	public int count_S;

	void Awake (){
		if(instance == null){
			instance = this;
		}
		
	}
	
	/// <summary>
	/// Time is frozen first so nothing moves during the countdown. WaitForSeconds runs on scaled
	/// time, so firstGameRoutine stalls until CounterStart restores timeScale. It runs only while
	/// "firstGame" is 0, and GameOverWait sets that key to 1.
	/// </summary>
	void Start (){
		Time.timeScale = 0f;
		StartCoroutine("CounterStart");
		if (PlayerPrefs.GetInt ("firstGame") == 0) StartCoroutine("firstGameRoutine");
		// Silences the music source on MyUnitySingleton during play; pausing and the results
		// screen raise it to 0.5.
		MyUnitySingleton.Instance.GetComponent<AudioSource>().volume=0;
		count_S=1;
		timeUp_Img.SetActive(false);
		missionComplete_Img.SetActive(false);
		scroll.instance.carSound.enabled=true;

		// Each Tempcheckpoints entry is cloned at its own position and rotation.
		for (int i = 0; i < LevelManager.instance.Tempcheckpoints.Length; i++) {
			Instantiate(LevelManager.instance.Tempcheckpoints[i],LevelManager.instance.Tempcheckpoints[i].transform.position,LevelManager.instance.Tempcheckpoints[i].transform.rotation);
		}
		totalDoller = PlayerPrefs.GetInt ("totalDollar");
		totalGoldCoin = PlayerPrefs.GetInt ("totalGold");
		
		if (PlayerPrefs.GetInt ("isMuted") == 1) {
			btnMute.isOn = true;
		}else {
			btnMute.isOn = false;
		}
		
		if (PlayerPrefs.GetInt ("isMusicMuted") == 1) {
			btnMusic.isOn = true;
		}else {
			btnMusic.isOn = false;
		}
		
		Screen.sleepTimeout =  SleepTimeout.NeverSleep;
		

		highScore = PlayerPrefs.GetInt ("highScore");
		totalScore = PlayerPrefs.GetInt ("totalScore");
		
		GameObject playerGo = GameObject.FindWithTag("Player");
		if(playerGo != null)
		{
			playerController = playerGo.GetComponent<PlayerController>();
		}
		if(playerController == null)
		{
			Debug.Log("Cannot find 'PlayerController' script");
		}
		// WP8 sets desktop false and Android sets deviceAndroid true, leaving desktop at its
		// default. Every other platform sets desktop true.
		if (Application.platform == RuntimePlatform.WP8Player) {
			desktop=false;
		}
		else if (Application.platform == RuntimePlatform.Android) {
			deviceAndroid=true;
		}else {
			desktop=true;
		}
		score = 0;
		UpdateScore ();
	}


	void Update (){
		
		// The value must be at least 1 before it is shown. The "#" format turns 0 into an empty
		// string, and int.Parse on that text would throw. Example: a value of 3 shows "3" coins
		// and "30" seconds.
		if(slider_GoldCoin.activeSelf && Mathf.Abs(goldCoinSLider.value)>.99){
		goldProgressVal.text =Mathf.Abs (goldCoinSLider.value).ToString("#");
			goldSecondTxt.text=(int.Parse(goldProgressVal.text)*10).ToString();
			Debug.Log("d"+goldSecondTxt.text+"  "+goldProgressVal.text+" "+goldCoinSLider.value);
		}
		
		
		// EscBool is set on entry and each branch clears it, the pause branch too, since PausePanel
		// does nothing while the countdown shows. Open overlays are closed before pause is
		// considered, in this order.
		if(Input.GetKeyDown(KeyCode.Escape)&&EscBool==false){
			EscBool=true;
			if(firstTime_Inst_Panel.activeSelf){
				firstTime_Inst_Panel.SetActive(false);
				EscBool=false;
			}else if(saveMePanel.activeSelf){
				nogoldCoinGameover();
				EscBool=false;
			}else if(Timer.instance.levelCompletePanel.activeSelf){
				Application.LoadLevel("menu");
				EscBool=false;
				Time.timeScale=1f;
			}else if(buyCarPanel.activeSelf){
				buyCarPanel.SetActive(false);
				EscBool=false;
			}else if(boosterPanel.activeSelf){
				boosterPanel.SetActive(false);
				EscBool=false;
			}else if(pauseFlag==false){
				PausePanel();
				Time.timeScale=0f;
				EscBool=false;
			}else if(pauseFlag==true){
				ResumeGame();
				if(music_Btn.activeSelf==true){
					setting_Btn.GetComponent<Animator>().Play("setting_Btn_Return");
					music_Btn.GetComponent<Animator>().Play("Music_Btn_Return");
					mute_Btn.GetComponent<Animator>().Play("Mute_Btn_Return");
					count_S=1;	
				}
			}

		}
		
		
		// Re-read every frame, so a change written by ToggleMute takes effect on the next frame.
		if(PlayerPrefs.GetInt ("isMuted") == 1){
			Timer.instance.TimerSound.mute=true;
			Timer.instance.carSound.mute=true;
		}else{
			Timer.instance.TimerSound.mute=false;
			Timer.instance.carSound.mute=false;
		}
		
	}

	/// <summary>
	/// Adds one coin to the amount to spend. Unity's Slider clamps the value to maxValue, which
	/// saveMe sets to totalGoldCoin.
	/// </summary>
	public void proIncrement(){
		if(!(goldCoinSLider.value>goldCoinSLider.maxValue))
			goldCoinSLider.value++;
		
	}
	/// <summary>
	/// Removes one coin and floors the value at 0.
	/// </summary>
	public void proDecrement(){
		if(!(goldCoinSLider.value<=0))
			goldCoinSLider.value--;
		else
			goldCoinSLider.value=0;
	}
	
	/// <summary>
	/// Does nothing while the countdown text or the instruction panel is visible. It silences the
	/// timer, and the car sound only while DestroyOnContact.isAlive is true. It raises the music
	/// source to 0.5 unless music is muted.
	/// </summary>
	public void PausePanel (){
		if(Count_Txt.gameObject.activeSelf==false && firstTime_Inst_Panel.activeSelf==false){
			pauseFlag=true;
			EscBool=false;
			if(PlayerPrefs.GetInt("isMuted")!=1){
				ButtonSound.Instance.GetComponent<AudioSource>().Play();
			}
			
			Timer.instance.TimerSound.volume = 0;

			if(DestroyOnContact.isAlive==true){
				scroll.instance.carSound.volume=0;
			}
		
			if(PlayerPrefs.GetInt ("isMusicMuted") == 0){
				MyUnitySingleton.Instance.GetComponent<AudioSource>().volume=0.5f;
			}
			
			
			PausePanelAnim.Play("DownPausePanelAnim");
			playbtn.SetActive(true);
			Time.timeScale = 0f;
		}
	}
	
	
	/// <summary>
	/// Leaves timeScale at 0: the countdown that CounterStart runs sets it to 1 when it ends. The
	/// car sound is restored only when sound isn't muted and the player is alive.
	/// </summary>
	public void ResumeGame (){
		wait_Time=0.65f;
		StartCoroutine("CounterStart");
		pauseFlag=false;
		EscBool=false;
		Timer.instance.TimerSound.volume = 1;
		if(PlayerPrefs.GetInt("isMuted")!=1){
			ButtonSound.Instance.GetComponent<AudioSource>().Play();
			
			
			if(DestroyOnContact.isAlive==true){
				scroll.instance.carSound.volume=1;
			}
		}
		
		MyUnitySingleton.Instance.GetComponent<AudioSource>().volume=0;
		PausePanelAnim.Play("UpPausePanelAnim");
		playbtn.SetActive(false);
	}
	
	/// <summary>
	/// Writes the flag only when the toggle disagrees with the stored value, so repeated calls with
	/// the same toggle state change nothing. Unmuting also sets the music source back to 0.5.
	/// </summary>
	public void ToggleMuteMusic (){
		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		
		if (PlayerPrefs.GetInt ("isMusicMuted") == 0) {
			if (btnMusic.isOn == true) {
				PlayerPrefs.SetInt("isMusicMuted",1);
			}
		}else {
			if (btnMusic.isOn == false) {
				PlayerPrefs.SetInt("isMusicMuted",0);
				MyUnitySingleton.Instance.GetComponent<AudioSource>().volume=0.5f;
			}
		}
	}
	/// <summary>
	/// Only stores the flag. Update applies it to the Timer sounds each frame.
	/// </summary>
	public void ToggleMute (){
		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		
		if (PlayerPrefs.GetInt ("isMuted") == 0) {
			if (btnMute.isOn == true) {
				PlayerPrefs.SetInt("isMuted",1);
			}
		}else {
			if (btnMute.isOn == false) {
				PlayerPrefs.SetInt("isMuted",0);
				
			}
		}
	}
	
	/// <summary>
	/// timeScale is restored before GameOverWait starts. Its 0.1 s scaled wait can then elapse, and
	/// the score is saved immediately at its start.
	/// </summary>
	public void menu(){
		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		SceneManager.LoadScene("Menu");
		Time.timeScale = 1f;
		StartCoroutine(GameOverWait());
	}
	
	/// <summary>
	/// Reloads the active scene by build index, after asking InterstitialAdForNextLevel to show an
	/// ad.
	/// </summary>
	public void RestartGame(){
		InterstitialAdForNextLevel.instance.ShowInterstitial(0);
		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		Time.timeScale = 1f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		if(PlayerPrefs.GetInt("isMuted")!=1){
			ButtonSound.Instance.GetComponent<AudioSource>().Play();
			MyUnitySingleton.Instance.GetComponent<AudioSource>().volume=0;
			
			if(DestroyOnContact.isAlive==true){
				scroll.instance.carSound.volume=1;
			}
		}
	}
	/// <summary>
	/// Stops scrolling and zeroes the speed needle. It hides the player and disables its collider
	/// so the same hit can't repeat. Throttle mode 0 stops scroll's AutoSpeed coroutine, and
	/// otherwise the accelerator button is hidden and buttonHeld cleared. restartAfterDestroy
	/// reverses these after two seconds.
	/// </summary>
	public void CarEnemyCollision () {
		
		CameraShake.camInstance.Shake(0.1f, 0.1f);
		
		scroll.instance.Scrollingspeed=0;
		scroll.instance.speedPointer.transform.rotation= Quaternion.Euler(0,0,0);
		scroll.instance.spikedirectionstatus=true;
		
		if(PlayerPrefs.GetInt("throttle")==0){
			
			scroll.instance.StopCoroutine("AutoSpeed");
			
		}else{
			
			scroll.instance.Accelerator.SetActive(false);
			scroll.instance.buttonHeld=false;
			
		}
		
		PlayerController.instance.GetComponent<SpriteRenderer>().enabled=false;
		PlayerController.instance.GetComponent<EdgeCollider2D>().enabled=false;
		// playerController comes from the tag lookup in Start and is null if no object tagged
		// "Player" was found.
		playerController.speed=0;
		
		
		StartCoroutine("restartAfterDestroy");
	}
	
	/// <summary>
	/// Closes a hint shown by FirstTime_Instruction and unfreezes time, which that routine set to
	/// 0.
	/// </summary>
	public void firstTime_Inst_Off () {
		firstTime_Inst_Panel.SetActive(false);
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Works in stages across presses. The first press opens the coin slider, capped at
	/// totalGoldCoin, or the no-gold notice if the player has no coins. A press with the slider
	/// open spends the chosen coins, and a value of 0 ends the game. A press with the notice open
	/// ends the game.
	/// </summary>
	public void saveMe () {
		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		
		if(slider_GoldCoin.activeSelf==true){
			if(goldCoinSLider.value>0){
				slider_GoldCoin.SetActive(false);
				StartCoroutine("CounterStart");
				// The cast truncates the slider value. Example: a value of 4 removes 4 coins and
				// adds 40 seconds to Timer.instance.time.
				totalGoldCoin -= (int) goldCoinSLider.value;
				PlayerPrefs.SetInt("totalGold",totalGoldCoin);
				Debug.Log("totalgold is:- "+totalGoldCoin+"  "+PlayerPrefs.GetInt("totalGold"));
				saveMePanel.SetActive(false);
				Timer.instance.time+=goldCoinSLider.value*10;
				// The countdown started above restores timeScale, so the run continues with the
				// added time.
				scroll.instance.carSound.enabled=true;
				MyUnitySingleton.Instance.GetComponent<AudioSource>().volume=0;
				
				Timer.instance.lessTenStatus=true;
				Timer.instance.greaterTenStatus=true;
			}else{
				nogoldCoinGameover();
			}
			
		}else if (NoGoldInstruction.activeSelf==true){
			saveMePanel.SetActive(false);
			nogoldCoinGameover();
		}else	if(totalGoldCoin>0){
			saveInstruction.gameObject.SetActive(false);
			ProgressBar.instance.progressBarImgs[3].gameObject.SetActive(false);
			goldCoinSLider.maxValue=totalGoldCoin;
			slider_GoldCoin.SetActive(true);
		}else{
			saveInstruction.gameObject.SetActive(false);
			ProgressBar.instance.progressBarImgs[3].gameObject.SetActive(false);
			NoGoldInstruction.SetActive(true);
		}
	}

	/// <summary>
	/// Marks the run as lost, so levelComplete shows the time-up result.
	/// </summary>
	public void nogoldCoinGameover(){
		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		gameOver=true;
		levelComplete();
	}
	
	/// <summary>
	/// Adds points and refreshes the on-screen score.
	/// </summary>
	public void AddScore (int newScoreValue){
		score += newScoreValue;
		UpdateScore ();
	}
	
	void UpdateScore (){
		txtScore.text = score.ToString ();
	}
	
	public void levelScreen () {
		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		Application.LoadLevel("levelScreen");
		Time.timeScale = 1f;
		
	}


	/// <summary>
	/// Alternates between expanding and collapsing the music and mute buttons. The first expansion
	/// activates them, and later ones replay their open animations.
	/// </summary>
	public void Setting_Btn_Anim(){

		ButtonSound.Instance.GetComponent<AudioSource>().Play();
		
		if(count_S==1){
			
			setting_Btn.GetComponent<Animator>().Play("setting_Btn");
			
			if(music_Btn.activeSelf==false){
				
				music_Btn.SetActive(true);
				mute_Btn.SetActive(true);
			}else{
				
				music_Btn.GetComponent<Animator>().Play("Music_Btn");
				mute_Btn.GetComponent<Animator>().Play("Mute_Btn");
				
			}
			
			count_S=2;
		}else{
			
			count_S=1;
			
			setting_Btn.GetComponent<Animator>().Play("setting_Btn_Return");
			music_Btn.GetComponent<Animator>().Play("Music_Btn_Return");
			mute_Btn.GetComponent<Animator>().Play("Mute_Btn_Return");
			
		}
		
	}

	/// <summary>
	/// timeScale must be set back to 1 before leaving, because the results screen froze it.
	/// </summary>
	public void car_sell_OkBtn () {
		
		Time.timeScale = 1f;
		Application.LoadLevel("menu");
		
	}

	/// <summary>
	/// Closes the car offer, and the booster panel as well if it is open.
	/// </summary>
	public void car_sell_Cancel () {
		buyCarPanel.SetActive(false);
		
		if(boosterPanel.activeSelf==true){
			boosterPanel.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// GameOverWait saves the score and freezes time 0.1 s later. With gameOver true, the mission
	/// rewards show "-" and only the stored totals are displayed. Otherwise the next level is
	/// unlocked and dollars, and possibly gold, are added and saved.
	/// </summary>
	public void levelComplete () {
		StartCoroutine(GameOverWait());
		Timer.instance.TimerSound.Stop();
		
		levelComplete_TxtScore.text = score.ToString();
		
		level_No.text = LevelManager.instance.LoadedLevelNumber.ToString();
		
		Timer.instance.levelCompletePanel.SetActive(true);
		
		if(PlayerPrefs.GetInt("isMuted")!=1){
			MyUnitySingleton.Instance.GetComponent<AudioSource>().volume=0.5f;
		}
		
		scroll.instance.carSound.enabled=false;
		
		if(gameOver==true){
			msnDollartxt.text="-";
			msnGoldtxt.text="-";
			
			TotalDollartxt.text=totalDoller.ToString();
			TotalGoldtxt.text=totalGoldCoin.ToString();
			HighScoretxt.text=highScore.ToString();

			timeUp_Img.SetActive(true);
		}else{
			missionComplete_Img.SetActive(true);

			UnlockLevels.instance.UnlockNextLevel();
			// levelFinished counts finishes of this level: 0 becomes 1, 1 becomes 2, and 2 stays
			// 2. A first finish pays tempDolar, and each later one pays tempNewDollar.
			if(PlayerPrefs.GetInt("levelFinished"+LevelManager.instance.LoadedLevelNumber)==0){
				PlayerPrefs.SetInt("levelFinished"+LevelManager.instance.LoadedLevelNumber,1);
			}else if(PlayerPrefs.GetInt("levelFinished"+LevelManager.instance.LoadedLevelNumber)==1){
				PlayerPrefs.SetInt("levelFinished"+LevelManager.instance.LoadedLevelNumber,2);
			}
			
			if(PlayerPrefs.GetInt("levelFinished"+LevelManager.instance.LoadedLevelNumber)==1){
				totalDoller+= LevelManager.instance.tempDolar;
				PlayerPrefs.SetInt("totalDollar",totalDoller);
			}else{
				totalDoller+= LevelManager.instance.tempNewDollar;
				PlayerPrefs.SetInt("totalDollar",totalDoller);
			}
			// Gold is paid on every finish with at least tempbeforeSecond left on the timer.
			// getGoldCoin only counts up to 2 and does not limit the payout.
			if( Timer.instance.time>=LevelManager.instance.tempbeforeSecond) {
				if(PlayerPrefs.GetInt("getGoldCoin"+LevelManager.instance.LoadedLevelNumber)==0){
					PlayerPrefs.SetInt("getGoldCoin"+LevelManager.instance.LoadedLevelNumber,1);
				}else if(PlayerPrefs.GetInt("getGoldCoin"+LevelManager.instance.LoadedLevelNumber)==1){
					PlayerPrefs.SetInt("getGoldCoin"+LevelManager.instance.LoadedLevelNumber,2);
				}
				totalGoldCoin += LevelManager.instance.tempGold;
				PlayerPrefs.SetInt("totalGold",totalGoldCoin);
				msnGoldtxt.text=LevelManager.instance.tempGold.ToString();
			}
			
			
			// Car offers appear at levels 12, 23 and 34. Each appears only once, through its
			// car*MSG flag, and only while the matching car key isn't 1.
			if(LevelManager.instance.LoadedLevelNumber==12 && PlayerPrefs.GetInt("car1MSG")==0 && PlayerPrefs.GetInt("car1")!=1){
				
				buyCarPanel.SetActive(true);
				
				sell_Cars.sprite=car_Sell[0];
				
				PlayerPrefs.SetInt("car1MSG",1);
			}
			
			if(LevelManager.instance.LoadedLevelNumber==23 && PlayerPrefs.GetInt("car2MSG")==0 && PlayerPrefs.GetInt("car2")!=1){
				
				buyCarPanel.SetActive(true);
				
				sell_Cars.sprite=car_Sell[1];
				
				PlayerPrefs.SetInt("car2MSG",1);
				
			}
			
			if(LevelManager.instance.LoadedLevelNumber==34 && PlayerPrefs.GetInt("car3MSG")==0 && PlayerPrefs.GetInt("car3")!=1){
				
				buyCarPanel.SetActive(true);
				
				sell_Cars.sprite=car_Sell[2];
				
				PlayerPrefs.SetInt("car3MSG",1);
				
			}
			
			// The booster panel shows once, after level 35.
			if(LevelManager.instance.LoadedLevelNumber==35 && PlayerPrefs.GetInt("boosterState")==0){
				
				boosterPanel.SetActive(true);
				
				PlayerPrefs.SetInt("boosterState",1);
				
			}
			
			
			msnDollartxt.text=missionInstruction.instance.textForDolar;
			TotalDollartxt.text=totalDoller.ToString();
			TotalGoldtxt.text=totalGoldCoin.ToString();
			HighScoretxt.text=highScore.ToString();
		}
		
	}

	/// <summary>
	/// Saves lastScore, adds the score to totalScore, marks the first game as played and raises
	/// highScore if it was beaten. The wait that follows uses scaled time, so it can't finish while
	/// timeScale is 0.
	/// </summary>
	IEnumerator GameOverWait(){
		
		
		PlayerPrefs.SetInt ("lastScore", score);
		PlayerPrefs.SetInt ("totalScore", totalScore + score);
		PlayerPrefs.SetInt ("firstGame", 1);
		if (score > highScore) {
			highScore = score;
			PlayerPrefs.SetInt("highScore",highScore);
		}
		
		yield return new WaitForSeconds(.1f);
		Time.timeScale = 0f;
	}
	
	/// <summary>
	/// Both waits use scaled time. The player reappears blinking with its collider enabled, and
	/// plays the idle animation two seconds later.
	/// </summary>
	IEnumerator restartAfterDestroy () {
		yield return new WaitForSeconds(2);
		
		if(PlayerPrefs.GetInt("throttle")==0){
			scroll.instance.StartCoroutine("AutoSpeed");
		}else{
			scroll.instance.Accelerator.SetActive(true);
		}
		
		PlayerController.instance.GetComponent<SpriteRenderer>().enabled=true;
		PlayerController.instance.GetComponent<Animator>().Play("blinkingPlayer");
		PlayerController.instance.GetComponent<EdgeCollider2D>().enabled=true;
		scroll.instance.spikedirectionstatus=false;

		yield return new WaitForSeconds(2);
		PlayerController.instance.GetComponent<Animator>().Play("IdlePlayer");
	}
	
	/// <summary>
	/// Shows and clears the tilt hint three times, with equal on and off intervals.
	/// </summary>
	IEnumerator firstGameRoutine () {
		int t=0;
		while(t<3){
			txtTilt.text = "<- Tilt ->";
			yield return new WaitForSeconds (1.8f/3.24f);
			txtTilt.text = string.Empty;
			yield return new WaitForSeconds (1.8f/3.24f);
			t++;
		}
	}
	
	/// <summary>
	/// After 1.5 s in throttle mode 1, the accelerate hint appears once. Each hint freezes time
	/// until firstTime_Inst_Off closes it.
	/// </summary>
	IEnumerator FirstTime_Instruction () {
		yield return new WaitForSeconds (1.5f);
		
		if(PlayerPrefs.GetInt("throttle")==1 && PlayerPrefs.GetInt("Accelerate_Instruction")==0){
			firstTime_Inst_Panel.SetActive(true);	
			FirstTime_Ins_Txt.text="Touch SCREEN To Accelerate";
			Debug.Log("ok2");
			PlayerPrefs.SetInt("Accelerate_Instruction",1);
			Time.timeScale=0;
			
		}
		
		// If the accelerate hint just opened, the overtake hint waits for a later run of this
		// routine. CounterStart starts that run after each countdown.
		if(firstTime_Inst_Panel.activeSelf==false){
			
			yield return new WaitForSeconds (2f);
			
			if(PlayerPrefs.GetInt("overtake_Instruction")==0){
				
				firstTime_Inst_Panel.SetActive(true);	
				FirstTime_Ins_Txt.text="If Your Speed Is Above 80Km\nYou Can Get EXTRA BONUS/TIME By <color=green> Overtaking(NEAR-MISS)</color> Other  car";
				PlayerPrefs.SetInt("overtake_Instruction",1);
				Time.timeScale=0;
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Each step lasts 0.6 s of real time, so the count advances while timeScale is 0 and takes
	/// about 2.4 s in all. The animator runs only for "Go !!". Start, ResumeGame and saveMe all use
	/// this routine to restart time.
	/// </summary>
	IEnumerator CounterStart () {
		
		Count_Txt.GetComponent<Animator>().enabled=false;
		Count_Txt.gameObject.SetActive(true);
		Count_Txt.text="3";
		yield return StartCoroutine("waitToPlay");
		
		Count_Txt.text="2";
		yield return StartCoroutine("waitToPlay");
		
		Count_Txt.text="1";
		yield return StartCoroutine("waitToPlay");
		
		Count_Txt.GetComponent<Animator>().enabled=true;
		Count_Txt.text="Go !!";
		yield return StartCoroutine("waitToPlay");
		
		Count_Txt.gameObject.SetActive(false);
		Time.timeScale = 1f;
		StartCoroutine("FirstTime_Instruction");
	}
	
	/// <summary>
	/// Polls realtimeSinceStartup instead of WaitForSeconds, which would never finish while
	/// timeScale is 0.
	/// </summary>
	IEnumerator waitToPlay () {
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + 0.6f)
		{
			yield return 0;
		}
		
	}
	

}
