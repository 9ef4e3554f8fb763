/*
 * Tests for the title page, whose FirstPageEvents sits on the Canvas. They check the saved sound
 * state and achievements shown on open, the art and logo tint chosen by language, the start
 * button, and the settings background's exit animation with its delayed hide. They also cover the
 * help and achievement panels, the sound toggle, and the buttons that print SDK calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitlePageTests : Play
{
	static FirstPageEvents Page => GameObject.Find("Canvas").GetComponent<FirstPageEvents>();

	[Fact]
	public void OpensWithSavedSoundBadgesAndChineseArt()
	{
		PlayerPrefs.SetInt("IsSoundOff", 1);
		PlayerPrefs.SetString("Achievement", "Senior");
		Chinese();
		Player.Open();
		// With sound saved as off, opening must not start the music.
		Assert.DoesNotContain("[sound] music", Printed.ToString());
		Assert.Equal("CS.soundoff", Page.Sound.GetComponent<Image>().sprite.name);
		// A saved "Senior" gives the earned Chinese art for rookie and senior and the "_no" art
		// for bachelor.
		Assert.Equal(new[] { "CS.cn_rookie", "CS.cn_senior", "CS.cn_bachelor_no" }, new[] { Page.rookie, Page.senior, Page.bachelor }.Select(i => i.sprite.name));
		Assert.Equal("CS.start", Page.start.GetComponent<Image>().sprite.name);
		// The logo's red channel is 90/255 under Chinese.
		Assert.Equal(90 / 255f, GameObject.Find("logo").GetComponent<Image>().color.r);
	}

	[Theory]
	[InlineData("zh-TW", 90 / 255f)]
	[InlineData("en-US", 0f)]
	public void OnlySimplifiedChineseSwapsArtButEveryChineseTints(string culture, float red)
	{
		Chinese(culture);
		Player.Open();
		Assert.Contains("[sound] music", Printed.ToString());
		Assert.Equal(red, GameObject.Find("logo").GetComponent<Image>().color.r);
		// Under zh-TW the logo is still tinted, but the start art stays the default one.
		Assert.Equal("start", Page.start.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void StartOpensTheGamePage()
	{
		Player.Open();
		Do("click start");
		Assert.Equal("GamePage", Engine.level);
	}

	[Fact]
	public void SettingsBackgroundPlaysExitsAndHidesHalfASecondLater()
	{
		Player.Open();
		Do("click setting");
		var sjk = GameObject.Find("SJK").GetComponent<Animator>();
		// Invoked directly on the background's Button rather than through Do.
		GameObject.Find("bg").GetComponent<Button>().onClick.Invoke();
		Player.Run(0.4f);
		// At 0.4 s the overlay is still up while the exit animation plays; by 0.6 s it is gone.
		Assert.True(Active("ZheZhao"));
		Assert.Equal("SjkExit_anim", sjk.state);
		Player.Run(0.2f);
		Assert.False(Active("ZheZhao"));
	}

	[Theory]
	[InlineData("htp", "HTP", "htpimage")]
	[InlineData("achievement", "TitleBg", "close")]
	public void PanelsOpenAndClose(string open, string panel, string close)
	{
		Player.Open();
		Do("click " + open);
		Assert.True(Active(panel));
		Do("click " + close);
		Assert.False(Active(panel));
	}

	[Fact]
	public void SoundButtonFlipsSavedStateArtAndMusic()
	{
		Player.Open();
		var music = GameObject.Find("MusicPlayer").GetComponent<AudioSource>();
		Do("click sound");
		Assert.Equal(1, PlayerPrefs.GetInt("IsSoundOff"));
		// Turning sound off saves 1, shows the off sprite and stops the music; turning it back on
		// saves 0, sets the on pressed sprite and plays the music again.
		Assert.Equal("SoundOffSprite", Page.Sound.GetComponent<Image>().sprite.name);
		Assert.False(music.isPlaying);
		Do("click sound");
		Assert.Equal(0, PlayerPrefs.GetInt("IsSoundOff"));
		Assert.Equal("SoundOnPressedSprite", Page.Sound.spriteState.pressedSprite.name);
		Assert.True(music.isPlaying);
	}

	[Theory]
	[InlineData("rank", "OpenGameCenter")]
	[InlineData("moregame", "MoreGames")]
	[InlineData("contactus", "SendEmail")]
	[InlineData("rate", "Comment")]
	public void PlatformButtonsReachTheSdk(string button, string call)
	{
		Player.Open();
		Do("click " + button);
		// Each button prints its own SDK call name after "[sdk] ".
		Assert.Contains("[sdk] " + call, Printed.ToString());
	}
}
