/*
 * Seeds default saved preferences on first start and offers static helpers that open outside
 * pages, each at most once until resetAll clears its one-shot flag. The object survives scene
 * loads, and OnDisable clears the flags. completionHandler handles a share result: on success it
 * saves the second bike as unlocked and asks selectedBikeData.mee to refresh lock status when that
 * object exists. forRateCheck, polled by textureAllign1.Update, turns Escape into a rate prompt.
 * The shared backClicked flag tells OnRemindMeClicked whether to quit.
 */
using UnityEngine;

public class gameConfigs : MonoBehaviour {
	public static bool rateClcikedOnce = false, promoteClickOnce = false;

/// <summary>
/// One-shot guards for the link helpers below; only resetAll clears them.
/// </summary>
private static bool mgClcikedOnce = false, FbClcikedOnce = false, buyProClcikedOnce = false, gamePromoClcikedOnce = false, gamePromoClcikedOnce2 = false;
public static int adMobsCount = 0;
public static bool sharedSuccess = false;
	private static int tempCount = 0;
	private static int[] adtimings = new int[5]{0,120,240,360,480};
	public static string APP_ID = "com.calvivia.stuntmania3d";
	public static bool isLoggedinOnFacebook;
	public static bool haspublishpermissions;
	public static bool rated;
	
	void Awake () 
	{
		// Keeps this object across Application.LoadLevel calls, so its callbacks and OnDisable
		// belong to one long-lived instance.
		DontDestroyOnLoad (gameObject);
		print("AWAke function called in gameconfigs");
	}
	
	void Start () 
	{
		print ("Not new...game configs startteddd");
		// Each key is written only when absent, so saved progress survives restarts. Bike and
		// no-ads flags are stored as the strings "true"/"false", the unlocked-level count starts
		// at 1 and the score at 0.
		if(!PlayerPrefs.HasKey (GameEnums.Bike2UnLocked))
		{
			PlayerPrefs.SetString (GameEnums.Bike2UnLocked, "false");
		}
		if(!PlayerPrefs.HasKey (GameEnums.Bike3UnLocked))
		{
			PlayerPrefs.SetString (GameEnums.Bike3UnLocked, "false");
		}
		if(!PlayerPrefs.HasKey (GameEnums.Bike4UnLocked))
		{
			PlayerPrefs.SetString (GameEnums.Bike4UnLocked, "false");
		}
		if(!PlayerPrefs.HasKey (GameEnums.Bike5UnLocked))
		{
			PlayerPrefs.SetString (GameEnums.Bike5UnLocked, "false");
		}
		if(!PlayerPrefs.HasKey (GameEnums.Bike6UnLocked))
		{
			PlayerPrefs.SetString (GameEnums.Bike6UnLocked, "false");
		}
		if(!PlayerPrefs.HasKey (GameEnums.NoAdsDone))
		{
			PlayerPrefs.SetString (GameEnums.NoAdsDone, "false");
		}
		if(!PlayerPrefs.HasKey (GameEnums.TotalUnlockedLevs))
		{
			PlayerPrefs.SetInt (GameEnums.TotalUnlockedLevs, 1);
		}
		if(!PlayerPrefs.HasKey (GameEnums.Score))
		{
			PlayerPrefs.SetInt (GameEnums.Score, 0);
		}
		
		
	}
	
	/// <summary>
	/// Writes the same defaults as Start, but unconditionally, so it overwrites any saved progress.
	/// </summary>
	void ResetAllPLayerPrefs()
	{	
		PlayerPrefs.SetString (GameEnums.Bike2UnLocked, "false");
		PlayerPrefs.SetString (GameEnums.Bike3UnLocked, "false");
		PlayerPrefs.SetString (GameEnums.Bike4UnLocked, "false");
		PlayerPrefs.SetString (GameEnums.Bike5UnLocked, "false");
		PlayerPrefs.SetString (GameEnums.Bike6UnLocked, "false");
		PlayerPrefs.SetString (GameEnums.NoAdsDone, "false");
		PlayerPrefs.SetInt (GameEnums.TotalUnlockedLevs, 1);
		PlayerPrefs.SetInt (GameEnums.Score, 0);
	}
	/// <summary>
	/// Marks every bike and no-ads as "true", sets the unlocked-level count to 10 and the score to
	/// 100.
	/// </summary>
	void UnlockAllPlayerPrefs()
	{	
		PlayerPrefs.SetString (GameEnums.Bike2UnLocked, "true");
		PlayerPrefs.SetString (GameEnums.Bike3UnLocked, "true");
		PlayerPrefs.SetString (GameEnums.Bike4UnLocked, "true");
		PlayerPrefs.SetString (GameEnums.Bike5UnLocked, "true");
		PlayerPrefs.SetString (GameEnums.Bike6UnLocked, "true");
		PlayerPrefs.SetString (GameEnums.NoAdsDone, "true");
		PlayerPrefs.SetInt (GameEnums.TotalUnlockedLevs, 10);
		PlayerPrefs.SetInt (GameEnums.Score, 100);
	}

void didCacheInterstitialEvent( string location )
	{
		KGFDebug.LogDebug("didCacheInterstitialEvent: ", "chartboost");
		Debug.Log( "didCacheInterstitialEvent: " + location );
	}

	void didFinishInterstitialEvent( string param )
	{
		KGFDebug.LogDebug("didFinishInterstitialEvent: ", "chartboost");
		Debug.Log( "didFinishInterstitialEvent: " + param );
			
	}
	
	/// <summary>
	/// Clears all seven one-shot flags so each link helper can open its page again.
	/// textureAllign1.Start and OnDisable both call it.
	/// </summary>
	public static void resetAll()
	{
		rateClcikedOnce = false;
		promoteClickOnce = false;
		mgClcikedOnce = false;
		FbClcikedOnce = false;
		buyProClcikedOnce = false;
		gamePromoClcikedOnce = false;
		gamePromoClcikedOnce2 = false;
	}
	
	/// <summary>
	/// A non-null error is only logged. Otherwise the result is logged, Bike2UnLocked is saved as
	/// "true" and the in-memory bike data is updated.
	/// </summary>
	public static void completionHandler( string error, object result )
	{
		KGFDebug.LogDebug("facebook..completionHandler");
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Prime31.Utils.logObject( result );
			KGFDebug.LogDebug("May be facebook share done..");
			PlayerPrefs.SetString(GameEnums.Bike2UnLocked,"true");
			selectedBikeData.unlockShareBike();
			// mee is tested through Unity object truthiness, so a missing or destroyed instance
			// skips the refresh.
			if(selectedBikeData.mee)
			{
				KGFDebug.LogDebug("checkBikesLockStatus.");
				selectedBikeData.mee.checkBikesLockStatus();
			}
			else
			{
				KGFDebug.LogDebug("Not checking..checkBikesLockStatus.");
			}
		}
		
	}
	
	
	public static void moreGames()
	{
		// Callers may invoke this every frame while the button is held; the flag makes only the
		// first call open the page.
		if(!mgClcikedOnce)
		{
			Application.ExternalEval("window.open('http://moregames.example/category/33/CARRERAS/1.html')");
			mgClcikedOnce = true;
		}
	}
	
	public static void rateUs()
	{
		if(!rateClcikedOnce)
		{	
			Application.OpenURL("market://details?id=com.calvivia.stuntmania3d");
			rateClcikedOnce = true;
			
		}
	}
	
	public static void promoUs()
	{
		if(!promoteClickOnce)
		{	
			// Unlike the other helpers, the target here comes from LoadXML.imgLinkTo rather than a
			// constant.
			Application.OpenURL(LoadXML.imgLinkTo);
			promoteClickOnce = true;
			
		}
	}
	
public static void buyPro()
	{
		if(!buyProClcikedOnce)
		{	
			Application.OpenURL("market://details?id=com.calvivia.stuntmania3dpro");
			buyProClcikedOnce = true;
			
		}
	}
	
	public static void openPromoGame()
	{
		if(!gamePromoClcikedOnce)
		{
			Application.OpenURL("market://details?id=com.calvivia.heavyloader3d");
			gamePromoClcikedOnce = true;
		}
	}
	/// <summary>
	/// Opens the same listing as openPromoGame but has its own flag, so the two can each fire once.
	/// </summary>
	public static void openPromoGame2()
	{
		if(!gamePromoClcikedOnce2)
		{
			Application.OpenURL("market://details?id=com.calvivia.heavyloader3d");
			gamePromoClcikedOnce2 = true;
		}
	}
	void failedToReceiveAdEvent( string error )
	{
			
	}
	
	public static bool backClicked = false;
	/// <summary>
	/// On Escape, marks backClicked and shows the quit/rate prompt. It then quits right away if
	/// RateMe.futureAskDate equals -1.
	/// </summary>
	public static void forRateCheck()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			backClicked = true;
				KGFDebug.LogDebug("Escape clicked");
				
				RateMe.askToRate(APP_ID,
				             		"Are you sure You want to Quit..?",
				                 	"Please rate Stunt Mania 3D",
				                  	"Rate",
				                  	"Quit",
				                  	null);
			if(RateMe.futureAskDate == -1)
			{
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Clearing backClicked stops a later Remind Me press from quitting the app.
	/// </summary>
	public void OnRateClicked()
	{
		backClicked = false;
	    Debug.Log("RateMePluginExample - Rate button clicked");
	}
	
	/// <summary>
	/// Quits only when the prompt was opened by Escape, then clears the flag either way.
	/// </summary>
	public void OnRemindMeClicked()
	{	
		Debug.Log("Rate RemindMe button clicked backClicked" + backClicked);
		if(backClicked)
		{
			Application.Quit();
		}
		backClicked = false;
	}
	/// <summary>
	/// Runs resetAll so the one-shot flags start cleared the next time they are used.
	/// </summary>
	void OnDisable()
	{
		resetAll();
	}
	
	
}
