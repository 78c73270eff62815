/*
 * Runs the game's scripts from a console. Build wipes the saved progress and the engine's scene,
 * registers the prefabs under "Prefabs/" paths, then builds the scene objects with the fields
 * GameMng and the story scripts look up, and runs one frame so that Awake and Start have happened.
 * Main then reads commands until input ends or "quit" comes. Do turns each command into an action:
 * a prefab placed under Panel4, a message sent to a named object, time passed, or a pause toggled.
 * It then runs one more frame. gcGm is the GameMng that Build makes, and Do and show reach the
 * panels, the prefab path and the music through it.
 */
using System;
using System.Linq;
using UnityEngine;
using MyLibrary;

/// <summary>
/// The start: Unity's part and no more. It builds the scene and the prefabs with what the inspector
/// would hand in, lets time pass and forwards typed input. Commands, one a line:
/// open PREFAB [gallery], tap NAME, drag NAME, send NAME FUNC [ARG], wait SECONDS, pause, resume,
/// show, quit.
/// </summary>
public static class Example {

	/// <summary>
	/// Set only by Build, so Do's open, pause and resume commands and show need Build to have run
	/// first.
	/// </summary>
	public static GameMng gcGm;

	static void Main () {
		Build();
		string strLine;
		// ReadLine gives null at the end of input, which ends the loop as "quit" does; "quit" with
		// spaces around it also counts, because it is trimmed.
		while(null != (strLine = Console.ReadLine()) && "quit" != strLine.Trim()){
			try{
				// A failing command only prints its message, so one bad line does not end the
				// session.
				Do(strLine);
			}catch(Exception e){
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	//===============================================================================================
	// A fresh install: no saved progress, the scene, then its first frame.
	public static void Build () {

		// Engine.Clear keeps PlayerPrefs, so they are wiped here first to start with no progress.
		// New AdsManager and the nulled address reset what show reports.
		PlayerPrefs.DeleteAll();
		Engine.Clear();
		AdsManager.instance = new AdsManager();
		Application.strLastURL = null;
		GamePropertyMng.iScreenNo = 1;
		// After Engine.Clear, because Clear also empties the prefab table these calls fill.
		buildPrefabs();

		GameObject goPanel1 = add(null, "Panel1");
		// Scripts find these objects by tag, e.g. Story's Awake looks up "Manager" with
		// FindWithTag.
		goPanel1.tag = "MainPanel";
		add(null, "Chara").tag = "Chara";

		GameObject goSocialBtn = add(goPanel1, "SocialBtn");
		goSocialBtn.tag = "SocialBtn";
		goSocialBtn.AddComponent<UISprite>().spriteName = "button_bg2_twitter_ON";
		goSocialBtn.AddComponent<BoxCollider>();
		goSocialBtn.AddComponent<TweenScale>().enabled = false;
		btn(goSocialBtn, MyDataType.EnumBtnTarget.Manager, "popupSocial");
		add(goSocialBtn, "NextTimeLabel").AddComponent<UILabel>().gameObject.SetActive(false);

		GameObject goFirstRoomBtn = add(goPanel1, "FirstRoomBtn");
		btn(goFirstRoomBtn, MyDataType.EnumBtnTarget.Manager, "nextScene");

		GameObject goLvUpText = add(goPanel1, "LvUpText");
		goLvUpText.tag = "LvUpText";
		btn(goLvUpText, MyDataType.EnumBtnTarget.Self, "clickTextLvUp");
		GameObject goLvUpLabel = add(goLvUpText, "Label");
		goLvUpLabel.AddComponent<TypewriterEffect>();
		goLvUpText.AddComponent<TextChange>().uilObj = goLvUpLabel.AddComponent<UILabel>();

		// SocialMng comes before GameMng, as a script order would put it: GameMng's Start calls into
		// SocialMng, whose own Start must have run.
		GameObject goManager = add(null, "Manager");
		goManager.tag = "Manager";
		goManager.AddComponent<PPMng>();
		goManager.AddComponent<SocialMng>();
		goManager.AddComponent<AppMng>();
		goManager.AddComponent<GamePropertyMng>();
		gcGm = goManager.AddComponent<GameMng>();
		// These fields are set after GameMng's Awake has already run, so only its Start and later
		// calls can use them.
		gcGm.asBgm = goManager.AddComponent<AudioSource>();
		gcGm.asSe = goManager.AddComponent<AudioSource>();
		gcGm.goPanel1 = goPanel1;
		gcGm.goPanel4 = add(null, "Panel4");
		gcGm.goPanel5 = add(null, "Panel5");
		gcGm.goLvUpText = goLvUpText;
		gcGm.goAllNoneActive = add(null, "AllNoneActive");
		gcGm.goAllNoneActive.SetActive(false);
		gcGm.goAllNoneActiveHalf = add(null, "AllNoneActiveHalf");
		gcGm.goAllNoneActiveHalf.SetActive(false);
		gcGm.bcFirstRoomBtn = goFirstRoomBtn.AddComponent<BoxCollider>();
		gcGm.uisFirstRoomBtn = goFirstRoomBtn.AddComponent<UISprite>();
		gcGm.goStoryBall = add(goPanel1, "StoryBall");

		// One frame with no time: Start runs for each awake, enabled script in the active scene,
		// for example GameMng's Start judging the bonus, and then Update runs.
		Engine.Run(0);
	}

	//===============================================================================================
	static void buildPrefabs () {

		// Prefabs are assets outside the scene, so scripts added to them do not wake until a copy
		// is instantiated.
		GameObject go = prefab("StoryOp");
		storyParts(go);
		btn(add(go, "CancelBtn"), MyDataType.EnumBtnTarget.Parrent, "opEnd");
		go.AddComponent<StoryOp>();

		go = prefab("StoryLv01_01");
		add(go, "TextLabel").AddComponent<UILabel>();
		btn(add(go, "NextBtn"), MyDataType.EnumBtnTarget.Parrent, "nextStory").gameObject.AddComponent<UISprite>().spriteName = "button_next";
		go.AddComponent<StoryLv01_01>();

		go = prefab("StoryPreED");
		storyParts(go);
		GameObject goChoiceBtn = add(go, "ChoiceBtn");
		foreach(string strName in new string[]{"ED1", "ED2", "ED3"}) add(goChoiceBtn, strName);
		StoryPreED gcPreED = go.AddComponent<StoryPreED>();
		gcPreED.goChoiceBtn = goChoiceBtn;
		gcPreED.goWhite = add(go, "White");
		gcPreED.goWhite.AddComponent<TweenAlpha>();
		gcPreED.goWhite.SetActive(false);

		go = prefab("StoryED3");
		storyParts(go);
		StoryED3 gcED3 = go.AddComponent<StoryED3>();
		gcED3.goWhite = add(go, "White");
		gcED3.goWhite.SetActive(false);
		gcED3.goED3Last = add(go, "ED3Last");
		gcED3.goCancelBtn = btn(add(go, "CancelBtn"), MyDataType.EnumBtnTarget.Parrent, "closeThisObj").gameObject;
		gcED3.goStoryED3BGM = add(go, "StoryED3BGM");
		gcED3.goStoryED3BGM.AddComponent<AudioSource>().clip = Resources.Load("Sound/BGM9") as AudioClip;
		gcED3.goStoryED3BGM.SetActive(false);
		gcED3.goFadeObj = add(go, "FadeObj");
		gcED3.goFadeObj.AddComponent<TweenAlpha>().duration = 2f;

		// A story text popup: tapping it shows the next row; its Close button is the gallery's.
		go = prefab("StoryLv01");
		btn(go, MyDataType.EnumBtnTarget.Self, "clickText");
		go.AddComponent<TextChange>().uilObj = add(go, "TextLabel").AddComponent<UILabel>();
		// closeStoryItemPopUp uses the third argument only when there are more than two: here
		// there are three, so "BGM5" plays after the close.
		btn(add(go, "Close"), MyDataType.EnumBtnTarget.Manager, "closeStoryItemPopUp", "Story", "GalleryStoryClose", "BGM5");

		go = prefab("Trump");
		go.AddComponent<UISprite>().spriteName = "trump";
		go.AddComponent<UISpriteAnimation>();
		go.AddComponent<TweenPosition>();
		go.AddComponent<TweenAlpha>();
		go.AddComponent<Trump>();

		// A drag-over calls openPopUp with {"Help"}, which loads "Prefabs/" + "PopUp" + "Help",
		// the PopUpHelp prefab registered below.
		DragOverMng gcDrag = prefab("DragOver").AddComponent<DragOverMng>();
		gcDrag.strFuncName = "openPopUp";
		gcDrag.strArrArg = new string[]{"Help"};

		go = prefab("Particles");
		go.AddComponent<ParticleLayer>();
		add(go, "Particle1").AddComponent<ParticleSystem>();
		add(go, "Particle2").AddComponent<ParticleSystem>();

		go = prefab("PopUpSocial");
		btn(add(go, "LineBtn"), MyDataType.EnumBtnTarget.Manager, "callLineSocial");
		btn(add(go, "TwitterBtn"), MyDataType.EnumBtnTarget.Manager, "callTwitterSocial");
		btn(add(go, "CloseBtn"), MyDataType.EnumBtnTarget.Manager, "closeSocialWindow");
		add(go, "NextTime").AddComponent<UILabel>();

		// Only Fade and FadeInOut get a TweenAlpha; startFadeInOut destroys its FadeInOut copy
		// after that 2.4 s.
		foreach(string strName in new string[]{"Fade", "FadeInOut", "ItemUseBg", "PopUpBgBlack", "PopUpHelp", "Arrow"}){
			go = prefab(strName);
			go.AddComponent<UISprite>().spriteName = strName;
			if(strName.StartsWith("Fade")) go.AddComponent<TweenAlpha>().duration = 2.4f;
		}
	}

	// Images/Img1, TextLabel and NextBtn, as StoryOp and StoryED find them.
	static void storyParts (GameObject go) {
		// Story and StoryED find these parts by name in Awake, so renaming a part breaks them.
		GameObject goImg1 = add(add(go, "Images"), "Img1");
		goImg1.AddComponent<UISprite>();
		goImg1.AddComponent<TweenAlpha>().enabled = false;
		GameObject goText = add(go, "TextLabel");
		goText.AddComponent<UILabel>();
		goText.AddComponent<TweenAlpha>().enabled = false;
		goText.AddComponent<TweenScale>().enabled = false;
		GameObject goNext = btn(add(go, "NextBtn"), MyDataType.EnumBtnTarget.Parrent, "nextText").gameObject;
		goNext.AddComponent<UISprite>().spriteName = "button_next";
		goNext.AddComponent<BoxCollider>();
		goNext.AddComponent<TweenScale>().enabled = false;
		goNext.AddComponent<TweenAlpha>().enabled = false;
	}

	static GameObject prefab (string strName) {
		// The key must start with GameMng's strGameResPath ("Prefabs/") so that Do and GameMng
		// load the same entry.
		return Engine.Prefab("Prefabs/" + strName);
	}

	static GameObject add (GameObject goParent, string strName) {
		GameObject go = new GameObject(strName);
		// A null parent is false here, so the object stays at the root.
		if(goParent) go.transform.parent = goParent.transform;
		return go;
	}

	/// <summary>
	/// With no extra arguments, params gives an empty array rather than null.
	/// </summary>
	static BtnMng btn (GameObject go, MyDataType.EnumBtnTarget target, string strFuncName, params string[] strArrArg) {
		BtnMng bm = go.AddComponent<BtnMng>();
		bm.BtnTarget = target;
		bm.strFuncName = strFuncName;
		bm.strArrArg = strArrArg;
		return bm;
	}

	//===============================================================================================
	// One typed command, then a frame so that what it started is under way.
	public static void Do (string strLine) {

		// Empty entries are dropped, so a blank line returns with no frame run.
		string[] strArr = strLine.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
		if(0 == strArr.Length) return;
		// Minimum word count: 1 for show, pause and resume, 3 for send, 2 for anything else. A
		// lone unknown word therefore fails here as "too few words" before the switch can call it
		// unknown.
		int iWords = Array.IndexOf(new string[]{"show", "pause", "resume"}, strArr[0]) < 0 ? ("send" == strArr[0] ? 3 : 2) : 1;
		if(strArr.Length < iWords) throw new Exception("too few words: " + strLine);
		// Only active scene objects are found. For open, the second word is a prefab name and this
		// lookup is not used.
		GameObject goTarget = 1 < strArr.Length ? GameObject.Find(strArr[1]) : null;

		switch(strArr[0]){
		case "open":
			// A missing name gets its own message here instead of failing inside setInstantiate.
			if(null == Resources.Load(gcGm.strGameResPath + strArr[1])) throw new Exception("no prefab " + strArr[1]);
			bool bGallery = 2 < strArr.Length && "gallery" == strArr[2];
			// All three flags take the same value, so an open without "gallery" clears the gallery
			// state a previous open set.
			gcGm.bGalleryOn = gcGm.bEDinGallery = gcGm.bOPinGallery = bGallery;
			GameObject go = MyMethod.setInstantiate(gcGm.strGameResPath + strArr[1]);
			MyMethod.setParrent(ref go, ref gcGm.goPanel4, Vector3.one, go.transform.localPosition, "Under");
			break;
		case "tap":
		case "drag":
		case "send":
			if(!goTarget) throw new Exception("no object " + strArr[1]);
			if("send" != strArr[0]){
				// BtnMng answers OnClick by sending OnDragOver, so tap and drag reach the same
				// handler on a button.
				goTarget.SendMessage("tap" == strArr[0] ? "OnClick" : "OnDragOver");
			}else if(3 < strArr.Length){
				int iArg;
				// "send Manager screenArrow 2" passes the int 2, while a word that does not parse
				// is passed as a string. The cast gives both branches the type object.
				goTarget.SendMessage(strArr[2], int.TryParse(strArr[3], out iArg) ? (object)iArg : strArr[3]);
			}else{
				goTarget.SendMessage(strArr[2]);
			}
			break;
		case "wait":
			// Invariant culture makes "0.5" parse the same in any locale. It returns early because
			// Run has already passed the frames.
			Engine.Run(float.Parse(strArr[1], System.Globalization.CultureInfo.InvariantCulture));
			return;
		case "pause":
		case "resume":
			gcGm.gameObject.SendMessage("OnApplicationPause", "pause" == strArr[0]);
			break;
		case "show":
			show();
			// Returns without a frame, so looking at the scene changes nothing.
			return;
		default:
			throw new Exception("unknown command " + strArr[0]);
		}
		// Starts what the command created and fires coroutines, Invokes and Destroys already due,
		// with no time passing.
		Engine.Run(0);
	}

	static void show () {
		// Only objects active in the hierarchy, in the order they were created.
		foreach(GameObject go in Engine.objects){
			string strPath = go.name;
			// Walks up the parents, e.g. Label under LvUpText under Panel1 gives
			// "Panel1/LvUpText/Label".
			for(Transform t = go.transform.parent; t != null; t = t.parent) strPath = t.name + "/" + strPath;
			UILabel uil = go.GetComponent<UILabel>();
			UISprite uis = go.GetComponent<UISprite>();
			TweenPosition twp = go.GetComponent<TweenPosition>();
			Console.WriteLine(strPath
				+ (uil ? "  text \"" + uil.text.Replace("\n", "\\n") + "\"" : "")
				+ (uis ? "  sprite \"" + uis.spriteName + "\"" : "")
				+ (twp ? "  moves " + twp.from + " to " + twp.to + " after " + twp.delay + " s for " + twp.duration + " s" : ""));
		}
		Console.WriteLine("music: " + (gcGm.asBgm.clip ? gcGm.asBgm.clip.name : "none")
			+ "  banner: " + AdsManager.instance.bBannerShown + "  icon: " + AdsManager.instance.bIconShown
			+ "  last address: " + Application.strLastURL);
	}
}
