using UnityEngine;

/// <summary>
/// Base of the ending scenes: Images/Img1 and the next button's parts, found by name in Awake, and
/// the fades that change text and picture.
/// </summary>
public class StoryED : Story {

	protected GameObject goImg;
	protected UISprite uisImg;

	protected UISprite uisNext;
	protected TweenScale twsNext;
	protected BoxCollider bcNext;

	//===============================================================================================
	protected override void Awake () {

		base.Awake();

		goImg = gameObject.transform.FindChild("Images").FindChild("Img1").gameObject;
		uisImg = goImg.GetComponent<UISprite>();

		uisNext = goNext.GetComponent<UISprite>();
		twsNext = goNext.GetComponent<TweenScale>();
		bcNext = goNext.GetComponent<BoxCollider>();
	}

	//===============================================================================================
	public void BtnScaling(TweenScale tws){
		tws.ResetToBeginning();
		tws.Play();
	}

	public void fadeInTextChange(string strText){
		uilText.text = strText;
		playFade(goText);
	}

	public void fadeInImageChange(string strSpriteName){
		uisImg.spriteName = strSpriteName;
		playFade(goImg);
	}

	private void playFade(GameObject goObj){
		TweenAlpha twa = goObj.GetComponent<TweenAlpha>();
		twa.ResetToBeginning();
		twa.Play();
	}

	// Dims the sprite, or gives its colour back.
	public void colorChange(UISprite uis, bool bOn){
		uis.color = bOn ? new Color32(255,255,255,255) : new Color32(100,100,100,255);
	}

	//===============================================================================================
	// Clears the saved progress and starts the game over from the start screen.
	public void gameReset(){
		PlayerPrefs.DeleteAll();
		GamePropertyMng.iScreenNo = 1;
		closeThisObj();
	}
}
