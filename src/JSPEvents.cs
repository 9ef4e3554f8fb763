/*
 * Runs the results screen. It shows the static score and the saved best, and it offers either the
 * rtc continue button or the WatchAds one, depending on the "rtc" flag. It also spends a
 * "ResurgenceCount" budget that reads as 5 when unset. Both continue handlers save score under
 * "Score" and reload "GamePage".
 */
using UnityEngine;
using UnityEngine.UI;

public class JSPEvents : MonoBehaviour
	{
	/// <summary>
	/// Static, so the value held when this scene loads is what Start shows.
	/// </summary>
	public static int score;
	public static bool IsSuperBestScore;
	public Text Score;
	public Text BestScore;
    public GameObject NewBestScoreImage;
    public ChineseSprites CS;
    public Button home;
    public Button restart;
    public Image BestScoreImage;
    public Image ScoreImage;
    public Button rtc;
    public GameObject FaceBook;
    public GameObject WatchAds;
    public GameObject TencentShare;
    public Text ResurgenceCount;
	void Start()
		{
            ChineseLanguageInitializer();

        
		BestScore.text = PlayerPrefs.GetInt("BestScore").ToString();
        Invoke("Activater", 0.5f);
			// Once rtc is 1 the rtc continue has been used, so only the WatchAds button is turned
			// on; until then only rtc is.
			if(PlayerPrefs.GetInt("rtc") == 1)
			{
				WatchAds.SetActive(true);
			}
			else
			{
				rtc.gameObject.SetActive(true);
			}
		Score.text = score.ToString();
        ResurgenceCount.text = "*" + PlayerPrefs.GetInt("ResurgenceCount", 5);
			// With the budget at 0 the WatchAds button stays visible but cannot be pressed.
			if(PlayerPrefs.GetInt("ResurgenceCount", 5) ==0)
			{
				WatchAds.GetComponent<Button>().interactable = false;
			}
        SdkToU3d.ReportScore(PlayerPrefs.GetInt("BestScore"));
        SdkToU3d.OverGame();
		}
		


	void Update()
		{
		}
    public void SFLJESLKFJLSesresrJKE()
    {
        RubbishCode89.AutoGBCodeBROJQWDHBZGAS();
        RubbishCode89.AutoGBCodeCHMEGBSAMEOGUL();
        RubbishCode89.AutoGBCodeDSKUDHKGQU();
        RubbishCode89.AutoGBCodeDTPGLCALT();
    }
    public void SFLJESLKFJLfaesfSJKE1()
    {
        RubbishCode89.AutoGBCodeEWHXQS();
        RubbishCode89.AutoGBCodeFOHHVRK();
        RubbishCode89.AutoGBCodeFSGHRZEFWFXUWV();
        RubbishCode89.AutoGBCodeHKDNTM();
    }
    /// <summary>
    /// Only Simplified Chinese changes anything here. Sprites are swapped, SetNativeSize resizes
    /// each image to its new sprite's pixel size, FaceBook is hidden and TencentShare is shown.
    /// </summary>
    private void ChineseLanguageInitializer()
        {
        if(Application.systemLanguage ==SystemLanguage.ChineseSimplified)
            {
            NewBestScoreImage.GetComponent<Image>().sprite = CS.newflag;
            ScoreImage.sprite = CS.jsp_score;
            ScoreImage.SetNativeSize();
            BestScoreImage.sprite = CS.jsp_bestscore;
            BestScoreImage.SetNativeSize();
            LanguageSwitcher(rtc, CS.rtc, CS.rtc_pressed);
            LanguageSwitcher(restart, CS.restart, CS.restart_pressed);
            LanguageSwitcher(home, CS.home, CS.home_pressed);
            FaceBook.SetActive(false);
            home.GetComponent<Image>().SetNativeSize();
            LanguageSwitcher(WatchAds.GetComponent<Button>(), CS.watch_ads, CS.watch_ads_pressed);
            TencentShare.SetActive(true);
            }
        }
    private void LanguageSwitcher(Button btn, Sprite s, Sprite ps)
        {
        btn.GetComponent<Image>().sprite = s;
        SpriteState first = btn.spriteState;
        first.pressedSprite = ps;
        btn.spriteState = first;
        }
	public void OnRestartBtnClicked ()
		{
		Application.LoadLevel("GamePage");
		// The write after the load call still runs, because that call does not end this method. An
		// exhausted budget is refilled to 5; any other count carries over.
		if(PlayerPrefs.GetInt("ResurgenceCount", 5) ==0)
		{
		PlayerPrefs.SetInt("ResurgenceCount", 5);
		}
		}

	public void OnHomeBtnClicked ()
		{
		Application.LoadLevel("FirstPage");
		}

	public void OnFirendsBtnClicked ()
		{
        SdkToU3d.FBLogIn();
		}

	public void OnRTCBtnClicked ()
		{
		Application.LoadLevel("GamePage");
		PlayerPrefs.SetInt("Score", score);
		// Marks rtc as used, so the next results screen offers WatchAds instead.
		PlayerPrefs.SetInt("rtc", 1);
        SdkToU3d.Comment();
		}
	public void SFLJESLKFJLSJKE()
	{
		RubbishCode89.AutoGBCodeBROJQWDHBZGAS();
		RubbishCode89.AutoGBCodeCHMEGBSAMEOGUL();
		RubbishCode89.AutoGBCodeDSKUDHKGQU();
		RubbishCode89.AutoGBCodeDTPGLCALT();
	}
	public void SFLJESLKFJLSJKE1()
	{
		RubbishCode89.AutoGBCodeEWHXQS();
		RubbishCode89.AutoGBCodeFOHHVRK();
		RubbishCode89.AutoGBCodeFSGHRZEFWFXUWV();
		RubbishCode89.AutoGBCodeHKDNTM();
	}
	public void OnWatchAdsBtnClicked ()
		{
		Application.LoadLevel("GamePage");
		PlayerPrefs.SetInt("Score", score);
		// Spends one from the budget. From 5 it saves 4; from 1 it saves 0, so the next results
		// screen disables the button. From 0, restCount is -1, nothing is saved and this screen's
		// button is disabled.
		int restCount = PlayerPrefs.GetInt("ResurgenceCount", 5);
		restCount--;
		if(restCount >= 0)
		{
		PlayerPrefs.SetInt("ResurgenceCount", restCount);
		}
		else
		{
		WatchAds.GetComponent<Button>().interactable= false;
		}
        SdkToU3d.ShowUnityAds();
		}

	/// <summary>
	/// Clears the flag after showing the image, so a record is flagged on one results screen only.
	/// </summary>
	private void Activater()
		{
		if(IsSuperBestScore)
		{
			NewBestScoreImage.SetActive(true);
			IsSuperBestScore = false;
		}
		}

    public void OnTencentBtnClicked()
		{
            SdkToU3d.TencentShare(PlayerPrefs.GetInt("BestScore"));
		}
	}
