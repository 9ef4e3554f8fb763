/*
 * Runs one play session of a piece-placing board game. Start rebuilds the board cells and the
 * three waiting pieces from PlayerPrefs, and each later change is written back, so a closed
 * session can resume where it stopped. When the static IsLandDownSuccessfully flag is raised,
 * Update handles it once: PositionAssigner shifts the waiting pieces left and slides a new random
 * one into the last slot, and Eliminator clears the lines that lm reports as filled, scores them,
 * then calls Teller to see whether no piece still fits. On failure the best score is saved, saved
 * progress is wiped and the result scene loads, with the score passed through JSPEvents.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Controller : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every Controller. Update reads it each frame and resets it to
	/// false, so each placement triggers exactly one refill and one elimination pass.
	/// </summary>
	public  static bool IsLandDownSuccessfully = false;
	public RectTransform outline;
	public LandManager lm;
	public GameObject[] Prefabs;
	/// <summary>
	/// Overwritten in Start with three slot positions local to this transform. These exact vectors
	/// are the keys into KVS, so every lookup must use this array.
	/// </summary>
	public Vector3[] SearchersOriginalPositions;
	public KeyValueSaver KVS;
	public GameObject NoMoreValid;
	public Sprite OriginalSprite;
	public int score = 0;
	public Text ScoreText;
	public Text BestScoreText;
	public GameObject RSBG;
	public Sprite OccupiedSprite;
	public GameObject FlyingScore;
	private Vector3 FlyScorePos;
	public Color color;
	public GameObject bg;
	public AudioSource AS;
	public AudioClip[]AC;
	public GameObject UpPoint,DownPoint;
	/// <summary>
	/// Set in Start to the vertical world distance from DownPoint up to UpPoint.
	/// </summary>
	public float OffSet;
	public Sprite LandDownSprite,DragSprite;
	public ChineseSprites CS;
	public Image ScoreImage,BestScoreImage;
	public Button yes, no, share;
	public Image ywng;
	/// <summary>
	/// One entry per score threshold in IsGetAchievement. Start restores it from the saved index of
	/// the highest threshold reached.
	/// </summary>
	private bool[] flag;
	public Image ygna;
	public Image na;

	//Returning a random land-prefab(with a random rotation)
	public GameObject RandomGetter{
		// Picks one of the first eight prefabs. Index 0 is never rotated; the others get one of
		// the six angles, 0 to 300 degrees (Random.Range with ints excludes its upper bound).
		get{
			GameObject tmp = null;
			float[] angles = new float[]{ 0, 60, 120, 180, 240, 300 };
			// The integer overload of Random.Range excludes its upper bound, so indexes run from 0
			// to 7. Prefabs therefore needs at least eight entries.
			int num = Random.Range (0, 8);
			tmp = Instantiate (Prefabs [num]);
			if (num != 0) {
				int angleIndex = Random.Range (0, 6);
				tmp.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, angles [angleIndex]));
			}
			tmp.transform.SetParent (transform);
			tmp.transform.localScale = Vector3.one;
			// Instantiate appends "(Clone)" to the name. Copying the prefab name back lets the
			// name saved to PlayerPrefs match the case labels used by the restore switch in Start.
			tmp.name = Prefabs [num].name;
			return tmp;
		}
	}
	public bool IsFailed{
		get{
			// Builds a probe from each waiting piece's CheckPrefab, at 1.5 scale and with the
			// piece's rotation, and asks its CheckFailure whether it fits anywhere on the board.
			// The getter returns false at the first piece that fits and true only when none of the
			// three fits.
			GameObject[] searchers = new GameObject[3];
			CheckFailure[] cf = new CheckFailure[3];
			for(int i=0 ; i<3 ;i++){
				searchers [i] = KVS [SearchersOriginalPositions [i]];
				GameObject gm = Instantiate (searchers [i].GetComponent<LandSearcher> ().CheckPrefab);
				gm.transform.SetParent (transform);
				gm.transform.localScale = new Vector3 (1.5f, 1.5f, 1f);
				gm.transform.rotation = searchers [i].transform.rotation;
				cf [i] = gm.GetComponent<CheckFailure> ();
				cf [i].LM = lm;
				if (cf [i].AtLeastHaveOneLand == true) {
					return false;
				}
			}
			return true;
		}
	}
	void Start(){
		MyClass.AdJustUILayoutOnIPhoneX (outline, false);
		ChineseLanguageSwitcher ();
		// Seven flags match the seven thresholds. The saved "flag" value is the index of the last
		// threshold granted, so every flag up to it is set: a saved 2 marks the 1000, 3000 and
		// 8000 thresholds as earned. With no saved key, num stays -1 and the loop does not run.
		flag = new bool[7];
		int num = -1;
		if (PlayerPrefs.HasKey ("flag")) {
			num = PlayerPrefs.GetInt ("flag");
			for (int i = 0; i <= num; i++) {
				flag [i] = true;
			}
		}
		OffSet = UpPoint.transform.position.y - DownPoint.transform.position.y;
		// Cell keys join the name and both indexes, so cell (1, 2) uses "IsOccupied12". GetInt
		// returns 0 for missing keys, so a fresh game leaves every cell free. This loop only sets
		// cells to occupied and never clears them.
		for(int i=0 ; i<lm.container.GetLength (0) ; i++){
			for(int j=0 ; j<lm.container.GetLength (1) ; j++){
				if (PlayerPrefs.GetInt ("IsOccupied" + i + j) == 1) {
					lm.container [i, j].GetComponent<Image> ().sprite = OccupiedSprite;
					lm.IsOccupied [i, j] = true;
				}
				if (PlayerPrefs.GetInt ("IsOccupied_left" + i + j) == 1) {
					lm.IsOccupied_left [i, j] = true;
				}
				if (PlayerPrefs.GetInt ("IsOccupied_right" + i + j) == 1) {
					lm.IsOccupied_right [i, j] = true;
				}
			}
		}
		// KVS must exist before the loop below adds the three pieces to it.
		KVS = new KeyValueSaver ();
		SearchersOriginalPositions = new Vector3[] {new Vector3 (-240, -520, 0),new Vector3 (0, -520, 0),new Vector3 (240, -520, 0)};
		GameObject land = null;
		for(int i=0 ; i<3 ; i++){
			// An empty or missing name means slot i has no saved piece, so a random one is drawn.
			if (PlayerPrefs.GetString ("Name" + i) == string.Empty) {
				land = RandomGetter;
			}
			else {
				//Restore land from local.
				switch (PlayerPrefs.GetString ("Name" + i)) {
				// Maps each saved name back to its prefab index. "OOT" uses index 7, while the
				// other names use indexes 0 to 6. The saved z angle restores the piece's rotation.
				case "One":
					land = Instantiate (Prefabs [0]);
					land.name = "One";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				case "OO":
					land = Instantiate (Prefabs [1]);
					land.name = "OO";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				case "OO_Up":
					land = Instantiate (Prefabs [2]);
					land.name = "OO_Up";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				case "OOT":
					land = Instantiate (Prefabs [7]);
					land.name = "OOT";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				case "OT":
					land = Instantiate (Prefabs [3]);
					land.name = "OT";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				case "OT_Up":
					land = Instantiate (Prefabs [4]);
					land.name = "OT_Up";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				case "OZ":
					land = Instantiate (Prefabs [5]);
					land.name = "OZ";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				case "TT":
					land = Instantiate (Prefabs [6]);
					land.name = "TT";
					land.transform.SetParent (transform);
					land.transform.localScale = Vector3.one;
					land.transform.rotation = Quaternion.Euler (0, 0, PlayerPrefs.GetInt ("rotation" + i));
					break;
				}
			}
			//Preserve land to local.
			PlayerPrefs.SetInt ("rotation" + i, (int)(land.transform.rotation.eulerAngles.z));
			PlayerPrefs.SetString ("Name" + i, land.name);
			land.transform.localPosition = SearchersOriginalPositions [i];
			// Stores the world position that results from the local slot position.
			land.GetComponent<LandSearcher> ().OriginalPosition = land.transform.position;
			KVS.Add (SearchersOriginalPositions [i], land);
		}
		score = PlayerPrefs.GetInt ("Score", 0);
		ScoreText.text = PlayerPrefs.GetInt ("Score", 0).ToString ();
		BestScoreText.text = PlayerPrefs.GetInt ("BestScore", 0).ToString ();

	}

	//Updating GameObjects on scene
	void Update(){
		//Changing lands & Checking Eliminable
		if (IsLandDownSuccessfully == true) {
			// RandomGetter creates the new piece at this point. StartCoroutine runs
			// PositionAssigner up to its first yield before returning, so all three KVS slots are
			// filled again before Eliminator reads them in BtnDisabler and Teller.
			StartCoroutine (PositionAssigner (KVS, SearchersOriginalPositions, RandomGetter));
			StartCoroutine (Eliminator ());
			IsLandDownSuccessfully = false;		//entering running time into Idle time
		}
		//Checking new achievement
		IsGetAchievement();
	}
	//Chinese translation
	private void ChineseLanguageSwitcher(){
		// Only Simplified Chinese swaps in translated sprites. Other languages keep the sprites
		// set in the scene.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			//NoMoreValid
			NoMoreValid.GetComponent<Image> ().sprite = CS.NMV;
			ScoreImage.sprite = CS.gp_score;
			// SetNativeSize resizes the image to match the translated sprite.
			ScoreImage.SetNativeSize ();
			BestScoreImage.sprite = CS.gp_bestscore;
			BestScoreImage.SetNativeSize ();
			ywng.sprite = CS.ywng;

			//btn
			LanguageSwitcher(yes,CS.yes,CS.yes_pressed);
			LanguageSwitcher(no,CS.no,CS.no_pressed);
			LanguageSwitcher (share, CS.share, CS.share_pressed);
			ygna.sprite = CS.ygna;
		}
	}
	//Button language switcher
	private void LanguageSwitcher(Button btn, Sprite s , Sprite ps){
		btn.GetComponent<Image> ().sprite = s;
		// SpriteState is a struct, so the code edits a copy and then assigns it back to the
		// button.
		SpriteState sprs = btn.spriteState;
		sprs.pressedSprite = ps;
		btn.spriteState = sprs;
	}

	//Final winners will get this function to do some adjustantment.
	private void Teller(){
		// Runs at the end of every Eliminator pass, whether or not any line was cleared.
		if (IsFailed) {
			for (int i = 0; i < 3; i++) {
				KVS [SearchersOriginalPositions [i]].GetComponent<LandSearcher> ().Btn.GetComponent<EventTrigger> ().enabled = false;
			}
			// A missing or zero "IsSoundOff" value means sound is on.
			if (PlayerPrefs.GetInt ("IsSoundOff") == 0) {
				AS.clip = AC [5];
				AS.Play ();
			}
			Invoke ("bgactivater", 2f);
			Failed_Or_win ();
		}
	}

	//reposition landsearchers & create a new search.
	private IEnumerator PositionAssigner(KeyValueSaver _kvs, Vector3[] vec,GameObject _gameobject){
		// The new piece stays hidden and parked off to the side until it slides in.
		_gameobject.SetActive (false);
		_gameobject.transform.localPosition = new Vector3(1000,-490,0);
		//Setting parent landssearches positon.
		for(int i = 0 ; i < vec.Length - 1 ; i++){
			// When slot i is empty, it takes the piece from slot i+1. Placing the middle piece
			// leaves slot 1 empty, which then takes slot 2. Placing the left piece shifts both.
			// Placing the right piece shifts nothing, and only slot 2 is refilled below.
			if (_kvs [vec [i]] == null) {
				_kvs [vec [i]] = _kvs [vec [i + 1]];
				PlayerPrefs.SetString ("Name" + i, _kvs [vec [i]].name);
				PlayerPrefs.SetInt ("rotation" + i,(int)_kvs[vec[i]].transform.rotation.eulerAngles.z);
				// A temporary child converts the local slot position into the world position that
				// iTween.MoveTo moves toward.
				GameObject slot = new GameObject ();
				slot.transform.SetParent (transform);
				slot.transform.localPosition = vec [i];
				Vector3 dest = slot.transform.position;
				Destroy (slot);
				iTween.MoveTo (_kvs [vec [i]], dest, 1);

				// OriginalPosition is set to the destination at once, before the tween finishes.
				_kvs [vec [i]].GetComponent<LandSearcher> ().OriginalPosition = dest;
				_kvs [vec [i + 1]] = null;
			}
		}
		//seek a new land from arry and instantiate it,let it be the last element of landsearchers
		GameObject lastSlot = new GameObject ();
		lastSlot.transform.SetParent (transform);
		lastSlot.transform.localPosition = vec [vec.Length - 1];
		Vector3 dest1 = lastSlot.transform.position;
		Destroy (lastSlot);
		_kvs [vec [vec.Length - 1]] = _gameobject;

		// Index 2 is the last of the three slots, so it matches vec.Length - 1.
		PlayerPrefs.SetString ("Name" + 2, _kvs [vec [vec.Length - 1]].name);
		PlayerPrefs.SetInt ("rotation" + 2, (int)_kvs[vec[vec.Length - 1]].transform.rotation.eulerAngles.z);
		_kvs [vec [vec.Length - 1]].GetComponent<LandSearcher> ().OriginalPosition = dest1;
		// The new piece waits 0.3 seconds before it appears and slides in.
		yield return new  WaitForSeconds (0.3f);
		_gameobject.SetActive (true);
		iTween.MoveTo (_gameobject, dest1, 1);
	}

	public void OnHomeBtnClicked(){
		Application.LoadLevel ("FirstPage");
	}
	public void OnReStartBtnClicked(){
		// Brings the restart confirmation panel to the front.
		RSBG.transform.SetAsLastSibling ();
		RSBG.SetActive (true);
	}
	public void OnYesBtnClicked(){
		// After MyClass.Delletableprefs, reloading GamePage lets Start build a new board.
		MyClass.Delletableprefs ();
		//Reset all.
		Application.LoadLevel ("GamePage");
	}
	public void OnNoBtnClicked(){
		RSBG.SetActive (false);
	}
	public void IsGetAchievement(){
		// The else-if chain grants at most one threshold per call. If a score of 3500 arrives with
		// no flags set, flag[0] is granted on one frame and flag[1] on the next. Each grant saves
		// its index and starts the achievement animation.
		if (score >= 1000 && flag [0] == false) {
			flag [0] = true;
			//save to local
			PlayerPrefs.SetInt ("flag", 0);
			StartCoroutine (NewAchievementSpriteAssigner());
		} else if (score >= 3000 && flag [1] == false) {
			flag [1] = true;
			//save to local
			PlayerPrefs.SetInt ("flag", 1);
			StartCoroutine (NewAchievementSpriteAssigner());
		} else if (score >= 8000 && flag [2] == false) {
			flag [2] = true;
			//save to local
			PlayerPrefs.SetInt ("flag", 2);
			StartCoroutine (NewAchievementSpriteAssigner());
		} else if (score >= 15000 && flag [3] == false) {
			flag [3] = true;
			//save to local
			PlayerPrefs.SetInt ("flag", 3);
			StartCoroutine (NewAchievementSpriteAssigner());
		} else if (score >= 30000 && flag [4] == false) {
			flag [4] = true;
			//save to local
			PlayerPrefs.SetInt ("flag", 4);
			StartCoroutine (NewAchievementSpriteAssigner());
		} else if (score >= 50000 && flag [5] == false) {
			flag [5] = true;
			//save to local
			PlayerPrefs.SetInt ("flag", 5);
			StartCoroutine (NewAchievementSpriteAssigner());
		} else if (score >= 100000 && flag [6] == false) {
			flag [6] = true;
			//save to local
			PlayerPrefs.SetInt ("flag", 6);
			StartCoroutine (NewAchievementSpriteAssigner());
		}
	}
	private void disabler(){
		// Called one second after the achievement animation starts.
		na.gameObject.SetActive (true);
	}
	// Setting Sprite and AnimationClip.
	private IEnumerator NewAchievementSpriteAssigner(){
		// The title moves one step per call along the chain "" → Rookie → Senior → Bachelor →
		// Master → Doctor → Talent → MadMan, whichever threshold fired. At MadMan, and for any
		// unknown value, tmpsprite keeps na's current sprite and the saved title does not change.
		string exAchievement = PlayerPrefs.GetString("Achievement");
		Sprite  tmpsprite = na.sprite;
		switch (exAchievement) {
		case "":
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				tmpsprite = CS.cn_rookie;
			} else {
				tmpsprite = CS.rookie;
			}
			exAchievement = "Rookie";
			break;
		case "Rookie":
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				tmpsprite = CS.cn_senior;
			} else {
				tmpsprite = CS.senior;
			}
			exAchievement = "Senior";
			break;
		case "Senior":
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				tmpsprite = CS.cn_bachelor;
			} else {
				tmpsprite = CS.bachelor;
			}
			exAchievement = "Bachelor";
			break;
		case "Bachelor":
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				tmpsprite = CS.cn_master;
			} else {
				tmpsprite = CS.master;
			}
			exAchievement = "Master";
			break;
		case "Master":
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				tmpsprite = CS.cn_doctor;
			} else {
				tmpsprite = CS.doctor;
			}
			exAchievement = "Doctor";
			break;
		case "Doctor":
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				tmpsprite = CS.cn_talent;
			} else {
				tmpsprite = CS.talent;
			}
			exAchievement = "Talent";
			break;
		case "Talent":
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				tmpsprite = CS.cn_madman;
			} else {
				tmpsprite = CS.madman;
			}
			exAchievement = "MadMan";
			break;
		case "MadMan":
			break;
		}
		//save to local
		PlayerPrefs.SetString ("Achievement",exAchievement);
		//set sprite
		na.sprite = tmpsprite;
		// Shows the panel, then after 0.3 seconds starts child 1's animation, and after another
		// 0.3 seconds starts child 0's. ygna must therefore have at least two children.
		ygna.transform.parent.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		ygna.transform.GetChild (1).gameObject.SetActive (true);
		ygna.transform.GetChild (1).GetComponent<Animator> ().Play ("Achiement_anim");
		yield return new WaitForSeconds (0.3f);
		ygna.transform.GetChild (0).gameObject.SetActive (true);
		ygna.transform.GetChild (0).GetComponent<Animator> ().Play ("Light_anim");
		Invoke ("disabler", 1);
		if (PlayerPrefs.GetInt ("IsSoundOff") == 0) {
			// Plays on the main camera's AudioSource, not on AS.
			Camera.main.GetComponent<AudioSource> ().clip = AC [6];
			Camera.main.GetComponent<AudioSource> ().Play ();
		}
	}

	public void OnCloseBtnClicked(){
		// Hides the panel and both children, so the next grant replays from a hidden state.
		ygna.transform.parent.gameObject.SetActive (false);
		ygna.transform.GetChild (1).gameObject.SetActive (false);
		ygna.transform.GetChild (0).gameObject.SetActive (false);
	}

	private void Failed_Or_win(){
		// Brought to the front, then moved along a two-point path to 20 units below this object,
		// with elastic easing after a 0.5 second delay.
		NoMoreValid.transform.SetAsLastSibling ();
		Vector3 previousPos = NoMoreValid.transform.position;
		Vector3[] path = new Vector3[]{ previousPos
			,transform.position + Vector3.down *20};
		iTween.MoveTo (NoMoreValid,iTween.Hash(
			"path",path,
			"time",0.5f,
			"easetype",iTween.EaseType.easeOutElastic,
			"Delay",0.5f));
		//Setting highest score
		int BestScore = PlayerPrefs.GetInt("BestScore", 0);
		// The best score is updated only when the session beats it strictly.
		// JSPEvents.IsSuperBestScore tells the result scene that a new best was set.
		if (score > BestScore) {
			BestScore = score;
			PlayerPrefs.SetInt ("BestScore", BestScore);
			JSPEvents.IsSuperBestScore = true;
		}
		MyClass.Delletableprefs();
		// The result scene loads two seconds later, after the panel animation.
		Invoke ("LoadJSP", 2);
	}

	//Eliminate lands.
	private IEnumerator Eliminator(){
		// Each entry of lm.lst holds the cells of one filled line. The front entry of lm.numbers
		// names that line's grid (0 main, 1 left, 2 right) and is removed after each line, so the
		// two lists stay aligned.
		if(lm.IsSomeRowOrColFilled ()==true){
			//Range previous color and cleanup Background position
			int recorder = 1;
			// Dragging is disabled for the whole animation, which takes about 0.9 seconds per
			// line.
			BtnDisabler ();
			foreach (GameObject[] obj in lm.lst) {
				foreach (GameObject ver in obj) {
					Image img = ver.GetComponent<Image> ();
					img.sprite = OriginalSprite;
					//set the status of land to false.
					for (int i = 0; i < 9; i++) {
						for (int j = 0; j < 9; j++) {
							if (ver == lm.container [i, j]) {
								lm.IsOccupied [i, j] = false;
								PlayerPrefs.SetInt ("IsOccupied" + i + j, 0);
								// The flying score appears over the cell whose column equals half
								// the line length. For a 9-cell line, that is column 4.
								if (lm.numbers [0] == 0 && j == obj.Length / 2) {
									FlyScorePos = ver.transform.position;
								}
							}
							if (ver == lm.container_left [i, j]) {
								lm.IsOccupied_left [i, j] = false;
								PlayerPrefs.SetInt ("IsOccupied_left" + i + j, 0);
								if (lm.numbers [0] == 1 && j == obj.Length / 2) {
									FlyScorePos = ver.transform.position;
								}
							}
							if( ver == lm.container_right[i,j]){
								lm.IsOccupied_right[i,j]= false;
								PlayerPrefs.SetInt ("IsOccupied_right" + i + j, 0);
								if (lm.numbers [0] == 2 && j == obj.Length / 2) {
									FlyScorePos = ver.transform.position;
								}
							}
						}
					}
					//renew the animator for cell
					ver.SetActive (false);
					ver.SetActive (true);
					ver.GetComponent<Animator> ().enabled = true;
				}
				//pop first element of the List.
				lm.numbers.RemoveAt (0);
				//Updating score on board
				float flyScore = recorder * Mathf.Pow (obj.Length, 2);
				score += (int)flyScore;
				PlayerPrefs.SetInt ("Score", score);
				// The first line plays AC[0], the second AC[1], and the third and later lines
				// AC[2].
				SoundEffectControl (recorder - 1);
				ScoreText.text = score.ToString ();
				Text flytxt = FlyingScore.GetComponent<Text> ();
				flytxt.text = flyScore.ToString ();
				FlyingScore.transform.position = FlyScorePos;
				Animator fyAni = FlyingScore.GetComponent<Animator> ();
				// The animator stays off while the text is moved, then restarts after 0.3 seconds.
				fyAni.enabled = false;
				FlyingScore.SetActive (true);
				yield return new WaitForSeconds (0.3f);
				fyAni.enabled = true;
				iTween.MoveTo (FlyingScore, new Vector3 (FlyScorePos.x, FlyScorePos.y + 30, FlyScorePos.z), 0.5f);
				recorder++;
				yield return new WaitForSeconds (0.6f);
				FlyingScore.SetActive (false);
			}
			//Set animator of lands to be false
			AnimatorDisabler ();
			// Cleared so the next placement starts with an empty list.
			lm.lst.Clear ();
			BtnEnabler ();
		}
		// Check whether failed or not.
		Teller();
	}

	//JSP page when game is over.
	private void LoadJSP(){
		// The score is passed through a static field because the current scene is unloaded.
		JSPEvents.score = score;
		Application.LoadLevel ("JSPage");
	}
	// Sharing the best score.
	public void OnShareBtnClicked(){
		// Only the Simplified Chinese share call is given the saved best score.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			SdkToU3d.TencentShare (PlayerPrefs.GetInt ("BestScore"));
		} else {
			SdkToU3d.FBShare ();
		}
	}
	//Activating background
	private void bgactivater(){
		bg.SetActive (true);
		bg.transform.SetAsLastSibling ();
	}
	//Disabled animator component
	private void AnimatorDisabler(){
		foreach( GameObject[] gmg in lm.lst){
			foreach (GameObject ver in gmg) {
				ver.GetComponent<Animator> ().enabled = false;
			}
		}
	}
	//To avoid disturbing, disable the event triggers.
	private void BtnDisabler(){
		for(int i=0 ; i<3 ;i++){
			KVS [SearchersOriginalPositions [i]].GetComponent<LandSearcher>().Btn.GetComponent<EventTrigger> ().enabled = false;
		}
	}
	//Enable the event triggers again.
	private void BtnEnabler(){
		for(int i=0 ; i<3 ;i++){
			KVS [SearchersOriginalPositions [i]].GetComponent<LandSearcher> ().Btn.GetComponent<EventTrigger> ().enabled = true;
		}
	}
	//Controller sound effect
	private void SoundEffectControl(int num){
		//playing AudioClip when bool is false.
		if (PlayerPrefs.GetInt ("IsSoundOff") == 0) {
			// Any index above 2 reuses AC[2].
			if (num <= 2) {
				AS.clip = AC [num];
			} else {
				AS.clip = AC [2];
			}
			AS.Play ();
		}
	}
}
