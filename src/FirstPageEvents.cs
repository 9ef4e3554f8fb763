/*
 * Runs the title screen. Start gathers the seven badge images and two sprite lists in the same
 * rank order. For Simplified Chinese it swaps the button, title and badge artwork for CS sprites,
 * then marks earned badges from the saved "Achievement" string. It keeps one music player across
 * scene loads and keeps its playback and the Sound button's sprites in step with the PlayerPrefs
 * flag "IsSoundOff", where 0 means on and 1 means off.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class FirstPageEvents : MonoBehaviour
{

    public RectTransform outLine;

    //中间页设定
    public GameObject ZheZhao;
    public GameObject SJK;
    public GameObject zz;
    public GameObject HTP;

	public GameObject MusicPlayer;

	/// <summary>
	/// Static, so once the first Start sets it, it stays true for the rest of the run however often
	/// this scene is reloaded.
	/// </summary>
	public static bool IsNotFirstTime;

	public Sprite SoundOffSprite;
	public Sprite SoundOffPressedSprite;
	public Sprite SoundOnSprite;
	public Sprite SoundOnPressedSprite;
	public Button Sound;
	public Button start;
	public Button contactus;
	public Button htp;
	public Button moregame;
	public Button rank;
	public Button rate;
	public Image npg;

    private GameObject M_player;

    public ChineseSprites CS;
    public Image title;

    public Image rookie;
    public Image senior;
    public Image bachelor;
    public Image master;
    public Image doctor;
    public Image talent;
    public Image madman;

    /// <summary>
    /// Index 0 to 6 runs from rookie to madman. cnBadgeSprites and badgeSprites must hold the
    /// matching sprite at the same index, because SpriteAssigner copies by position.
    /// </summary>
    private List<Image> badges;
    private List<Sprite> cnBadgeSprites;
    private List<Sprite> badgeSprites; 
    public GameObject TitleBg;

	// Use this for initialization 
	void Start() 
	{
        MyClass.AdJustUILayoutOnIPhoneX(outLine, false);
        MyClass.isUseSdk = true;
        Input.multiTouchEnabled = false;
        badges = new List<Image>();
        cnBadgeSprites = new List<Sprite>();
        badgeSprites = new List<Sprite>();

        badges.Add(rookie);
        badges.Add(senior);
        badges.Add(bachelor);
        badges.Add(master);
        badges.Add(doctor);
        badges.Add(talent);
        badges.Add(madman);

        cnBadgeSprites.Add(CS.cn_rookie);
        cnBadgeSprites.Add(CS.cn_senior);
        cnBadgeSprites.Add(CS.cn_bachelor);
        cnBadgeSprites.Add(CS.cn_master);
        cnBadgeSprites.Add(CS.cn_doctor);
        cnBadgeSprites.Add(CS.cn_talent);
        cnBadgeSprites.Add(CS.cn_madman);

        badgeSprites.Add(CS.rookie);
        badgeSprites.Add(CS.senior);
        badgeSprites.Add(CS.bachelor);
        badgeSprites.Add(CS.master);
        badgeSprites.Add(CS.doctor);
        badgeSprites.Add(CS.talent);
        badgeSprites.Add(CS.madman);
        Application.targetFrameRate= 60;

        // Has to run after the three lists are filled, since it ends in AchievementSpriteAssigner.
        // It also has to run before the sound sprites are applied below, since it may replace the
        // four Sound*Sprite fields with Chinese versions.
        ChineseLanguageInitializer();

		// The static flag outlives scene loads. The first load keeps this MusicPlayer across
		// scenes, and every later return to this scene destroys its fresh copy so only one player
		// exists. Destroy takes effect only after this frame, so the copy is first deactivated,
		// which keeps GameObject.Find below from returning it.
		if(IsNotFirstTime ==false)
		{
        DontDestroyOnLoad(MusicPlayer);
			IsNotFirstTime = true;
		}
		else
		{
			MusicPlayer.SetActive(false);
			Destroy(MusicPlayer);
		}

		// GameObject.Find returns only an active object with exactly this name, so the kept player
		// must stay named "MusicPlayer". If none is found, M_player is null and GetComponent
		// throws.
		M_player = GameObject.Find("MusicPlayer");

		AudioSource audio = M_player.GetComponent<AudioSource>();

		// A missing key reads as 0, so sound is on by default. The isPlaying check stops a return
		// to this scene from restarting a track the kept player is already playing.
		if(PlayerPrefs.GetInt("IsSoundOff") == 0 && audio.isPlaying ==false)
			{
			audio.Play();
			}




		// SpriteState is a struct, so this is a copy. Its change reaches the button only through
		// the assignment back to Sound.spriteState after the branch.
		SpriteState ss = Sound.spriteState;

		Image si = Sound.GetComponent<Image>();
		if(PlayerPrefs.GetInt("IsSoundOff") ==1)
			{
			ss.pressedSprite = SoundOffPressedSprite;
			si.sprite = SoundOffSprite;
			}
		else
			{
			ss.pressedSprite = SoundOnPressedSprite;
			si.sprite = SoundOnSprite;
			}
		
		Sound.spriteState = ss;
		}

	// Update is called once per frame
	void Update () 
	{
		}
    /// <summary>
    /// Only Simplified Chinese changes artwork; other languages keep the sprites set in the scene.
    /// Badge images first get the cn_*_no sprites, and AchievementSpriteAssigner, which runs for
    /// every language, then overwrites the earned ones.
    /// </summary>
    private void ChineseLanguageInitializer()
        {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
            LanguageSwitcher(start, CS.start, CS.start_pressed);
            LanguageSwitcher(contactus, CS.contactus, CS.contactus_pressed);
            LanguageSwitcher(htp, CS.htp, CS.htp_pressed);
            LanguageSwitcher(moregame, CS.moregame, CS.moregame_pressed);
            LanguageSwitcher(rank, CS.rank, CS.rank_pressed);
            LanguageSwitcher(rate, CS.rate, CS.rate_pressed);

            SoundOffSprite = CS.soundoff;
            SoundOffPressedSprite = CS.soundoff_pressed;
            SoundOnSprite = CS.soundon;
            SoundOnPressedSprite = CS.soundon_pressed;
            npg.sprite = CS.npg;

            title.sprite = CS.title;

            rookie.sprite = CS.cn_rookie_no;
            senior.sprite = CS.cn_senior_no;
            bachelor.sprite = CS.cn_bachelor_no;
            master.sprite = CS.cn_master_no;
            doctor.sprite = CS.cn_doctor_no;
            talent.sprite = CS.cn_talent_no;
            madman.sprite = CS.cn_madman_no;
            }
        AchievementSpriteAssigner();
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
    private void LanguageSwitcher(Button btn,Sprite s ,Sprite ps)
        {
        btn.GetComponent<Image>().sprite = s;
        SpriteState first = btn.spriteState;
        first.pressedSprite = ps;
        btn.spriteState = first;
        }
    private void AchievementSpriteAssigner()
    {
        // Turns the saved rank into a count of earned badges, the rank itself plus all below it:
        // "Master" gives 4, so rookie, senior, bachelor and master change. Matching is
        // case-sensitive ("MadMan"). A missing key reads as an empty string, matches no case and
        // leaves every badge unchanged.
        switch(PlayerPrefs.GetString("Achievement"))
        {
            case "Rookie":
                SpriteAssigner(1);
                break;
            case "Senior":
                SpriteAssigner(2);
                break;
            case "Bachelor":
                SpriteAssigner(3);
                break;
            case "Master":
                SpriteAssigner(4);
                break;
            case "Doctor":
                SpriteAssigner(5);
                break;
            case "Talent":
                SpriteAssigner(6);
                break;
            case "MadMan":
                SpriteAssigner(7);
                break;

        }
    }
    /// <summary>
    /// Fills badges 0 to i-1 with the earned sprite for the current language; an i above 7 would
    /// run past the lists and throw.
    /// </summary>
    private void SpriteAssigner(int i)
    {
        for(int j =0 ; j<i ; j++)
        {
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                badges[j].sprite = cnBadgeSprites[j];
            }
            else
            {
                badges[j].sprite = badgeSprites[j];
            }

        }
    }
	public void OnStartBtnClicked ()
	{
		Application.LoadLevel("GamePage");
    }

	public void OnSettingBtnClicked ()
	{
        ZheZhao.SetActive(true);
    }

	public void OnHTPBtnClicked ()
	{
        HTP.SetActive(true);
    }

	public void OnRankBtnClicked ()
	{
        SdkToU3d.OpenGameCenter();
    }

	/// <summary>
	/// Toggles from the stored flag. A value of 0 switches to off, saves 1 and stops the music; any
	/// other value switches to on, saves 0 and plays. Relies on M_player set in Start.
	/// </summary>
	public void OnSoundBtnClicked ()
	{
		SpriteState spriteState = Sound.spriteState;
		Image img = Sound.GetComponent<Image>();

		AudioSource audio = M_player.GetComponent<AudioSource>();
		if(PlayerPrefs.GetInt("IsSoundOff") ==0)
		{
		spriteState.pressedSprite = SoundOffPressedSprite;
		img.sprite = SoundOffSprite;
		PlayerPrefs.SetInt("IsSoundOff",1);
		audio.Stop();
		}
		else
		{
			spriteState.pressedSprite = SoundOnPressedSprite;
			img.sprite = SoundOnSprite;
			PlayerPrefs.SetInt("IsSoundOff",0);
			audio.Play();
		}

		Sound.spriteState = spriteState;
    }

	public void OnMoreGameBtnClicked ()
	{
        SdkToU3d.MoreGames();
    }

	public void OnCuntactUsBtnClicked ()
	{
        SdkToU3d.SendEmail();
    }

	public void OnRateBtnClicked ()
	{
        SdkToU3d.Comment();
	}

    public void OnHtpImageClicked ()
	{
        HTP.SetActive(false);
    }

    public void OnAchievementBtnClicked()
	{
            TitleBg.SetActive(true);
	}
    public void OnCloseBtnClicked()
	{
            TitleBg.SetActive(false);
	}
    /// <summary>
    /// Starts the two exit animations and hides ZheZhao, which OnSettingBtnClicked shows, only
    /// after 0.5 seconds so the animations have time to play.
    /// </summary>
    public void OnBg_BtnClicked (){
        SJK.GetComponent<Animator>().Play("SjkExit_anim");
        zz.GetComponent<Animator>().Play("zz_anim2");
        // Invoke finds the method by its name string, so renaming zhezhaodisabler would leave the
        // panel open.
        Invoke("zhezhaodisabler", 0.5f);
    }

    private void zhezhaodisabler(){
        ZheZhao.SetActive(false);
        }
	public void SFLJESLKFJLfsefsSJKE()
	{
		RubbishCode89.AutoGBCodeBROJQWDHBZGAS();
		RubbishCode89.AutoGBCodeCHMEGBSAMEOGUL();
		RubbishCode89.AutoGBCodeDSKUDHKGQU();
		RubbishCode89.AutoGBCodeDTPGLCALT();
	}
	public void SFLJESLKFJLSJKE1fsefsef()
	{
		RubbishCode89.AutoGBCodeEWHXQS();
		RubbishCode89.AutoGBCodeFOHHVRK();
		RubbishCode89.AutoGBCodeFSGHRZEFWFXUWV();
		RubbishCode89.AutoGBCodeHKDNTM();
	}
}
