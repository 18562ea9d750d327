using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGSscript : Singleton<GPGSscript>
{
	static PlayGamesClientConfiguration _GPGConfig;
	public bool bLogin
	{
		get;
		set;
	}

	void Start(){
		Singleton<GPGSscript>.GetInstance.InitializeGPGS ();
		Singleton<GPGSscript>.GetInstance.LoginGPGS ();
	}

	// Initialize Google Play Games Configuration and Active playGamesPlatform 
	public void InitializeGPGS()
	{
		bLogin = false;
		PlayGamesPlatform.Activate(); // PlayGamesPlatform.Instance 를 사용하기 위해 필요하다네요.
	}

	// Login Google Play Games
	public void LoginGPGS()
	{
		// Skipped when already signed in, and then bLogin is set at once.
		if( !Social.localUser.authenticated )
			Social.localUser.Authenticate(LoginCallBackGPGS);
		else
			bLogin = true;
	}

	// Login CallBack, store the login result
	public void LoginCallBackGPGS(bool result)
	{
		bLogin = result;
	}

	// Show leaderboard
	public void btn_ShowRank()
	{
		// Login finishes asynchronously, so the leaderboard is requested from the login callback.
		if( !Singleton<GPGSscript>.GetInstance.bLogin ) // Check login
		{
			Social.localUser.Authenticate((bool result) => { // login
				LoginCallBackGPGS(result);
				if( result )
					ShowLeaderboardUI();
			});
		} else{
			ShowLeaderboardUI();
		}
	}

	public void Achievement(string achievement_name){
		// Always reports 100 percent progress, and the result is ignored.
		Social.ReportProgress(achievement_name, 100, (bool success) => {
		});
	}

	public void ShowLeaderboardUI()
	{
		// The current player level is posted as the score before the leaderboard opens.
		Social.ReportScore(h.script._player_stats.player_level, "YOUR_LEADERBOARD_ID", receiveResult => {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
		});
	}
}
