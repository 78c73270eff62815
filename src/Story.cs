using UnityEngine;

/// <summary>
/// Base of the story scenes. The prefab holds TextLabel and NextBtn, found by name in Awake; the
/// next button's BtnMng sends its function to this object.
/// </summary>
public class Story : MonoBehaviour {

	protected GameMng gcGm;
	protected PPMng gcPP;

	protected int iTapNo;

	protected GameObject goText;
	protected UILabel uilText;
	protected GameObject goNext;

	//===============================================================================================
	protected virtual void Awake () {

		gcGm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();
		gcPP = GameObject.FindWithTag("Manager").GetComponent<PPMng>();

		goText = gameObject.transform.FindChild("TextLabel").gameObject;
		uilText = goText.GetComponent<UILabel>();
		goNext = gameObject.transform.FindChild("NextBtn").gameObject;
	}

	//===============================================================================================
	public void changeCloseBtn(){
		goNext.GetComponent<UISprite>().spriteName = "button_Close";
		goNext.GetComponent<BtnMng>().strFuncName = "closeThisObj";
	}

	public void closeThisObj(){
		Destroy(gameObject);
	}
}
