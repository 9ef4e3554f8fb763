/*
 * Holds the screen design constants and two static helpers. One wipes PlayerPrefs while carrying
 * over a fixed set of keys. The other pulls a RectTransform's top and bottom edges inward on a
 * portrait iPhone X resolution.
 */
using UnityEngine;
using UnityEngine.UI;


public class MyClass : MonoBehaviour {
	//屏幕宽度
	public const int SCREEN_DESIGN_WIDTH = 1334;
	//屏幕高度
	public const int SCREEN_DESIGN_HEIGHT  = 750;
	/// <summary>
	/// Design height over design width: 750 / 1334 ≈ 0.5622.
	/// </summary>
	public const float SCREEN_RATIO_HW = 0.5622189f;

	//通用Iphone model下屏幕宽度，高度
	public const int IPHONE_X_SCREEN_WIDTH = 2436;
	public const int IPHONE_X_SCREEN_HEIGHT = 1125;
	//手机划海面顶部瓶颈位置
	public const int IPHONE_X_TOP_DANGER_HEIGHT = 132;
	//手机实际有效位置宽度
	public const int IPHONE_X_SAFE_WIDTH = 2172;
	//手机划底部海面瓶颈位置
	public const int IPHONE_X_BOTTOM_DANGER_HEIGHT = 60;

	/// <summary>
	/// 是否在sdk上运行
	/// </summary>
	public static bool isUseSdk;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 删除playerpref数据
	/// </summary>
	public static void Delletableprefs(){
		// Defaults apply when a key is absent, so these keys always exist after the wipe;
		// ResurgenceCount defaults to 5.
		int soundoff = 0;
		int bestScore=0;
		int rtc=0;
		int resurgenceCount=5;
		string Achievement = "";
		// -1 marks flag as absent, so flag is written back only if it was stored, and a stored
		// value of -1 is not kept.
		int flag=-1;
		if(PlayerPrefs.HasKey("IsSoundOff")){
			soundoff=PlayerPrefs.GetInt("IsSoundOff");
		}
		if(PlayerPrefs.HasKey("BestScore")){
			bestScore=PlayerPrefs.GetInt("BestScore");
		}
		if(PlayerPrefs.HasKey("rtc")){
			rtc=PlayerPrefs.GetInt("rtc");
		}
		if (PlayerPrefs.HasKey ("ResurgenceCount")) {
			resurgenceCount = PlayerPrefs.GetInt ("ResurgenceCount");
		}
		if (PlayerPrefs.HasKey ("Achievement")) {
			Achievement=PlayerPrefs.GetString ("Achievement");
		}
		if(PlayerPrefs.HasKey("flag")){
			flag=PlayerPrefs.GetInt("flag");
		}
		// Every other key, including the IsOccupied grid entries, is removed.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("BestScore",bestScore);
		PlayerPrefs.SetInt("IsSoundOff", soundoff);
		PlayerPrefs.SetInt("rtc",rtc);
		PlayerPrefs.SetInt("ResurgenceCount", resurgenceCount);
		PlayerPrefs.SetString("Achievement", Achievement);
		if (flag != -1) {
			PlayerPrefs.SetInt("flag", flag);
		}
	}

	public static void AdJustUILayoutOnIPhoneX (RectTransform outline , bool onlyBottom = false)
	{
		//竖屏iPhone X: 屏幕像素换算成画布单位
		if(Screen.width == IPHONE_X_SCREEN_HEIGHT && Screen.height == IPHONE_X_SCREEN_WIDTH){
			// Converts screen pixels to canvas units: 750 / 1125 ≈ 0.667, so the top inset becomes
			// 132 × 0.667 = 88 and the bottom inset 60 × 0.667 = 40.
			float scale = SCREEN_DESIGN_HEIGHT / (float)Screen.width;
			if(!onlyBottom){
				// Only the y offsets change and the x values are kept; a negative offsetMax.y
				// moves the top edge down.
				outline.offsetMax = new Vector2(outline.offsetMax.x, -IPHONE_X_TOP_DANGER_HEIGHT * scale);
			}
			outline.offsetMin = new Vector2(outline.offsetMin.x, IPHONE_X_BOTTOM_DANGER_HEIGHT * scale);
		}
	}
}
