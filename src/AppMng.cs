using UnityEngine;

/// <summary>
/// Opens the share apps with the game's share text.
/// </summary>
public class AppMng : MonoBehaviour {

	public string strShareText = "一起来玩吧！";

	//===============================================================================================
	public void callLine(){
		Application.OpenURL("line://msg/text/" + System.Uri.EscapeDataString(strShareText));
	}

	public void callTwitter(){
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(strShareText));
	}
}
