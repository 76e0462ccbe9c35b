/*
 * Controls the player's car. The sprite is chosen from the HorizontalScrollSnap screen selected at
 * start. Each physics step clamps the car inside a fixed box, shows edge sparks, and moves it
 * sideways by tilt plus keyboard input scaled by speed. Short timed effects hide the enemy blast,
 * the popup text and the booster bars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System.Collections;

public class PlayerController : MonoBehaviour {

	public static PlayerController instance;
	
	private int count;
	private int endCount;
	
	private AudioSource carSound;
	
	public float speed;
	[SerializeField]
	private GameObject boosterBlastEnemy;
	
	[SerializeField]
	private GameObject sparkLeft;
	[SerializeField]
	private GameObject sparkRight;
	[SerializeField]
	private GameObject brack;
	[SerializeField]
	private GameObject accelerator;
	public GameObject progressBarRight;
	public GameObject progressBarFrameRight;
	
	public GameObject progressBarLeft;
	public GameObject progressBarFrameLeft;
	
	public GameObject RingEffect;
	public GameObject boosterEffect;
	
	public bool leftSparkStatus=true;
	public bool rightSparkStatus=true;
	
	private float spikeSpeedStore;
	
	private Vector3 movement;
	
	public Sprite[] Playercars;
	
	[SerializeField]
	public Text txtPopUp;
	
	public bool explo;
	
	
	
	/// <summary>
	/// instance is set here, not in Awake. Screens 0 to 3 pick the matching Playercars sprite, and
	/// any other value keeps the existing sprite.
	/// </summary>
	void Start () {
		if (instance == null) {
			instance = this;
		}
		
		// GameController checks isAlive before it changes the car sound volume.
		DestroyOnContact.isAlive=true;

		carSound = GetComponent<AudioSource>();
		
		if(HorizontalScrollSnap.instance._currentScreen==0){
			
			GetComponent<SpriteRenderer>().sprite=Playercars[0];
			
		}else if(HorizontalScrollSnap.instance._currentScreen==1){
			
			GetComponent<SpriteRenderer>().sprite=Playercars[1];
			
		}else if(HorizontalScrollSnap.instance._currentScreen==2){
			
			GetComponent<SpriteRenderer>().sprite=Playercars[2];
			
		}else if(HorizontalScrollSnap.instance._currentScreen==3){
			
			GetComponent<SpriteRenderer>().sprite=Playercars[3];
		}

	}
	
	void Update () {
	
		
		// explo is a one-shot flag, cleared in the same frame. The blast object is shown for 0.3
		// s.
		if(explo==true){
			
			explo=false;
			boosterBlastEnemy.SetActive(true);
			StartCoroutine(waitToFalse());
		}
		
	}
	
	

	
	/// <summary>
	/// After 8 s, both bar fills are reset to full and the bars, frames, ring and booster effects
	/// are hidden.
	/// </summary>
	IEnumerator StopPowerBooster () {
		yield return new WaitForSeconds(8);
		
		ProgressBar.instance.progressBarImgs[0].fillAmount=1;
		ProgressBar.instance.progressBarImgs[1].fillAmount=1;
		
		progressBarLeft.SetActive(false);
		progressBarFrameLeft.SetActive(false);
		
		progressBarRight.SetActive(false);
		progressBarFrameRight.SetActive(false);
		
		RingEffect.SetActive(false);
		boosterEffect.SetActive(false);
		
	}
	
	IEnumerator waitToFalse () {
		yield return new WaitForSeconds(.3f);
		boosterBlastEnemy.SetActive(false);
	}
	
	/// <summary>
	/// Shows the text for 0.5 s.
	/// </summary>
	public void popupText(string txtval){
		
		txtPopUp.gameObject.SetActive(true);
		txtPopUp.text=txtval;
		StartCoroutine("waitToFalseText");
	}
	
	IEnumerator waitToFalseText(){
		
		yield return new WaitForSeconds(.5f);
		
		txtPopUp.gameObject.SetActive(false);
		
	}
	
	
	void FixedUpdate  () {
		
		
		// Keeps the car inside x -5.1 to 5.1 and y -6 to -2.
		Vector3 pos = transform.position;
		pos.y = Mathf.Clamp(pos.y, -6f, -2f);

		pos.x = Mathf.Clamp(pos.x,-5.1f, 5.1f);
		transform.position = pos;
		
		// Sparks show only against a wall while the collider is enabled and the road is scrolling.
		// They stay off during crash recovery and while stopped.
		if(transform.position.x<=-5.1f && GetComponent<EdgeCollider2D>().enabled==true && scroll.instance.Scrollingspeed>0){
			sparkLeft.SetActive(true);
		}else if(transform.position.x>=5.1f && GetComponent<EdgeCollider2D>().enabled==true && scroll.instance.Scrollingspeed>0){
			sparkRight.SetActive(true);
		}else{
			
			sparkLeft.SetActive(false);
			sparkRight.SetActive(false);
		}
		
		
		float vXtilt = Input.acceleration.x;
		float vKeyboard = Input.GetAxis("Horizontal");
		// Tilt and keyboard input are summed and then clamped to ±0.4. Example: tilt 0.3 plus key
		// 1 gives 1.3, which becomes 0.4, so the move is 0.4 × deltaTime × speed. After a crash,
		// speed is 0 and the car can't steer.
		float vXmov = vXtilt + vKeyboard;
		
		
		if (vXmov < -0.4f) { 
			vXmov = -0.4f;
		}else if (vXmov > 0.4f) {
			vXmov = 0.4f;
		}
		
		movement = new Vector2(vXmov,0);
		
		
		transform.Translate(movement * Time.deltaTime * speed);
		
		
		
		
	}
	
}
