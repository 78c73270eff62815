using UnityEngine;
using MyLibrary;
using MyLibrary_CSVLoad;

/// <summary>
/// The game's manager, on the object tagged Manager: the text tables, the music, the shared fade,
/// the popups and the bonus time's clock.
/// </summary>
public class GameMng : MonoBehaviour {

	// Column 0 the key, column 1 the text.
	public static string[,] sText;
	public static string[,] sTextLvUp;

	public string strGameResPath = "Prefabs/";

	public GameObject goPanel1;
	public GameObject goPanel4;
	public GameObject goPanel5;
	public GameObject goLvUpText;
	public GameObject goAllNoneActive;
	public GameObject goAllNoneActiveHalf;
	public BoxCollider bcFirstRoomBtn;
	public UISprite uisFirstRoomBtn;
	public AudioSource asBgm;
	public AudioSource asSe;

	// What is open now.
	[HideInInspector] public GameObject goStoryBall;
	[HideInInspector] public GameObject goItemUseBg;
	[HideInInspector] public GameObject goPopUpBgBlack;
	[HideInInspector] public GameObject goPopUpGalleryIndex;

	// Set by the gallery when it opens a story.
	[HideInInspector] public bool bGalleryOn;
	[HideInInspector] public bool bEDinGallery;
	[HideInInspector] public bool bOPinGallery;

	[HideInInspector] public bool bFoodFeaverFlg;
	[HideInInspector] public bool bItemUseFlg;

	public float fFoodAppearTime = 3.0f;
	public float fFoodAppearTimeItem = 1.0f;
	[HideInInspector] public float fFoodInterval;

	private PPMng gcPP;
	private SocialMng gcSocial;

	//===============================================================================================
	void Awake () {

		gcPP = gameObject.GetComponent<PPMng>();
		gcSocial = gameObject.GetComponent<SocialMng>();

		sText = MyCSVLoad.CSVLoad(Resources.Load("CSV/StoryText") as TextAsset);
		sTextLvUp = MyCSVLoad.CSVLoad(Resources.Load("CSV/LvUpText") as TextAsset);

		fFoodInterval = fFoodAppearTime;
	}

	void Start () {
		gcSocial.remainBonusTimeJudge();
	}

	void Update () {
		gcSocial.bonusTimeNow();
	}

	//===============================================================================================
	public void setBgm(string strName, bool bLoop){
		asBgm.clip = Resources.Load("Sound/" + strName) as AudioClip;
		asBgm.loop = bLoop;
		asBgm.Play();
	}

	public void setOneShot(string strName){
		asSe.PlayOneShot(Resources.Load("Sound/" + strName) as AudioClip);
	}

	//===============================================================================================
	// The shared fade on panel 5, removed when its tween is done.
	public void startFadeInOut(){
		GameObject goFadeInOut = MyMethod.setInstantiate(strGameResPath + "FadeInOut");
		MyMethod.setParrent(ref goFadeInOut, ref goPanel5, Vector3.one, Vector3.zero, "Under");
		Destroy(goFadeInOut, goFadeInOut.GetComponent<TweenAlpha>().duration);
	}

	public void endOPStory(){
		gcPP.iOpeningState = 1;
		setBgm("BGM5", true);
	}

	//===============================================================================================
	// args[0] names the popup: "Help" opens PopUpHelp.
	public void openPopUp(string[] strArrArg){
		GameObject goPopUp = MyMethod.setInstantiate(strGameResPath + "PopUp" + strArrArg[0]);
		MyMethod.setParrent(ref goPopUp, ref goPanel4, Vector3.one, Vector3.zero, "Under");
	}

	// Closes the open story popup and its black background. From the gallery the close button's
	// third argument names the music to go back to.
	public void closeStoryItemPopUp(string[] strArrArg){
		Destroy(TextChange.Instance.gameObject);
		Destroy(goPopUpBgBlack);
		goPopUpBgBlack = null;
		if(2 < strArrArg.Length){
			setBgm(strArrArg[2], true);
		}
	}

	// Shows help arrow iNo.
	public void screenArrow(int iNo){
		GameObject goArrow = MyMethod.setInstantiate(strGameResPath + "Arrow");
		goArrow.name = "Arrow" + iNo;
		MyMethod.setParrent(ref goArrow, ref goPanel4, Vector3.one, Vector3.zero, "Under");
	}

	// Moves on from the start screen.
	public void nextScene(){
		GamePropertyMng.iScreenNo = 2;
	}
}
