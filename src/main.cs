/*
 * Runs one round of a VR ski jump: a gaze-held start button spends a heart, a countdown launches
 * the ride, speed builds on the ramp, gazing at "hit" targets adds speed, and the landing turns
 * the penguin's z position into a score and money. Update is the hub: it casts a ray through the
 * aim object's screen point, fills ring sprites while the gaze is held for 1.5 seconds, and moves
 * through timed phases measured from Time.time stamps. Other scripts call setTIme, jumpMotion,
 * JumpFail, HitOk and userAddForce to report ramp events. Coroutines post forms to a ranking
 * server and copy hearts, coins and the top-ten list into the saved options at _Udid.ac.
 * isServerLoading blocks the start and pay buttons while a request is pending.
 */
using UnityEngine;
using System.Collections;
public class main : MonoBehaviour
{
	/// <summary>
	/// isServerLoading is raised and cleared by LoadingAdd and LoadingDelete around each request;
	/// isUseHeartOK holds back the final "GO!" step of the countdown until the server confirms a
	/// heart was spent.
	/// </summary>
	private bool isServerConnect = false, isServerLoading = false, isUseHeartOK = false;

	/// <summary>
	/// Cleared when a target is struck and set again at the end of HitOk, so a target held in the
	/// gaze across frames triggers one HitOk per pass.
	/// </summary>
	public bool hitOnOff = true;
	/// <summary>
	/// Stays true until setTIme first runs; once it is false, starttime drives the stop timeline in
	/// Update.
	/// </summary>
	public bool check = true;
	
	public  GameObject penguin;
	public  GameObject prefab_stardestroy;
	public  GameObject starpos;
	
	public  GameObject DIVECam;
	
	private  Vector3 dir;
	
	public  float speed = 0;
	/// <summary>
	/// Read on each 0.1 s speed tick: above 5 costs 0.7, above 2 costs 0.2, and 1 or less gains
	/// 0.1, all before the flat +1.
	/// </summary>
	public  float adblineangle = 0;
	
	public bool isAdblineangleOK = false;
	
	public  Camera targetingCamera;
	public  Camera leftCamera;
	public  Camera rightCamera;
	
	public  GameObject aim;
	public  UILabel num_ngui;
	public  UILabel distance_ngui;
	public  UILabel distanceLand_ngui;
	public  UILabel label_money;
	public  UISprite sprite_money;
	
	public  string subtext;
	
	public  GameObject prefab;
	
	public  hit hitCore;
	
	public  bool jump = false;
	
	public  GameObject targetCase;
	
	public  GameObject look;

	/// <summary>
	/// Set twice: by setTIme at landing, then again 1.1 s later when friction is removed; the
	/// results panel waits 3 s after the second stamp.
	/// </summary>
	public  float starttime = 0;

	/// <summary>
	/// accelerationTime is the ride start; accelerationTime_next is the elapsed offset of the next
	/// speed tick and grows 0.1 per tick, so a long frame is made up over the following frames, one
	/// tick per frame.
	/// </summary>
	public  float accelerationTime = 0;
	private float accelerationTime_next = 0;
	
	public  AnimationClip   aniClip;
	public  Animation   ani_player;
	
	/// <summary>
	/// Set once by Landing or Jumpfailtojump; stops target raycasts and keeps Landing from running
	/// twice.
	/// </summary>
	private  bool island = false;
	
	private  bool isskiStart = false;
	
	public  MeshCollider ski_jump_track;
	
	public  MotionBlur blur_left;
	public  MotionBlur blur_right;
	
	public  GameObject prefab_eff_wind;
	
	public  GameObject FORCE;
	
	/// <summary>
	/// Grows 0.2 per target hit and is added to every later blurSet value.
	/// </summary>
	private float blurplus = 0;
	
	/// <summary>
	/// Set 1.1 s after landing when friction is stripped; it stops wind puffs and stops turning the
	/// penguin along its velocity.
	/// </summary>
	private bool isNeedStop = false;
	
	public  GameObject garbageOBJs;
	public  GameObject snow2;

	public  SpriteText text_best;
	public  SpriteText text_score;
	
	public  UILabel text_best_ngui;
	public  UILabel text_score_ngui;
	private bool isbest = false;
	
	
	/// <summary>
	/// Elapsed time, measured from accelerationTime, at which the next wind puff spawns.
	/// </summary>
	public  float effTime = 0;
	private float effTime_next = 0;
	private float effTime_end = 0;

	public UISprite ball_start_bg;
	public UISprite ball_start_bar;
	public UISprite ball_payh_bg;
	public UISprite ball_payh_bar;
	
	public GameObject circle_replay;
	public GameObject circle_rank;
	public GameObject circle_update;
	public GameObject circle_back;
	public GameObject circle_yes;
	public GameObject circle_no;
	
	public UISprite ball_replay;
	public UISprite ball_rank;
	public UISprite ball_update;
	public UISprite ball_back;
	public UISprite ball_yes;
	public UISprite ball_no;
	public UISprite ball_post;
	
	public GameObject circle;
	public GameObject startObj;
	public GameObject startCntObj;
	
	/// <summary>
	/// hitTime is the gaze-hold time on the start buttons until CountdownStart overwrites it with
	/// Time.time as the countdown's base; endHitTime is the hold time on the results buttons.
	/// </summary>
	private float hitTime = 0;
	private float endHitTime = 0;
	
	/// <summary>
	/// Shared by both button groups: the first frame on a button only sets it, and hold time
	/// accumulates from the next frame.
	/// </summary>
	private bool isHit = false;
	
	private bool isNext = false;
	
	/// <summary>
	/// -1 keeps the countdown idle until GameStart sets 0; steps 0 to 3 show 3, 2, 1 and GO.
	/// </summary>
	private int nextCount = -1;
	
	private Vector3 zeroVec;
	
	public  TextShadowCopy8dir countTexts;
	public	UILabel countTexts_ngui;
	
	public  AudioClip audio_Skistart;
	public  AudioClip audio_Skijump;
	public  AudioClip audio_Skiend;
	public  AudioClip audio_Skiend2;
	public  AudioClip audio_hit;
	public  AudioClip beep1;
	public  AudioClip beep2;
	public  AudioClip beep3;
	public  AudioClip beepgo;
	
	public  AudioClip koong;
	public  AudioClip koong2;
	public AudioSource audioSource;
	public AudioSource audiosource_eff;
	
	public	AudioClip sound_select;
	public	AudioClip sound_start;
	public	AudioClip sound_btn;
	public	AudioClip sound_open;
	public	AudioClip sound_close;
	public	AudioClip sound_heart;
	public	AudioClip sound_money;
	
	/// <summary>
	/// Set when the results appear, or at once by a failed jump; it enables the result-button
	/// raycasts.
	/// </summary>
	private bool isStop = false;
	
	public GameObject endPOSTObjGUI;
	public GameObject endPOSTObj;
	public GameObject endTargetObj;
	public GameObject endRankObj;
	public GameObject endReplayObj;
	public GameObject endRankTargetObj;
	public GameObject endlisttargetUpdateObj;
	public UILabel[] label_listname;
	public UILabel[] label_listscore;
	public UISprite[] sprite_listflag;
	public UILabel label_myscore;
	public UILabel label_best;
	
	public SpriteText[] list_rank;
	public SpriteText[] list_name;
	public SpriteText[] list_score;
	
	public SimpleSprite[] list_flag;

 	public SpriteText list_myscore;
	public SpriteText list_best;
	public EzGUITextField input_name;
	
	/// <summary>
	/// Landing z divided by 10, shown in meters.
	/// </summary>
	float curScore;
	float bestScore;
	
	bool isBest = false;
	
	/// <summary>
	/// True when curScore beats the tenth list entry; it sends the results to the post dialog
	/// instead of the plain target panel.
	/// </summary>
	bool isHallofFame = false;
	public Rank[] ranklist;
	bool isPost = false;
	
	public GameObject plzTouch;
	
	
	public GameObject obj_vrcoinh;
	
	public UILabel label_payh;
	public UILabel label_priceh;
	public UILabel label_vrcoinh;

	public GameObject[] heartObjs;
	public UILabel heartPayCnt;

	public UILabel label_start;
	
	/// <summary>
	/// Once set, NextStart does nothing for the rest of the scene.
	/// </summary>
	private bool isNoHeart = false;
	
	public GameObject prefab_useHeart;
	public GameObject prefab_useHeart_g;
	public GameObject heartObj_pay;
	
	/// <summary>
	/// Set after a local heart is spent; Update waits 1 s and then calls CountdownStart.
	/// </summary>
	private bool isNextStart = false;
	private float nextStartTime = 0;
	
	private bool isfail = false;
	
	/// <summary>
	/// Forces landscape-left, keeps the purchase objects alive across scene loads, reads the saved
	/// best score and requests the ranking.
	/// </summary>
	void Start ()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		DontDestroyOnLoad(myIabManager);
		
		DontDestroyOnLoad(myGoogleListener);
		
		GameManager.Instance.setMain(this);
		
		bestScore = _Udid.ac._optionItems[0].bestScore;
		
		ranklist = new Rank[10];
		
		dir = penguin.transform.forward;
		
		// The ride animation starts at 0.1 speed; in Update it follows speed/180 while on the
		// ramp.
		ani_player[aniClip.name].speed = 0.1f;
		zeroVec = new Vector3(0,0,0);
		
		countTexts.SetText(string.Empty);
		countTexts_ngui.text = string.Empty;
		
		LoadRank();
		
		// Without a started game the VR menu opens and the countdown stays idle; otherwise step 0
		// is armed at once.
		if(GameManager.Instance.isStart == false){
			nextCount = -1;
			vrMenu.MenuOpen();
		}else{
			nextCount = 0;
		}
		
		rigidbody_penguin = penguin.GetComponent<Rigidbody>();
		AdMobPlugin.HideBannerView();
	}
	/// <summary>
	/// Removes the two objects that Start detached from the scene lifetime, so they end together
	/// with this component.
	/// </summary>
	void OnDestroy() {
		Destroy(myIabManager);
		Destroy(myGoogleListener);
	}
	/// <summary>
	/// Arms the countdown, docks the menu camera under vrCamera and shows only the saved
	/// character's model.
	/// </summary>
	public void GameStart(){
		
		
		nextCount = 0;
		
		vrMenu.vrCamera.transform.parent = vrCamera.transform;
		vrMenu.vrCamera.transform.localPosition = Vector3.zero;
		_Udid.ac.load();
		curSelectChar = _Udid.ac._optionItems[0].character;
		for(int i=0;i<playerModels.Length;i++){
			if(i == curSelectChar){
				playerModels[i].SetActive(true);
				
			}else{
				playerModels[i].SetActive(false);	
			}
		}
		// Mass comes from playerMass by character index; character 2 gets 25.
		rigidbody_penguin.mass = playerMass[curSelectChar];
	}
	/// <summary>
	/// Seven entries, so the saved character index must lie in 0 to 6.
	/// </summary>
	private float[] playerMass = new float[]{30f,28f,25f,26f,27f,24f,22f};
	
	/// <summary>
	/// Launches the ride at speed 50 and starts the 0.1 s tick clock that Update reads.
	/// </summary>
	void SkiStart ()
	{
		isskiStart = true;
		
		ani_player.Play();
		
		accelerationTime = Time.time;

		accelerationTime_next = 0.1f;
		
		speed = 50;
		
		audioSource.clip = audio_Skistart;
		audioSource.Play();
		audioSource.PlayOneShot(beepgo);
		
		userPlayer.SkiStart();
	}
	
	
	/// <summary>
	/// Scores the landing once: z = 853 gives curScore 85.3 and money (int)(853/14) = 60.
	/// </summary>
	public void Landing()
	{
		if(island == false){
			island = true;
			
			curScore = penguin.transform.position.z/10;
			lastPenguinZ = penguin.transform.position.z;

			if(bestScore < curScore) {
				text_best_ngui.text = "Best !!";
				isBest = true;
				
				bestScore = curScore;
				// Reloads the saved options before writing, so the other saved fields stay as
				// stored.
				_Udid.ac.load();
				_Udid.ac._optionItems[0].bestScore = curScore;
				_Udid.ac.save();
				
			}
			else text_best_ngui.text = "Score";
			
			// ranklist[9] is null until LoadRankData succeeds, so no hall-of-fame result is
			// possible without a loaded list.
			if(ranklist[9] != null && curScore > ranklist[9].score) isHallofFame= true;
			
			distanceLand_ngui.text = curScore.ToString("N2") + "m";
			text_score_ngui.text = curScore.ToString("N2") + "m";
			
			label_myscore.text = curScore.ToString("N2");
			label_best.text = bestScore.ToString("N2");
			
			num_ngui.text = string.Empty;
			
			int be_money = (int)(penguin.transform.position.z/14);
			
			label_money.text = be_money.ToString();
			
			_Udid.ac.load();
			_Udid.ac._optionItems[0].gamemoney += be_money;
			_Udid.ac.save();
			
			audioSource.Stop();
			
			audioSource.clip = audio_Skiend;
			audioSource.Play();
			
			audioSource.PlayOneShot(koong);
			audioSource.PlayOneShot(koong2);
			
			targetCase.SetActive(false);
			aim.SetActive(false);
			userPlayer.Landing();
		}
	}
	/// <summary>
	/// blurplus grows 0.2 whatever amount is passed; the 0.6 check comes before adding, so 0.55
	/// becomes 0.65 and then stops rising.
	/// </summary>
	void blurUp(float amount  = 0.1f){

		blurplus+= 0.2f;
		
		if(blur_left != null && blur_left.blurAmount < 0.6f){
			blur_left.blurAmount  += amount;
			blur_right.blurAmount += amount;
		}
	}
	/// <summary>
	/// Writes only while the left blur is below 0.6, so after one overshoot blurSet leaves both
	/// values alone.
	/// </summary>
	void blurSet(float amount){
		if(blur_left != null && blur_left.blurAmount < 0.6f){
			blur_left.blurAmount  = amount + blurplus;
			blur_right.blurAmount = amount + blurplus;
		}
	}
	/// <summary>
	/// Has no floor, so repeated calls during flight keep lowering the amount.
	/// </summary>
	void blurDown(){
		if(blur_left != null){
			blur_left.blurAmount  -= 0.01f;
			blur_right.blurAmount -= 0.01f;
		}
	}
	
	/// <summary>
	/// Places a wind puff on a 0.35 circle around targetCase, 3 units ahead; 90 degrees gives x
	/// about 0.0003 and y about 0.35 (3.14 stands in for pi).
	/// </summary>
	void WindEffect(){
		float x=0;
		float y=0;
		float rad = 0.35f;
		
		float rot_deg = Random.Range(0f,360);

		x =  (rad) * Mathf.Cos( rot_deg * 3.14f/180f);
		y =  (rad) * Mathf.Sin( rot_deg * 3.14f/180f);
		
		GameObject obj = (GameObject)Instantiate(prefab_eff_wind);
		obj.transform.parent = targetCase.transform;
		obj.transform.localPosition = new Vector3(x,y,3f);
		obj.transform.rotation = targetCase.transform.rotation;
		
		
		// Changing the parent keeps the world pose, so the puff stays where it was placed while
		// moving under garbageOBJs.
		obj.transform.parent = null;
		obj.AddComponent<destroy1sec>();
		obj.transform.parent = garbageOBJs.transform;
	}

	/// <summary>
	/// Only flags the failure; jumpMotion reads it at takeoff.
	/// </summary>
	public void JumpFail(){
		isfail = true;	
	}
	/// <summary>
	/// Ends a failed run on the spot: it marks the run as landed and stopped, freezes x and the y
	/// and z rotations, and gives a fixed push of (0, 24000, 24000).
	/// </summary>
	void Jumpfailtojump(){
		island = true;
		isStop = true;
		jump = true;
		
		rigidbody_penguin.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		
		rigidbody_penguin.velocity = Vector3.zero;
		rigidbody_penguin.AddForce( new Vector3(0,10,10) * 2400);
	}
	void Update ()
	{
		// Escape returns to the title scene and shows the banner again.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevelAsync("title_vr");
			AdMobPlugin.ShowBannerView();
		}
		
		if(island==false)
		{
			RaycastHit hit; 
			hit = new RaycastHit(); 
			
			// The ray goes through the aim object's screen point, so aim works as the gaze cursor.
			Ray ray = targetingCamera.ScreenPointToRay(targetingCamera.WorldToScreenPoint(aim.transform.position));
			
			if (Physics.Raycast(ray,out hit ) ) { 
				
				if(hit.collider.gameObject.tag == "hit" ){
					
					if(hitOnOff){
						hitOnOff = false;
						
						Vector3 Pos = hit.collider.gameObject.GetComponent<hit>().transform.localPosition;
						
						HitOk(hit.collider.gameObject.GetComponent<hit>(), Pos);
					}
				}
			}
		}
		
		// 1.1 s after landing, clears the physics materials of the penguin and every track
		// collider, stops the snow, plays the end sound and restarts starttime.
		if(!check && Time.time - starttime >= 1.1f && isNeedStop == false){
			penguin.collider.material = null;

			Collider[] colliders = ski_jump_track.GetComponentsInChildren<Collider>();
	
			for(int i=0;i< colliders.Length;i++){
				colliders[i].material = null;
			}
			
			isNeedStop = true;
			
			snow2.SetActive(false);
			
			audioSource.Stop();
			audioSource.loop = false;
			audioSource.clip = audio_Skiend2;
			audioSource.Play();
			
			starttime = Time.time;
		}
		// 3 s after friction is stripped, shows the post dialog for a top-ten score or else the
		// target panel, and clears the ride labels.
		if(isNeedStop == true && isStop == false && Time.time - starttime >= 3){
			isStop = true;
			
			if(isHallofFame)
			endPOSTObj.SetActive(true);
			else
			endTargetObj.SetActive(true);
			
			distanceLand_ngui.text = string.Empty;
			distance_ngui.text = string.Empty;
			
			
			distance_ngui.text = string.Empty;
			num_ngui.text = string.Empty;
			
			
			sprite_money.gameObject.SetActive(false);
			label_money.gameObject.SetActive(false);
		}
		
		// For a failed jump, shows the target panel after the same 3 s; Jumpfailtojump already set
		// isStop, so the branch above does not run.
		if(isNeedStop == true && isfail == true && Time.time - starttime >= 3){
			
			
			endTargetObj.SetActive(true);
			distanceLand_ngui.text = string.Empty;
			distance_ngui.text = string.Empty;
			
			distance_ngui.text = string.Empty;
			num_ngui.text = string.Empty;
			
			
			sprite_money.gameObject.SetActive(false);
			label_money.gameObject.SetActive(false);
		}
		
		
		// 6 s after the stamp, freezes x and the y and z rotations, except on a failed run.
		if(isNeedStop == true && isStop == true && Time.time - starttime >= 6 && isfail != true){
			rigidbody_penguin.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}
		
		// Per tick, angle 3 nets +0.8, angle 6 nets +0.3, angle 1.5 nets +1, and angle 0.5 nets
		// +1.1 and also sets the blur.
		if(isskiStart && Time.time - accelerationTime >= accelerationTime_next)
		{
			
			if(adblineangle > 2){
				if(adblineangle>5){
					speed -= 0.7f;
				}
				else{
					speed -= 0.2f;
				}
			}else if(adblineangle <= 1){
				speed += 0.1f;
				if(!island)
					blurSet(0.5f);
				else
					blurSet(0);
			}
			speed += 1;
			
			accelerationTime_next += 0.1f;
			
			
			if(jump) blurDown();

		}
		// Puff spacing is 5/speed, 0.1 s at speed 50; in flight it grows by 0.01, 0.02, 0.03 and
		// so on, so the puffs thin out.
		if(isskiStart && isNeedStop == false && Time.time - accelerationTime >= effTime){
			
			WindEffect();
			
			effTime_next = 5/speed;
			
			if(jump){
				effTime_end += 0.01f;
				effTime += effTime_end;
			}
			else{
				effTime += effTime_next;
			}
		}
		
		// Turns the penguin to face its motion; a zero velocity is skipped because it has no
		// direction.
		if(isNeedStop == false){
			if(rigidbody_penguin.velocity.Equals(Vector3.zero) == false)
				penguin.transform.forward = rigidbody_penguin.velocity;
		}
		

		
		// On the ramp: at speed 90 the animation runs at 0.5 and the blur is 0.45 plus blurplus.
		if(jump == false)
		{

			if(speed > 0) num_ngui.text = speed.ToString("N1") + " km/h";

		
			ani_player[aniClip.name].speed = speed/180;
		
			blurSet(speed/200);
		}else if(isskiStart)
		{

			// Flight distance uses the same z/10 as the score and freezes once isStop is set.
			if(island)
			{
				if(isStop == false)
					distance_ngui.text = (penguin.transform.position.z / 10f).ToString("N2") + "m";
			}
			else distance_ngui.text = (penguin.transform.position.z / 10f).ToString("N2") + "m";
			
		}
		
		// Results buttons: each fires after 1.5 s of gaze, and its ring shows endHitTime/1.5.
		if(isStop && isPost == false)
		{
			RaycastHit[] hits;

			Ray ray = targetingCamera.ScreenPointToRay(targetingCamera.WorldToScreenPoint(aim.transform.position));
			

			hits = Physics.RaycastAll(ray);
			
			if(hits.Length > 0){
				aim.SetActive(true);
				
				bool on_check = false;
			
				foreach(RaycastHit hit in hits){
					// Opens the rank panel only while it is hidden, and hides replay and the rank
					// target.
					if(endRankObj.activeSelf == false && hit.collider.gameObject.tag == "hitrank"){
						
						on_check = true;
						
						if(isHit){
							
							endHitTime += Time.deltaTime;
							
							if(endHitTime >= 1.5f){
								endRankObj.SetActive(true);
								endReplayObj.SetActive(false);
								endRankTargetObj.SetActive(false);
								
								endHitTime = 0f;
								isHit = false;
								ball_rank.fillAmount = 0;
								
								audiosource_eff.PlayOneShot(sound_open);
								
								
							}
							
							ball_rank.fillAmount = endHitTime/1.5f;
							
							
						}else{
							isHit = true;
						}
						
						
						
					}else if(hit.collider.gameObject.tag == "hitreplay"){
						on_check = true;
						if(isHit){
							
							endHitTime += Time.deltaTime;

							if(endHitTime >= 1.5f){
								audiosource_eff.PlayOneShot(sound_btn);
								
								GameManager.Instance.storeDayTime();
								
								Application.LoadLevel("main");
							}
							
							ball_replay.fillAmount = endHitTime/1.5f;
							
						}else{
							isHit = true;
						}
					}else if(isPost == false && hit.collider.gameObject.tag == "hitupdate"){
						on_check = true;
						if(isHit){
							
							endHitTime += Time.deltaTime;

							if(endHitTime >= 1.5f){
								isPost = true;
								endHitTime = 0f;
								isHit = false;
								
								audiosource_eff.PlayOneShot(sound_btn);
								
							}
							
						}else{
							isHit = true;
						}
					}else if(endRankObj.activeSelf == true && hit.collider.gameObject.tag == "hitrankexit"){
						on_check = true;
						if(isHit){
							
							endHitTime += Time.deltaTime;

							if(endHitTime >= 1.5f){
								endRankObj.SetActive(false);
								endReplayObj.SetActive(true);
								endRankTargetObj.SetActive(true);
								
								endHitTime = 0f;
								isHit = false;
								ball_back.fillAmount = 0;
								audiosource_eff.PlayOneShot(sound_close);
							}
							
							ball_back.fillAmount = endHitTime/1.5f;
							
						}else{
							isHit = true;
						}
					}else if(hit.collider.gameObject.tag == "hityes"){
						on_check = true;
						if(isHit){
							
							endHitTime += Time.deltaTime;

							if(endHitTime >= 1.5f){
								endPOSTObj.SetActive(false);
								endTargetObj.SetActive(true);
								
								endRankObj.SetActive(true);
								endReplayObj.SetActive(false);
								endRankTargetObj.SetActive(false);
								
								isPost = true;
								endHitTime = 0f;
								isHit = false;
								ball_yes.fillAmount = 0;
								
								audiosource_eff.PlayOneShot(sound_btn);
								
								poston();
								
							}
							
							ball_yes.fillAmount = endHitTime/1.5f;
							
						}else{
							isHit = true;
						}
					}else if(hit.collider.gameObject.tag == "hitno"){
						on_check = true;
						if(isHit){
							
							endHitTime += Time.deltaTime;

							if(endHitTime >= 1.5f){
								endPOSTObj.SetActive(false);
								endTargetObj.SetActive(true);
								
								endHitTime = 0f;
								isHit = false;
								ball_no.fillAmount = 0;
								audiosource_eff.PlayOneShot(sound_btn);
							}
							
							ball_no.fillAmount = endHitTime/1.5f;
							
						}else{
							isHit = true;
						}
					}else if(hit.collider.gameObject.tag == "hitpost"){
						on_check = true;
						if(isHit){
							
							endHitTime += Time.deltaTime;

							if(endHitTime >= 1.5f){
								
								poston();

								endHitTime = 0f;
								isHit = false;
								ball_post.fillAmount = 0;
								
								audiosource_eff.PlayOneShot(sound_btn);
								
							}
							
							ball_post.fillAmount = endHitTime/1.5f;
						}else{
							isHit = true;
						}
					}
				}
				
				
				// Any frame without a button tag under the gaze resets the hold time and all
				// rings.
				if(on_check == false){
					endHitTime = 0f;
					isHit = false;
					ball_rank.fillAmount = 0;
					ball_replay.fillAmount = 0;
					ball_back.fillAmount = 0;
					ball_no.fillAmount = 0;
					ball_yes.fillAmount = 0;
					ball_post.fillAmount = 0;
				}
			}else{
				
				endHitTime = 0f;
				isHit = false;
				ball_rank.fillAmount = 0;
				ball_replay.fillAmount = 0;
				ball_back.fillAmount = 0;
				ball_no.fillAmount = 0;
				ball_yes.fillAmount = 0;
				ball_post.fillAmount = 0;
				
				aim.SetActive(false);
			}
		}
		
		
		// Start screen, before the countdown begins; both buttons are ignored while a request is
		// pending.
		if(isNext == false){
			RaycastHit[] hits;

			Ray ray = targetingCamera.ScreenPointToRay(targetingCamera.WorldToScreenPoint(aim.transform.position));

			hits = Physics.RaycastAll(ray);
			
			if(hits.Length > 0){
			
				bool on_check = false;
				foreach(RaycastHit hit in hits){
					if(hit.collider.gameObject.tag == "hitstart" && isServerLoading == false){
						on_check = true;
						
						if(isHit){
							
							hitTime += Time.deltaTime;

							// hitTime is not reset here; NextStart is kept from repeating by
							// isNextStart and isNoHeart.
							if(hitTime >= 1.5f){
								ball_start_bg.spriteName = "ring_end";
								
								NextStart();
								
								
							}
							
							ball_start_bar.fillAmount = hitTime/1.5f;
							
						}else{
							isHit = true;
						}
					}else if(hit.collider.gameObject.tag == "hitpayheart" && isServerLoading == false){
						on_check = true;
						
						if(isHit){
							
							hitTime += Time.deltaTime;

							if(hitTime >= 1.5f){
								// Opens the store page in the market app after a full hold.
								Application.OpenURL("market://details?id=com.ValvalioGame.vrskipro");
								
								hitTime = 0f;
								isHit = false;
								ball_payh_bar.fillAmount = 0;
								
								audiosource_eff.PlayOneShot(sound_btn);
								
							}
							
							ball_payh_bar.fillAmount = hitTime/1.5f;
							
						}else{
							isHit = true;
						}
					}
				}
				
				
				if(on_check == false){
					hitTime = 0f;
					isHit = false;
					ball_start_bar.fillAmount = 0;
					ball_payh_bar.fillAmount = 0;
				}
			}else{
				
				hitTime = 0f;
				isHit = false;
				ball_start_bar.fillAmount = 0;
				ball_payh_bar.fillAmount = 0;
			}
		}else{
			// hitTime is now the countdown base: steps fire at 0, 1 and 2 s, and GO at 3 s or
			// later once isUseHeartOK arrives from the server.
			if(nextCount == 0 && Time.time - hitTime >= 0f){
				nextCount++;
				countTexts_ngui.text = "3";
				startCntObj.animation.Play();
				audioSource.PlayOneShot(beep1);
			}else if(nextCount == 1 && Time.time - hitTime >= 1f){
			
				nextCount++;
				countTexts_ngui.text = "2";
				startCntObj.animation.Play();
				audioSource.PlayOneShot(beep2);
			}else if(nextCount == 2 && Time.time - hitTime >= 2f){
			
				nextCount++;
				countTexts_ngui.text = "1";
				startCntObj.animation.Play();
				audioSource.PlayOneShot(beep3);
			}else if(isUseHeartOK && nextCount == 3 && Time.time - hitTime >= 3f){
			
				nextCount++;
				countTexts_ngui.text = "GO!";
				startCntObj.animation.Play();
				SkiStart();
				
			}
		}
		
		// One second after a heart is spent, the countdown begins.
		if(isNextStart && Time.time - nextStartTime > 1f){
			isNextStart = false;
			CountdownStart();
			
		}
		
		followobj.transform.position = penguin.transform.position;
		
		shakeCameraUpdate();
	}
	
	/// <summary>
	/// Clears isPost so the result raycasts resume, then submits lastPenguinZ/10, which equals
	/// curScore.
	/// </summary>
	void poston(){
		isPost = false;
		
		string name = string.Empty;
		
		if(input_name.text.Equals(string.Empty)){
			name = "NoName";
		}else{
			name = input_name.text;
		}
		
		// The value sent is GameManager.userName; the text field result above is overwritten.
		name = GameManager.userName;
		
		setRank(lastPenguinZ/10f, name);
	}

	/// <summary>
	/// Spends one local heart: after the decrement, a count above 4 plays the effect at the pay
	/// heart, otherwise at heartObjs[count], so 3 becomes 2 and the effect plays at icon 2, the one
	/// setHeart then hides.
	/// </summary>
	void NextStart(){
		
		if(isNoHeart){
			
		}else{
		
			if(isNextStart == false){
				_Udid.ac.load();
			
				if(_Udid.ac._optionItems[0].freeheart > 0){
					_Udid.ac._optionItems[0].freeheart--;
					
					if(_Udid.ac._optionItems[0].freeheart > 4){
						GameObject ob_use = (GameObject)Instantiate(prefab_useHeart_g, heartObj_pay.transform.position, prefab_useHeart.transform.rotation);
						ob_use.AddComponent<destroy1sec>();
					}else{
						GameObject ob_use = (GameObject)Instantiate(prefab_useHeart, heartObjs[_Udid.ac._optionItems[0].freeheart].transform.position, prefab_useHeart.transform.rotation);
						ob_use.AddComponent<destroy1sec>();
					}
					
					_Udid.ac.save();
					
					isNextStart = true;
					nextStartTime = Time.time;
					
					// Refreshes the icons and asks the server to spend the heart as well.
					useHeartend();
				}else{
					label_start.text = "The heart is insufficient.";
					
					isNoHeart = true;
				}
			}
		}
	}
	/// <summary>
	/// Switches from the start button to the countdown and stamps its base time.
	/// </summary>
	void CountdownStart(){
		
		isNext = true;
		
		startObj.SetActive(false);
		startCntObj.SetActive(true);

		hitTime = Time.time;
	}

	private int curSelectChar;
	public GameObject[] playerModels;
	
	public VrMenuManager vrMenu;
	
	/// <summary>
	/// Runs once at landing: the check guard ignores repeat calls.
	/// </summary>
	public void setTIme(){
		if(check){
			check = false;
			starttime = Time.time;
			
			Landing();
		}
	}
	
	public GameObject followobj;
	
	
	public bool getIsskiStart()
	{
		return isskiStart;
	}
	public bool getIsGamePlaying()
	{
		return isskiStart && !island;
	}
	/// <summary>
	/// Extra force is allowed only in the air before landing.
	/// </summary>
	public bool getIsAddForce()
	{
		return !island && jump;
	}
	/// <summary>
	/// power 1 pushes (0, 800, 800).
	/// </summary>
	public void userAddForce(float power)
	{
		rigidbody_penguin.AddForce( new Vector3(0,10,10) * (80f*power) );
	}
	/// <summary>
	/// In the air, a hit adds a fixed (0, 800, 800) push; on the ground it adds speed only.
	/// </summary>
	public void HitOk(hit obj, Vector3 Pos)
	{
		if(jump){
			rigidbody_penguin.AddForce( new Vector3(0,10,10) * 80f);
		}
		
		GameObject obj_star = (GameObject)Instantiate(prefab_stardestroy, obj.transform.position, prefab_stardestroy.transform.rotation);
		obj_star.AddComponent<destroy1sec>();
		
		obj_star.transform.parent = obj.transform;
		
		obj_star.transform.localPosition = Vector3.zero;
		

		// Moves the burst under the target's parent so that moving the target does not drag it
		// along.
		obj_star.transform.parent = obj.transform.parent;

		obj.upPoint();
		speed += 10;
		
		blurUp(0.1f);
		
		float pos_x = Random.Range(-0.25f,0.25f);
		float pos_y = Random.Range(-0.25f,0.25f);
		
		// Retries until the new spot lies at least 0.1 away on x or y, so the target visibly jumps
		// within the ±0.25 square; the Pos argument is replaced.
		while(Mathf.Abs(obj.transform.localPosition.x - pos_x) < 0.1f &&
			Mathf.Abs(obj.transform.localPosition.y - pos_y) < 0.1f
			){
			pos_x = Random.Range(-0.25f,0.25f);
			pos_y = Random.Range(-0.25f,0.25f);
		}
		Pos = new Vector3(pos_x,pos_y,obj.transform.localPosition.z);
		starpos.transform.localPosition = Pos;
		
		
		obj.transform.localPosition = Pos;
		
		obj.mn = this;
		
		hitOnOff = true;
		
		audioSource.PlayOneShot(audio_hit);
	}
	
	/// <summary>
	/// Bonus that jumpMotion adds to speed when sizing the takeoff force.
	/// </summary>
	public void jumpPerfect(float power){
		powerPerfect = power;
	}
	private float powerPerfect = 0;
	
	public user userPlayer;
	
	public MyIABUIManager myIabManager;
	public MyGoogleIABEventListener myGoogleListener;
	
	/// <summary>
	/// Takeoff: the force is 80 × (speed + powerPerfect) along (0,10,10), so speed 100 with bonus
	/// 20 gives (0, 96000, 96000); a failed jump takes the Jumpfailtojump path instead.
	/// </summary>
	public void jumpMotion(){
		jump = true;
		
		print("" + jump);
			
		blurDown();
		num_ngui.text = speed.ToString("N1") + " km/h";
		text_best_ngui.text = "Jump !";
		audioSource.Stop();
		audioSource.clip = audio_Skijump;
		audioSource.Play();
		
		print("jump !");

		userPlayer.Jump_start();
		
		if(isfail){
			Jumpfailtojump();
			return;
		}

		
		rigidbody_penguin.AddForce( new Vector3(0,10,10) * (80f*( speed + powerPerfect ) ));
	}
	
	
	public float lastPenguinZ = 0;
	
	void LoadRank ()
	{
		StartCoroutine(LoadRankData());
	}
	/// <summary>
	/// The reply splits on '@': item 0 is the user number or an error code that leaves state
	/// untouched, 1 hearts, 2 coins, 4 name, 5 flag, and 13 the list, with '&amp;' between entries
	/// and '#' between rank, name, country and score.
	/// </summary>
	IEnumerator LoadRankData(){
		LoadingAdd();
		// Start a download of the given URL
		string url = "http://server.example/skijump/RankData.php";
		
		WWWForm form = new WWWForm();
		form.AddField( "select" , "LoadData");
		form.AddField( "version" , GameManager.version);
		form.AddField( "udid" , SystemInfo.deviceUniqueIdentifier);
		
		WWW www = new WWW(url,form);
		// wait until the download is done
		yield return www;
		LoadingDelete();
		if(www.error == null)
		{
			print(www.text);
			string[] temp = www.text.Split('@');
			if(temp[0].Equals("-100")){
				
			}
			else if(temp[0].Equals("-10")){
				
				
				
			}else{
				
				_Udid.ac.load();
				_Udid.ac._optionItems[0].vrcoin = int.Parse(temp[2]);
				_Udid.ac._optionItems[0].freeheart = int.Parse(temp[1]);
				_Udid.ac.save();
				
				GameManager.userNumber = temp[0];
				GameManager.userName = temp[4];
				GameManager.userflag = temp[5];
				
				setHeart();

				
				string[] rankEntries = temp[13].Split('&');
				// Needs at least ten entries; scores are parsed with the invariant culture so '.'
				// is the decimal mark on any device.
				for(int i=0;i<ranklist.Length;i++){
					
					string[] data = rankEntries[i].Split('#');
				
					ranklist[i] = new Rank(int.Parse(data[0]),float.Parse(data[3], System.Globalization.CultureInfo.InvariantCulture),data[1], data[2]);
				}
				
				setList();
			}
		}
	}
	/// <summary>
	/// Copies the ten rows into the labels and flag sprites and marks the server as reached.
	/// </summary>
	void setList(){
		for(int i=0;i<ranklist.Length;i++){
			label_listname[i].text = ranklist[i].name;
			label_listscore[i].text = ranklist[i].score.ToString("N2");
			sprite_listflag[i].spriteName = ranklist[i].country;
		}
		
		isServerConnect = true;
	}
	void setRank(float score, string _name){
		StartCoroutine(setRankData(score,_name));
	}
	
	/// <summary>
	/// Posts the score in invariant format; the reply is the new rank, and ranks from 1 highlight
	/// row rank-1 in blue before the list is fetched again.
	/// </summary>
	IEnumerator setRankData(float score, string _name){
		LoadingAdd();
		
		string url = "http://server.example/skijump/RankData.php";
		
		WWWForm form = new WWWForm();
		
		form.AddField( "select" , "setRank");
		form.AddField( "name" , _name);
		
		form.AddField( "country" , GameManager.userflag);
		form.AddField( "Number" , GameManager.userNumber);
		
		form.AddField( "score" , score.ToString(System.Globalization.CultureInfo.InvariantCulture));
		
		WWW www = new WWW(url,form);
		
		yield return www;
		LoadingDelete();

		if(www.error == null)
		{
			print(www.text);
			
			int rank = int.Parse(www.text);
			
			if(rank>0){
				label_listname[rank-1].color = Color.blue;
				label_listscore[rank-1].color = Color.blue;
			}
			LoadRank();
		}
	}

	/// <summary>
	/// Clearing isUseHeartOK holds the countdown at step 3 until the server answers.
	/// </summary>
	void useHeart(){
		isUseHeartOK = false;
		
		StartCoroutine(useHeartData());
	}
	/// <summary>
	/// Reply fields use '&amp;': "-1" means no hearts, "1" carries the server heart count; any
	/// other result, including a network error, returns the screen to the start button.
	/// </summary>
	IEnumerator useHeartData(){
		LoadingAdd();
		
		// Start a download of the given URL
		string url = "http://server.example/skijump/RankData.php";
		
		WWWForm form = new WWWForm();
		form.AddField( "select" , "useHeart");
		form.AddField( "Number" , GameManager.userNumber);
		
		WWW www = new WWW(url,form);
		// wait until the download is done
		yield return www;
		LoadingDelete();
		if(www.error == null)
		{
			string[] temp = www.text.Split('&');
			
			print(www.text);
			
			if(temp[0].Equals("-1")){
				label_start.text = "The heart is insufficient.";
				isNoHeart = true;
			}else if(temp[0].Equals("1")){
				isUseHeartOK = true;
				
				_Udid.ac.load();
				_Udid.ac._optionItems[0].freeheart = int.Parse(temp[1]);
				_Udid.ac.save();
			}
		}
		if(isUseHeartOK == false){
			isNextStart = false;
			isNext = false;
			nextCount = 0;
			hitTime = 0f;
			startObj.SetActive(true);
			startCntObj.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the first freeheart icons; above 5 it also shows the extra count, so 8 hearts shows
	/// "3".
	/// </summary>
	public void setHeart(){
		_Udid.ac.load();
		
		for(int i=0;i<heartObjs.Length;i++){
		
			if(i<_Udid.ac._optionItems[0].freeheart){
				heartObjs[i].SetActive(true);
			}else{
				heartObjs[i].SetActive(false);
			}
		}
		
		if(_Udid.ac._optionItems[0].freeheart > 5){
			heartPayCnt.transform.parent.gameObject.SetActive(true);
			
			heartPayCnt.text = (_Udid.ac._optionItems[0].freeheart - 5).ToString();
		}else{
			heartPayCnt.transform.parent.gameObject.SetActive(false);
		}
		
		
		
		label_payh.text = "Upgrade Pro Version";
		obj_vrcoinh.SetActive(false);
		label_priceh.text = string.Empty;
		
		
	}
	
	/// <summary>
	/// Order: sound, icon refresh from the local count, then the server request.
	/// </summary>
	void useHeartend(){
		audiosource_eff.PlayOneShot(sound_heart);
		setHeart();
		
        useHeart();
	}
	void FixedUpdate() {
	}
	public GameObject vrCamera;
	
	
	private Rigidbody rigidbody_penguin;

	void serverPayment  (int item){
		StartCoroutine(serverPaymentData(item));
	}
	
	/// <summary>
	/// On "1", the reply's second field becomes the saved coin count and the icons and character
	/// view refresh.
	/// </summary>
	IEnumerator serverPaymentData(int item){
		LoadingAdd();

		string url = "http://server.example/game/main.php";
		
		WWWForm form = new WWWForm();
		form.AddField( "select" , "payment");
		form.AddField( "Number" , GameManager.userNumber);
		form.AddField( "item" , item);

		WWW www = new WWW(url,form);
		// wait until the download is done
		yield return www;
		LoadingDelete();
		if(www.error == null)
		{
			string[] temp = www.text.Split('&');
			
			print(www.text);
			
			if(temp[0].Equals("-1")){
				
			}else if(temp[0].Equals("1")){
				_Udid.ac.load();
				_Udid.ac._optionItems[0].vrcoin = int.Parse(temp[1]);
				_Udid.ac.save();
                setHeart();
				
				vrMenu.charViewSet();
                
				audioSource.PlayOneShot(sound_money);
			}
        }
    }
	
	void serverbuyheart(){
		
		StartCoroutine(serverbuyheartData());
	}
	
	/// <summary>
	/// On "1", the reply carries the new heart count and then the coin count.
	/// </summary>
	IEnumerator serverbuyheartData(){
		LoadingAdd();

		string url = "http://server.example/skijump/RankData.php";

		WWWForm form = new WWWForm();
		form.AddField( "select" , "buyheart");
		form.AddField( "Number" , GameManager.userNumber);

		WWW www = new WWW(url,form);
		// wait until the download is done
		yield return www;
		LoadingDelete();
		if(www.error == null)
		{
			string[] temp = www.text.Split('&');
			
			print(www.text);
			
			if(temp[0].Equals("-1")){
				
			}else if(temp[0].Equals("1")){
				_Udid.ac.load();
				_Udid.ac._optionItems[0].freeheart = int.Parse(temp[1]);
				_Udid.ac._optionItems[0].vrcoin =int.Parse(temp[2]);
				_Udid.ac.save();
                
                setHeart();
				
				audioSource.PlayOneShot(sound_money);
			}
        }
    }
	
	/// <summary>
	/// A successful purchase always reports item 3 to the server, whatever item was bought.
	/// </summary>
	public void BillingComplete(bool isSucceeded, int item){
        if (isSucceeded)
        {
            serverPayment(3);
        }
    }
	
	/// <summary>
	/// A single flag, not a counter, shared by all requests.
	/// </summary>
	private void LoadingAdd(){
		isServerLoading = true;
	}
	private void LoadingDelete(){
		isServerLoading = false;
	}
	
	
	/// <summary>
	/// One ranking row; the constructor takes rank, score, name and country, while the server sends
	/// rank, name, country and score.
	/// </summary>
	public class Rank{
		public int rank;
		public float score;
		public string name;
		public string country;
		
		public Rank(int _rank, float _score, string _name, string _country){
			rank = _rank;
			score = _score;
			name = _name;
			country = _country;
		}
	}
	
	
	
	

	float shakeTime = 0;
	
	/// <summary>
	/// On the ramp, every 0.02 s there is an even chance of jittering the camera by up to 0.5, or
	/// 0.2 when isAdblineangleOK is off; in flight the camera is recentred.
	/// </summary>
	void shakeCameraUpdate(){
		
		if(isskiStart == false ) return;
			
		if(jump) {
			vrMenu.vrCamera.transform.localPosition = Vector3.zero;
			return;
		}
		
		if(Time.time - shakeTime > 0.02f){
			shakeTime = Time.time;
		
			int rand = Random.Range(0,2);
		
			if(rand == 0){
				if(isAdblineangleOK){
					
					Vector3 v = new Vector3(Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f),0);
					vrMenu.vrCamera.transform.localPosition = v;
				}else{
					Vector3 v = new Vector3(Random.Range(-0.2f,0.2f),Random.Range(-0.2f,0.2f),0);
					vrMenu.vrCamera.transform.localPosition = v;
				}
				
			}
			
		}
	}
}
