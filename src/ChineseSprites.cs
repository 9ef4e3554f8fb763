/*
 * Holds sprite references, assigned in the Inspector, for buttons, score labels, titles and rank
 * badges. The class only stores them, since Start and Update are empty.
 */
using UnityEngine;

public class ChineseSprites : MonoBehaviour
{
    public Sprite start;
    /// <summary>
    /// A field ending in _pressed pairs with the field before it as the same button's pressed-state
    /// image.
    /// </summary>
    public Sprite start_pressed;

    public Sprite npg;

    public Sprite contactus;
    public Sprite contactus_pressed;
    public Sprite htp;
    public Sprite htp_pressed;
    public Sprite moregame;
    public Sprite moregame_pressed;
    public Sprite rank;
    public Sprite rank_pressed;
    public Sprite rate;
    public Sprite rate_pressed;
    /// <summary>
    /// soundoff and soundon each have a normal and a pressed image, so the sound toggle uses four
    /// sprites.
    /// </summary>
    public Sprite soundoff;
    public Sprite soundoff_pressed;
    public Sprite soundon;
    public Sprite soundon_pressed;

    public Sprite gp_bestscore; //GP best score;
    public Sprite gp_score; //GP score;

    public Sprite NMV;

    public Sprite jsp_bestscore; //JSP best score;
    public Sprite jsp_score; //JSP score;

    public Sprite home;
    public Sprite home_pressed;
    public Sprite newflag;
    public Sprite rtc;
    public Sprite rtc_pressed;
    public Sprite restart;
    public Sprite restart_pressed;
    public Sprite no;
    public Sprite no_pressed;
    public Sprite yes;
    public Sprite yes_pressed;
    public Sprite ywng;

    public Sprite watch_ads;
    public Sprite watch_ads_pressed;

    public Sprite title;

    /// <summary>
    /// Seven rank badges, in fixed order from rookie to madman; the three groups below repeat the
    /// same seven names with cn_ and _no affixes.
    /// </summary>
    public Sprite rookie;
    public Sprite senior;
    public Sprite bachelor;
    public Sprite master;
    public Sprite doctor;
    public Sprite talent;
    public Sprite madman;

    public Sprite cn_rookie;
    public Sprite cn_senior;
    public Sprite cn_bachelor;
    public Sprite cn_master;
    public Sprite cn_doctor;
    public Sprite cn_talent;
    public Sprite cn_madman;

    public Sprite rookie_no;
    public Sprite senior_no;
    public Sprite bachelor_no;
    public Sprite master_no;
    public Sprite doctor_no;
    public Sprite talent_no;
    public Sprite madman_no;

    public Sprite cn_rookie_no;
    public Sprite cn_senior_no;
    public Sprite cn_bachelor_no;
    public Sprite cn_master_no;
    public Sprite cn_doctor_no;
    public Sprite cn_talent_no;
    public Sprite cn_madman_no;

    public Sprite ygna;

    public Sprite share;
    public Sprite share_pressed;

	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
