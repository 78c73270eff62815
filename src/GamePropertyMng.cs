using UnityEngine;

/// <summary>
/// The screen shown, and the app leaving and coming back: a running bonus is saved on leaving, and
/// on return the bonus is judged again, which starts it after a share.
/// </summary>
public class GamePropertyMng : MonoBehaviour {

	// 1: the start screen.
	public static int iScreenNo = 1;

	//===============================================================================================
	void OnApplicationPause (bool bPause) {

		SocialMng gcSocial = gameObject.GetComponent<SocialMng>();

		if(bPause){
			gcSocial.GPMNGPause();
			PlayerPrefs.Save();
		}else if(!gameObject.GetComponent<GameMng>().bFoodFeaverFlg){
			// A bonus that is still running goes on as it is.
			gcSocial.remainBonusTimeJudge();
		}
	}
}
