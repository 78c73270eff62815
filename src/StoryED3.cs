/*
 * Plays the third ending scene as a sequence of taps. Start shows the first picture and line,
 * calls gcPP.setCompEnd03 and stores the ending state "StoryED3Now". It also shows the cancel
 * button only when gcGm.bEDinGallery is set, and starts the ending BGM object. Each nextText call
 * advances the inherited tap counter and fades in the next line, and at two taps a new picture.
 * The sixteenth tap runs scFade and fades the ending music out.
 */
using UnityEngine;
using System.Collections;

public class StoryED3 : StoryED {

	public GameObject goWhite;
	public GameObject goED3Last;
	public GameObject goCancelBtn;
	
	private IEnumerator m_Coroutine;
	private IEnumerator n_Coroutine;
	
	public GameObject goStoryED3BGM;

	public GameObject goFadeObj;
	/// <summary>
	/// Read from the fade object's TweenAlpha in Start, so it holds a value only after Start. Both
	/// scFade and the music fade wait this long.
	/// </summary>
	private float fFadeDuration;
	
	string[] texts = new string[]{"曾经和大叔一起生活过的\n匹诺曹",
								  "某天早晨一醒来\n感觉身体怪怪的",
								  "「爸比、爸比\n我的身体好奇怪哎」",
								  "大叔一起来\n看见匹诺曹也震惊了",
								  "「哦呀、匹诺曹\n你的木头身体\n感觉怎么样」",
								  "大叔一一地检查\n匹诺曹的身体",
								  "头、脸、手腕、足…………",
								  "用木头做出来的\n匹诺曹的身体\n超级柔软、温和",
								  "「……我、变成人了吗？」",
								  "大叔和匹诺曹\n四目相望\n下一个瞬间，匹诺曹\n飞扑向大叔的怀抱",
								  "「太好了！爸比！\n我，因为是好孩子\n妖精把我变成\n真正的人了！」",
								  "「看看！\n好厉害，眼里可以流出水来！\n这就是所谓的眼泪吗！」",
								  "匹诺曹超级开心地\n摸着自己流出来的眼泪",
								  "「这样啊……因为是个好孩子\n妖精也许在\n奖励我吧」",
								  "「我珍爱的儿子\n匹诺曹」",
								  "大叔温柔地抚摸着\n匹诺曹的头"};

	//===============================================================================================
	void Start () {
		firstScene();
		
		//======================================
		// ゲーム進行状況設定
		gcPP.setCompEnd03();
		gcPP.setPPEndingState("StoryED3Now");
		//======================================
		
		// CancelBtn設定
		if(gcGm.bEDinGallery){
			goCancelBtn.SetActive(true);
		}else{
			goCancelBtn.SetActive(false);
		}
		
		// BGM変更
		gcGm.setBgm("BGM9",true);
		goStoryED3BGM.SetActive(true);
		
		fFadeDuration = goFadeObj.GetComponent<TweenAlpha>().duration;
		
	}
	
	private void firstScene(){
		
		goFadeObj.SetActive(false);
		goImg.SetActive(true);
		uisImg.spriteName = "5";
		
		goText.SetActive(true);
		uilText.text = texts[0];
		
		goED3Last.SetActive(false);
	}
	
	public void nextText(){
		
		iTapNo++;

		BtnScaling(twsNext);
		
		// SE
		gcGm.setOneShot("button");


		// Taps 1 to 15 index texts directly, since texts holds 16 lines at indices 0 to 15. Taps
		// after 16 match no case and do nothing.
		switch(iTapNo){
			case 1	:{
				fadeInTextChange(texts[1]);
				break;
			}
			case 2	:{
				fadeInTextChange(texts[2]);
				break;
			}
			case 3	:{
				fadeInTextChange(texts[3]);
				break;
			}
			case 4	:{
				fadeInTextChange(texts[4]);
				break;
			}
			case 5	:{
				fadeInTextChange(texts[5]);
				break;
			}
			case 6	:{
				fadeInImageChange("6");
				fadeInTextChange(texts[6]);
				break;
			}
			case 7	:{
				fadeInTextChange(texts[7]);
				break;
			}
			case 8	:{
				fadeInTextChange(texts[8]);
				break;
			}
			case 9	:{
				fadeInTextChange(texts[9]);
				break;
			}
			case 10	:{
				fadeInTextChange(texts[10]);
				break;
			}
			case 11	:{
				fadeInTextChange(texts[11]);
				break;
			}
			case 12	:{
				fadeInTextChange(texts[12]);
				break;
			}
			case 13	:{
				fadeInImageChange("10");
				fadeInTextChange(texts[13]);
				break;
			}
			case 14	:{
				fadeInTextChange(texts[14]);
				break;
			}
			case 15	:{
				fadeInTextChange(texts[15]);
				break;
			}
			case 16	:{
				StartCoroutine("scFade");
				StartCoroutine(waitForUpDownSE("DOWN",goStoryED3BGM));
				break;
			}
		}
	}
	
	/// <summary>
	/// Waits fFadeDuration twice. The first wait lets the fade object cover the scene before the
	/// text is cleared and the last picture shown. After the second wait, the next button returns
	/// at depth 13, fully transparent, with its TweenAlpha enabled to fade it in.
	/// </summary>
	private IEnumerator scFade(){
		
		goNext.SetActive(false);
		goFadeObj.SetActive(true);
		
		yield return new WaitForSeconds(fFadeDuration);
		
		uilText.text = string.Empty;
		
		goED3Last.SetActive(true);

		uisNext.spriteName = "button_reset";
		if(gcGm.bEDinGallery){
			uisNext.spriteName = "button_Close_Large";
			// Rewriting the button's BtnMng function name changes what the same next button does
			// once the ending is over.
			goNext.GetComponent<BtnMng>().strFuncName = "closeThisObj";
		}else{
			uisNext.spriteName = "button_reset";
			goNext.GetComponent<BtnMng>().strFuncName = "gameReset";
		}

		yield return new WaitForSeconds(fFadeDuration);
		
		uisNext.depth = 13;
		uisNext.color = new Color32(255,255,255,0);
		goNext.SetActive(true);
		goNext.GetComponent<TweenAlpha>().enabled = true;
		
		
		
	}
	
	private void thunder(){
		
		goWhite.GetComponent<AudioSource>().Play();
		
		bcNext.enabled = false;
		colorChange(uisNext,false);
		
		StartCoroutine("waitForThunder");
	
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
			// iTween.AudioTo takes volume, pitch and time, so this lowers the volume from 1 to 0
			// over 5 seconds. The object is deactivated after fFadeDuration, and then BGM9 is set
			// again.
			iTween.AudioTo(seObj, 0f, 1f, 5f);
			yield return new WaitForSeconds(fFadeDuration);
			seObj.SetActive(false);
			gcGm.setBgm("BGM9",true);
		}
		
	}

}
