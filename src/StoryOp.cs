/*
 * Runs the opening story as a self-contained panel. Awake finds the panel's child objects and the
 * manager components, then starts a white overlay fading out. Start sets the first picture, line
 * and music. Each nextText tap disables the next button and starts a cross-fade, whose midpoint
 * swaps the picture and text for that tap; the button is re-enabled when the fade ends. The
 * eighteenth tap fades to black, calls Gm.endOPStory when Pm.iOpeningState is 0, and destroys the
 * panel.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;

public class StoryOp : MonoBehaviour {

	private int iTapNo;
	
	private GameObject goImages;
	private GameObject goImage1;
	
	private GameObject goFadeInOut;
	private GameObject goFade;
	
	private GameObject goCancelBtn;
	private GameObject goText;
	private GameObject goNextBtn;
	
	private BoxCollider bcNextBtn;
	
	private GameMng Gm;
	private PPMng Pm;
	
	private UISprite uisImage1;
	private TweenAlpha twaImage1;
	private UILabel uilText;

	/// <summary>
	/// Half of one cross-fade. The FadeInOut tween runs twice this long, 1.2 seconds, and the text
	/// changes at the 0.6-second midpoint.
	/// </summary>
	private float fFadeHalfTime = 0.6f;
	
	private IEnumerator rainSECoroutine;

	//===============================================================================================
	void Awake () {
		
		Gm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();
		Pm = GameObject.FindWithTag("Manager").GetComponent<PPMng>();
		
		goImages = gameObject.transform.FindChild("Images").gameObject;
		goText = gameObject.transform.FindChild("TextLabel").gameObject;
		goImage1 = goImages.transform.FindChild("Img1").gameObject;
		goNextBtn = gameObject.transform.FindChild("NextBtn").gameObject;
		goCancelBtn = gameObject.transform.FindChild("CancelBtn").gameObject;
		bcNextBtn = goNextBtn.GetComponent<BoxCollider>();
		
		uisImage1 = goImage1.GetComponent<UISprite>();
		twaImage1 = goImage1.GetComponent<TweenAlpha>();
		uilText = goText.GetComponent<UILabel>();
		
		// fadeOut clears Gm.bOPinGallery only after 2 seconds. Start runs first, so it still reads
		// the value set before this panel opened.
		StartCoroutine("fadeOut");
	}
	
	//===============================================================================================
	void Start () {
		
		
		AdsManager.instance.ctrlShowBanner(1, false);
		
		Gm.setBgm("BGM1",true);
		
		goImages.SetActive(true);
		goText.SetActive(true);
		
		uisImage1.spriteName = "common_black";
		uilText.text = "木匠师傅\n常常听到幻音";
		
		
		if(Gm.bOPinGallery){
			goCancelBtn.SetActive(true);
		}else{
			goCancelBtn.SetActive(false);
		}
		
	}
	

	//===============================================================================================
	public void nextText(){
		
		// Stays disabled until fadeInOut finishes, so a tap during a cross-fade cannot start a
		// second fade or skip a line. After tap 18 nothing re-enables it before the panel is
		// destroyed.
		bcNextBtn.enabled = false;
		
		iTapNo++;
		
		// Taps 1 to 17 each show one step from changeStory, and tap 18 ends the opening.
		if(iTapNo==18){
			AdsManager.instance.ctrlShowBanner(1, true);
			StartCoroutine("fadeIn");
		}else{
			StartCoroutine("fadeInOut",iTapNo);
		}

		
	}
	
	public void opEnd(){
		
		Gm.setBgm("BGM5",true);
		AdsManager.instance.ctrlShowBanner(1, true);
		Destroy(gameObject);
		
	}
	//===============================================================================================
	private void changeStory(int TapNo){
		
		
		// Only taps 7, 13 and 15 change the picture, and tap 8 also shakes the image group
		// slightly along x. Any number outside 1 to 17 leaves the scene as it is.
		switch(TapNo){
			case 1	:{
				uilText.text = "「嘿嘿、你在干什么呀？」";
				break;
			}
			case 2	:{
				uilText.text = "…………";
				break;
			}
			case 3	:{
				uilText.text = "「啊哈哈，好痒哦~」";
				break;
			}
			case 4	:{
				uilText.text = "……………………";
				break;
			}
			case 5	:{
				uilText.text = "去搜寻声音的发源地\n找到了放木材的地方";
				break;
			}
			case 6	:{
				uilText.text = "「这里、在这里啦~」";
				break;
			}
			case 7	:{
				uisImage1.spriteName = "1";
				uilText.text = "把叠在一起的木材\n一块块地取出来……";
				break;
			}
			case 8	:{
				iTween.ShakePosition(goImages,iTween.Hash("x",-0.02f));
				uilText.text = "「呀」";
				break;
			}
			case 9	:{
				uilText.text = "其中的一块\n发出了声音！";
				break;
			}
			case 10	:{
				uilText.text = "「终于。发现我啦」";
				break;
			}
			case 11	:{
				uilText.text = "师傅寻思着该怎样\n处理这块不可思议的木材。\n最后，决定找制作人偶的大叔\n商量。";
				break;
			}
			case 12	:{
				uilText.text = "大叔对这块能说话的木材\n既惊讶又感兴趣\n立即，带回去做成人偶";
				break;
			}
			case 13	:{
				uisImage1.spriteName = "2";
				uilText.text = "人偶穿上洋装后\n和真人一毛一样";
				break;
			}
			case 14	:{
				uilText.text = "大叔给木偶取名\n匹诺曹\n一直对他疼爱有加";
				break;
			}
			case 15	:{
				uisImage1.spriteName = "3";
				uilText.text = "可是某一天之后\n大叔再也没有回家";
				break;
			}
			case 16	:{
				uilText.text = "匹诺曹变得孤零零了\n他每天徘徊在家门口\n等着大叔回来";
				break;
			}
			case 17	:{
				uilText.text = "渴望大叔回家……";
				break;
			}
			
			}
		
		
		
	}
	//===============================================================================================
	private IEnumerator fadeInOut(int TapNo){
		
		goFadeInOut = MyMethod.setInstantiate(Gm.strGameResPath+"FadeInOut");
		
		// For these taps and for tap 14, the overlay is placed lower under Gm.goPanel5 than for
		// the other taps.
		if(TapNo == 8|| TapNo == 9|| TapNo == 10 || TapNo == 11|| TapNo == 12 || TapNo == 16|| TapNo == 17){
			
			MyMethod.setParrent(ref goFadeInOut, ref Gm.goPanel5, Vector3.one,new Vector3(0,-814,0),"Under");
			
		}else if(TapNo == 14){
			
			MyMethod.setParrent(ref goFadeInOut, ref Gm.goPanel5, Vector3.one,new Vector3(0,-891.9f,0),"Under");
			
		}else{
		
			MyMethod.setParrent(ref goFadeInOut, ref Gm.goPanel5, Vector3.one,Vector3.zero,"Under");
			
		}
		
		goFadeInOut.GetComponent<TweenAlpha>().duration = fFadeHalfTime*2.0f;
		
		yield return new WaitForSeconds(fFadeHalfTime);
		
		changeStory(TapNo);
		
		yield return new WaitForSeconds(fFadeHalfTime);
		
		bcNextBtn.enabled = true;
		
		// The overlay is destroyed, and unused assets unloaded, only after the second half-wait,
		// so the fade stays up for its full 1.2 seconds.
		Destroy(goFadeInOut);
		goFadeInOut = null;
		
		Resources.UnloadUnusedAssets();
		
	}
	
	private IEnumerator fadeIn(){
		
		goFade = MyMethod.setInstantiate(Gm.strGameResPath+"Fade");
		
		goFade.GetComponent<TweenAlpha>().duration = 3.0f;
		
		MyMethod.setParrent(ref goFade, ref Gm.goPanel5, Vector3.one,Vector3.zero,"Under");
		
		yield return new WaitForSeconds(3.0f);
		
		Destroy(goFade);
		goFade = null;

		// When iOpeningState is 0 the manager's endOPStory runs. Otherwise BGM5 is restored, but
		// only when a gallery index popup exists. The panel is destroyed in both cases.
		if(Pm.iOpeningState == 0){
			
			Gm.endOPStory();
			
		}else if(Gm.goPopUpGalleryIndex){
			
			Gm.setBgm("BGM5",true);
	
		}
		
		Destroy(gameObject);
		
	}
	
	private IEnumerator fadeOut(){

		goFade = MyMethod.setInstantiate(Gm.strGameResPath+"Fade");
		
		// Forces the Fade prefab to opaque white and sets its tween to run from alpha 1 to 0 over
		// 2 seconds, matching the wait below.
		goFade.GetComponent<UISprite>().color = new Color32(255,255,255,255);
		
		TweenAlpha twaTmp = goFade.GetComponent<TweenAlpha>();
		twaTmp.from = 1.0f;
		twaTmp.to = 0.0f;
		
		twaTmp.duration = 2.0f;
		
		MyMethod.setParrent(ref goFade, ref Gm.goPanel5, Vector3.one,Vector3.zero,"Under");
		
		yield return new WaitForSeconds(2.0f);
		
		Gm.bOPinGallery = false;
		
		Destroy(goFade);
		goFade = null;
		
		twaTmp = null;
		
		Resources.UnloadUnusedAssets();
		
	}
	
	private IEnumerator waitForUpDownSE(string vol, GameObject seObj){
		
		AudioSource asObj;
		
		asObj = seObj.GetComponent<AudioSource>();
		
		if(vol=="UP"){
			asObj.volume = 0f;
			seObj.SetActive(true);
			iTween.AudioTo(seObj, 1f, 1f, 3f);
			yield return new WaitForSeconds(3f);
		}else if(vol=="DOWN"){
			asObj.volume = 1f;
			iTween.AudioTo(seObj, 0f, 1f, 3.5f);
			yield return new WaitForSeconds(4f);
			seObj.SetActive(false);
		}
		
	}

}
