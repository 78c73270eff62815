/*
 * Keeps every value in PlayerPrefs under a fixed key, so a key never set reads as PlayerPrefs'
 * default 0. Flags are stored as ints, 1 or 0, and each flag setter saves at once.
 */
using UnityEngine;

/// <summary>
/// The saved progress, kept in PlayerPrefs.
/// </summary>
public class PPMng : MonoBehaviour {

	// Level now, from 1.
	public int iNowlv{
		// A missing key reads 0, so Max makes a fresh install level 1.
		get{ return Mathf.Max(1, PlayerPrefs.GetInt("Nowlv")); }
		set{ PlayerPrefs.SetInt("Nowlv", value); }
	}

	// 0 until the opening has been seen.
	public int iOpeningState{
		get{ return PlayerPrefs.GetInt("OpeningState"); }
		set{ PlayerPrefs.SetInt("OpeningState", value); }
	}

	// Help steps.
	public int iHelpState{
		get{ return PlayerPrefs.GetInt("HelpState"); }
		set{ PlayerPrefs.SetInt("HelpState", value); }
	}

	public int iHelpState2{
		get{ return PlayerPrefs.GetInt("HelpState2"); }
		set{ PlayerPrefs.SetInt("HelpState2", value); }
	}

	//===============================================================================================
	// Lap 1 to 3.
	public int getGameLaps(){
		// A missing key likewise reads as lap 1.
		return Mathf.Max(1, PlayerPrefs.GetInt("GameLaps"));
	}

	public bool getPPGetStoryBall(int iLv, int iLap){
		// Level 3, lap 2 uses key "StoryBall3_2"; only a stored 1 counts as got.
		return 1 == PlayerPrefs.GetInt("StoryBall" + iLv + "_" + iLap);
	}

	public void setPPGetStoryBall(int iLv, int iLap){
		setFlg("StoryBall" + iLv + "_" + iLap, true);
	}

	public void setPPScreenStoryBallNow(bool bFlg){
		setFlg("ScreenStoryBallNow", bFlg);
	}

	public void setNowEND(bool bFlg){
		setFlg("NowEND", bFlg);
	}

	public void setCompEnd03(){
		setFlg("CompEnd03", true);
	}

	public void setPPEndingState(string strState){
		PlayerPrefs.SetString("EndingState", strState);
		PlayerPrefs.Save();
	}

	// SocialMng reads this int as "PreBonusFlg".
	public void setPreBonusFlg(bool bFlg){
		setFlg("PreBonusFlg", bFlg);
	}

	/// <summary>
	/// Writes 1 or 0 and saves on every call.
	/// </summary>
	private void setFlg(string strKey, bool bFlg){
		PlayerPrefs.SetInt(strKey, bFlg ? 1 : 0);
		PlayerPrefs.Save();
	}
}
