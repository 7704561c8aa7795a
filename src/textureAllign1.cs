/*
 * Runs the level-complete screen. Start finds each GUITexture by name, sizes it from Screen.width
 * and animates it in with staggered tweens. It then derives the next level's name from
 * JControlledCar.levelName, raises the saved unlocked-level count, unlocks bikes at certain counts
 * and scores the run through showRating. Update sends held left-button positions to
 * MovementControl and polls gameConfigs.forRateCheck for Escape. OnGUI draws, every GUI pass, the
 * star texture showRating picked, plus labels for this level's points and the saved total.
 */
using UnityEngine;


public class textureAllign1:MonoBehaviour {
	/// <summary>
	/// Targets in viewport fractions (0..1 of the screen). Tweens in Start use only their x or y.
	/// </summary>
	private Vector3 _playPos = new Vector3(0.75f,0.27f,1);
	private Vector3 _titlePos = new Vector3(0.33f,0.72f,1);
	private Vector3 _settingsPos = new Vector3(0.28f,0.12f,0);
	private Vector3 _mGamesPos = new Vector3(0.75f,0.38f,0);
	private Vector3 _achivementsPos = new Vector3(0.23f, 0.12f, 1);
	private Vector3 _lBoardPos = new Vector3(0.32f, 0.12f, 1);
	private Vector3 _googlePos = new Vector3(0.23f, 0.23f, 1);
	private Vector3 _fbPosPos = new Vector3(0.43f, 0.28f, 1);
	private Vector3 _LCTitlePos = new Vector3(0.33f,0.8f,1);
	private Vector3 _LCtotalscorePos = new Vector3(0.4f,0.36f,1);
	private Vector3 _LCscorePos = new Vector3(0.42f,0.46f,1);
	private Vector3 _LcbikePos= new Vector3(0.13f,0.28f,1);
	private Vector3 _resetButtonPos= new Vector3(0.75f,0.49f,1);
	private Vector3 _homeBtnPos= new Vector3(0.75f,0.6f,1);
	private Vector3 _promoPos= new Vector3(0.53f,0.82f,4);
	public GUITexture tex1;
	public Texture2D starTex1;
	public Texture2D starTex2;
	public Texture2D starTex3;
	public Texture2D starTex4;
	public Texture2D starTex5;
	private GUITexture lCompleteBg, title, playBtn, Lcbike, mGamesBtn, lBoard, achivements, google, LCscore, LCTitle, LCtotalscore, resetbutton, ShareonFB, homebtn, promotion, rating, notSignedIn, promoIcon;
	public Texture2D GsignedIn;
	private bool draw2Stars = false;
	private bool draw3Stars = false;
	private bool draw1Stars = false;
	private bool draw4Stars = false;
	private bool draw5Stars = false;
	private bool ratingClickedOnce = false;
	/// <summary>
	/// Built once from the screen size when the component is created, using integer division for
	/// width/2 and width/8. On an 800x480 screen it is x 300, y about 137, width about 229, height
	/// 60.
	/// </summary>
	private Rect star1= new Rect(Screen.width/2 - Screen.width/8,Screen.height/3.5f,Screen.width/3.5f,Screen.height/8);
	private int _totalSecs;
	public static int levelscore;
	public static bool levelcomplete;
	public static int unlocklevel;
	private int Score;
	public static bool fromLevelComplete;
	public static string nextLevel;
	/// <summary>
	/// Copied from gameConfigs.APP_ID when this type is initialised and passed to every rate prompt
	/// here.
	/// </summary>
	static string APP_ID =  gameConfigs.APP_ID;
	public Color selectedOverColor;
	private int increment;
	public Font myFont;
void Start()
{
	// Clears the one-shot link flags so the buttons on this screen can open their pages again.
	gameConfigs.resetAll();
	
	lCompleteBg = GameObject.Find("LCBG").guiTexture;
	lCompleteBg.pixelInset  = new Rect(0,0,Screen.width,Screen.height);
	playBtn = GameObject.Find("playbutton").guiTexture;
	// Width and height both come from Screen.width, so button proportions hold on any aspect
	// ratio. On an 800-pixel-wide screen this gives 114x66 pixels after integer division.
	playBtn.pixelInset=new Rect(0,0,Screen.width/7,Screen.width/12);
	mGamesBtn = GameObject.Find("Moregames").guiTexture;
	mGamesBtn.pixelInset=new Rect(0,0,Screen.width/7,Screen.width/12);
	
	
	title = GameObject.Find("LCTitle").guiTexture;
	title.pixelInset=new Rect(0,0,Screen.width/2.5f,Screen.width/10f);
	
	lBoard = GameObject.Find("LBoard").guiTexture;
	lBoard.pixelInset=new Rect(0,0,Screen.width/15,Screen.width/18);
	achivements = GameObject.Find("Achivements").guiTexture;
	achivements.pixelInset=new Rect(0,0,Screen.width/15,Screen.width/18);
	google = GameObject.Find("Google").guiTexture;
	google.pixelInset=new Rect(0,0,Screen.width/7,Screen.width/30);
	Lcbike = GameObject.Find("Lcbike").guiTexture;
	Lcbike.pixelInset  = new Rect(0,0,Screen.width/5f,Screen.width/3.5f);
	LCscore = GameObject.Find("LCscore").guiTexture;
	LCscore.pixelInset=new Rect(0,0,Screen.width/5, Screen.width/15);
	LCtotalscore = GameObject.Find("LCtotalscore").guiTexture;
	LCtotalscore.pixelInset=new Rect(0,0,Screen.width/4, Screen.width/20);
	resetbutton = GameObject.Find("resetbutton").guiTexture;
	resetbutton.pixelInset=new Rect(0,0,Screen.width/7,Screen.width/12);
	ShareonFB = GameObject.Find("ShareonFB").guiTexture;
	ShareonFB.pixelInset=new Rect(0,0,Screen.width/4,Screen.width/25);
	homebtn = GameObject.Find("Homebutton").guiTexture;
	homebtn.pixelInset=new Rect(0,0,Screen.width/7,Screen.width/12);
	promotion = GameObject.Find("promotion").guiTexture;
	promotion.pixelInset=new Rect(0,0,Screen.width/3,Screen.width/18);
	
	promoIcon = GameObject.Find("Icon").guiTexture;
	promoIcon.pixelInset=new Rect(0,0,Screen.width/17,Screen.width/20);
	rating = GameObject.Find("rating").guiTexture;
	rating.pixelInset=new Rect(0,0,Screen.width/5, Screen.width/26);
	notSignedIn = GameObject.Find("NotSignedIn").guiTexture;
	notSignedIn.pixelInset = new Rect(0,0,Screen.width/35, Screen.width/15);
	// Takes everything after the first 10 characters of the level name as its number. If that
	// suffix is 3, increment becomes 4 and nextLevel is the same 10-character prefix followed by
	// "4". A suffix that is not an integer makes int.Parse throw, and a name shorter than 10
	// characters makes Substring throw.
	increment = int.Parse(JControlledCar.levelName.Substring(10));
	increment++;
	nextLevel = JControlledCar.levelName.Substring(0,10);
	nextLevel+=increment.ToString();
	// Delays stagger the entrance: background and texts first, the bike at 0.5 s, side icons from
	// 1.5 to 1.8 s, and the home, reset, more-games and play buttons at 2 to 2.6 s.
	iTween.FadeTo(lCompleteBg.gameObject,iTween.Hash( "alpha", 1, "time",0.5, "delay",0 , "easetype", "easeincubic"));
	iTween.FadeTo(title.gameObject,iTween.Hash( "alpha", 1, "time",1, "delay",0.2 , "easetype", "easeincubic"));
	iTween.FadeTo(LCscore.gameObject,iTween.Hash( "alpha", 1, "time",1, "delay",0.2 , "easetype", "easeincubic"));
	iTween.FadeTo(LCtotalscore.gameObject,iTween.Hash( "alpha", 1, "time",1, "delay",0.2 , "easetype", "easeincubic"));
	iTween.MoveTo(title.gameObject,iTween.Hash("y",_titlePos.y,"time",1,"delay",0,"easetype","easeOutElastic"));
	iTween.MoveTo(Lcbike.gameObject,iTween.Hash("x",_LcbikePos.x,"time",1,"delay",0.5,"easetype","easeOutElastic"));
	
	iTween.MoveTo(lBoard.gameObject,iTween.Hash("x",_lBoardPos.x,"y",_lBoardPos.y,"time",1,"delay",1.8,"easetype","EaseInOutElastic"));
	iTween.MoveTo(achivements.gameObject,iTween.Hash("x",_achivementsPos.x,"y",_achivementsPos.y,"time",1.2,"delay",1.8,"easetype","EaseInOutElastic"));
	iTween.FadeTo(google.gameObject,iTween.Hash( "alpha", 1, "time",0.5, "delay",1.5 , "easetype", "easeInOutCirc"));
	iTween.FadeTo(ShareonFB.gameObject,iTween.Hash( "alpha", 1, "time",0.5, "delay",1.8 , "easetype", "easeInOutCirc"));
	// The promotion banner slides linearly for 5 s after a 2 s delay. Its icon fades in at 7 s,
	// once the slide has ended.
	iTween.MoveTo(promotion.gameObject,iTween.Hash("x",_promoPos.x,"time",5,"delay",2,"easetype","linear"));
	iTween.FadeTo(promoIcon.gameObject,iTween.Hash( "alpha", 1, "time",0.5, "delay",7, "easetype", "easeInOutCirc"));
	iTween.FadeTo(rating.gameObject,iTween.Hash( "alpha", 1, "time",0.5, "delay",2 , "easetype", "easeInOutCirc"));
	iTween.FadeTo(notSignedIn.gameObject,iTween.Hash( "alpha", 1, "time",1, "delay",1.8 , "easetype", "easeInOutCirc"));
	// Queued after the fade-in, this fades the not-signed-in hint back out starting at 5 s.
	iTween.FadeTo(notSignedIn.gameObject,iTween.Hash( "alpha", 0, "time",1, "delay",5 , "easetype", "easeInOutCirc"));
	iTween.MoveTo(homebtn.gameObject,iTween.Hash("x",_homeBtnPos.x,"time",0.5,"delay",2,"easetype","EaseInOutElastic"));
	iTween.MoveTo(resetbutton.gameObject,iTween.Hash("x",_resetButtonPos.x,"time",0.5,"delay",2.2,"easetype","EaseInOutElastic"));
	iTween.MoveTo(mGamesBtn.gameObject,iTween.Hash("x",_mGamesPos.x,"time",0.5,"delay",2.4,"easetype","EaseInOutElastic"));
	iTween.MoveTo(playBtn.gameObject,iTween.Hash("x",_playPos.x,"time",0.5,"delay",2.6,"easetype","EaseInOutElastic"));
	
	
	
	
	levelcomplete = true;
	unlocklevel = JControlledCar.currentlevel;
	// Only raises the saved count, so replaying an earlier level never lowers progress.
	if(increment>PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs))
	{
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs,increment);
	}
	// Next-level numbers 3, 5, 7, 8 and 9 unlock bikes 2 to 6. Each check needs an exact match, so
	// a bike unlocks only when the level just before its threshold is completed.
	if(increment==3)
	{
		PlayerPrefs.SetString(GameEnums.Bike2UnLocked,"true");
	}
	if(increment==5)
	{
		PlayerPrefs.SetString(GameEnums.Bike3UnLocked,"true");
	}
	if(increment==7)
	{
		PlayerPrefs.SetString(GameEnums.Bike4UnLocked,"true");
	}
	if(increment==8)
	{
		PlayerPrefs.SetString(GameEnums.Bike5UnLocked,"true");
	}
	if(increment==9)
	{
		PlayerPrefs.SetString(GameEnums.Bike6UnLocked,"true");
	}
	// Runs after unlocklevel is set, because showRating increments it.
	showRating();

	camer.savePoint1 = false;
	camer.savePoint2 = false;
	// A rate prompt appears after clearing levels 2 and 4.
	if(JControlledCar.levelNumber ==2)
	{
		RateMe.askToRate(APP_ID,"Congratulations..! You have cleared 2nd level!", "Love Stunt Mania 3D ? Rate it Five star to support free updates.", "Rate", "Remind Me Later",null);	
	}
	if(JControlledCar.levelNumber ==4)
	{
		RateMe.askToRate(APP_ID,"Stunt Mania 3D", "Would you like to rate Stunt Mania 3D and possibly give some feedback? By giving us constructive feedback you help us create the best possible experience for our users.", "Rate", "Remind Me Later",null);	
	}
	
}
	
	/// <summary>
	/// Sorts the absolute run time into five disjoint bands that cover every non-negative value, so
	/// exactly one star flag is set: under 30 s gives 500, 30 to 49 gives 400, 50 to 79 gives 300,
	/// 80 to 119 gives 200 and 120 or more gives 100. For example, 65 s sets draw3Stars and 300
	/// points. The points are then added to the saved total score.
	/// </summary>
	void showRating()
	{
		unlocklevel++;
		_totalSecs = Mathf.Abs(JControlledCar.totalSeconds);
		if(_totalSecs >=30 && _totalSecs <50)
		{
			draw4Stars=true;
			levelscore = 400;
		 }
		 else if(_totalSecs>=50 && _totalSecs <80)
		{
			draw3Stars=true;
			levelscore = 300;
		}
		 else if(_totalSecs>=80 && _totalSecs <120)
		{
			draw2Stars=true;
			levelscore = 200;
		}
		 else if(_totalSecs>=120)
		{
			draw1Stars=true;
			levelscore = 100;
		}
	     else if(_totalSecs<30)
		{
			draw5Stars = true;
			levelscore =500;
		}
		Score = PlayerPrefs.GetInt(GameEnums.Score) + levelscore;
		PlayerPrefs.SetInt(GameEnums.Score,Score);
	
	}
void Update()
{
	// GetMouseButton is true on every frame the button is held, so MovementControl can run many
	// times for one press. The one-shot flags keep links and the score post from repeating.
	if(Input.GetMouseButton(0)) 
		{	
			MovementControl(Input.mousePosition);
		}
	gameConfigs.forRateCheck();
}

void MovementControl(Vector2 position)
{
	// Every button is tested independently against the pixel position, with the origin at the
	// bottom left as GetScreenRect also uses, so overlapping rects would all react.
	if(playBtn.GetScreenRect().Contains(position))
	{	
		playBtn.guiTexture.color = selectedOverColor;
		// Sets the return flag and the target scene name before going through the loading scene.
		selectedBikeData.cameFromLevelCompeter = true;
		Loading.levelName = "bikeselection";
		Application.LoadLevel("LoadingScene");
	}
	if(resetbutton.GetScreenRect().Contains(position))
	{
		resetbutton.guiTexture.color = selectedOverColor;
		// Reloads the level just played, by its full name.
		Application.LoadLevel(JControlledCar.levelName);
	}
	if(homebtn.GetScreenRect().Contains(position))
	{
		homebtn.guiTexture.color = selectedOverColor;
		Application.LoadLevel("Menu");
	}		
	if(ShareonFB.GetScreenRect().Contains(position))
	{
		
	}		
	if(mGamesBtn.GetScreenRect().Contains(position))
	{
		gameConfigs.moreGames();
	}
	if(achivements.GetScreenRect().Contains(position))
	{
		
	}
	if(lBoard.GetScreenRect().Contains(position))
	{
		
	}
	if(google.GetScreenRect().Contains(position))
	{
		
	}
	if(promotion.GetScreenRect().Contains(position))
	{
		// The banner and its icon share openPromoGame's flag, so only the first of the two clicks
		// opens the page.
		gameConfigs.openPromoGame();
	}
	if(promoIcon.GetScreenRect().Contains(position))
	{
		gameConfigs.openPromoGame();
	}
	// Sends the saved cumulative Score, not this level's points, once while this screen is open.
	if(rating.GetScreenRect().Contains(position) && !ratingClickedOnce)
	{
		ratingClickedOnce = true;
		print ("Post Score and Vars");
		// Posts the score, a fixed game name and action fields to a relative "index.php" path.
		// Nothing here waits for or reads the response.
		WWWForm form = new WWWForm();
		form.AddField("gscore", Score);
		form.AddField("gname", "Stunt3DSG");
		form.AddField("act", "Arcade");
		form.AddField("do","newscore");
		WWW w = new WWW("index.php",form);
		
	}

}
void authenticationSucceededEvent( string param )
	{
		// Swaps the Google button's texture for the signed-in texture when authentication
		// succeeds.
		google.guiTexture.texture = GsignedIn;	
	}

void OnGUI()
{
	
		// A new style is built on every OnGUI pass, with a white 24-point font from myFont.
		GUIStyle myStyle = new GUIStyle();
	myStyle.font = myFont;
	myStyle.normal.textColor = Color.white;	
	myStyle.fontSize = 24;


	// showRating sets only one flag, so a single star texture is stretched into star1.
	if(draw2Stars == true)
	{
		GUI.DrawTexture(star1,starTex2,ScaleMode.StretchToFill,true,10.0f);
	}
	if(draw1Stars == true)
	{
		GUI.DrawTexture(star1,starTex1,ScaleMode.StretchToFill,true,10.0f);
	}
	if(draw3Stars == true)
	{
		GUI.DrawTexture(star1,starTex3,ScaleMode.StretchToFill,true,10.0f);
	}
	if(draw4Stars == true)
	{
		GUI.DrawTexture(star1,starTex4,ScaleMode.StretchToFill,true,10.0f);
	}
	if(draw5Stars == true)
	{
		GUI.DrawTexture(star1,starTex5,ScaleMode.StretchToFill,true,10.0f);
	}
	
	// The first label shows this level's points. The second reads the saved total, which already
	// includes them because showRating stored the sum in Start.
	GUI.Label(new Rect(Screen.width/2+40, Screen.height/2.2f, 100, 50), ": " + levelscore.ToString(),myStyle);
	GUI.Label(new Rect(Screen.width/2+60, Screen.height/1.75f, 100, 50), ": " + PlayerPrefs.GetInt(GameEnums.Score).ToString(),myStyle);

}


	



}
