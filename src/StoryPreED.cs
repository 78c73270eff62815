/*
 * Shows the scene before the ending choice. Start caches the three ending buttons, sets the first
 * picture and line, hides the choice panel, calls setNowEND and changes the music; it also records
 * a held story ball for the current level and lap. Taps 1 to 4 fade in the remaining lines. Tap 5
 * starts the manager's screen fade and, 1.2 seconds later, dims the picture and opens the choice
 * panel. The third ending button appears only when allComp finds every story ball recorded.
 */
using UnityEngine;
using System.Collections;

public class StoryPreED : StoryED {

	private PPMng gcPPMng;
	
	public GameObject goChoiceBtn;
	private GameObject goED1;
	private GameObject goED2;
	private GameObject goED3;
	
	public GameObject goWhite;
	private TweenAlpha twaWhite;
	
	string[] texts = new string[]{"希望大叔平安无事的匹诺曹",
								  "听说大叔\n被鲸鱼吞了\n在大海里彷徨",
								  "对此\n匹诺曹很震惊！",
								  "大叔不在的期间\n积累了各种经验\n成长的匹诺曹",
								  "接下来将\n何去何从呢……"};

	//===============================================================================================
	void Start () {
		
		gcPPMng = GameObject.FindWithTag("Manager").GetComponent<PPMng>();
		
		
		goED1 = goChoiceBtn.transform.FindChild("ED1").gameObject;
		goED2 = goChoiceBtn.transform.FindChild("ED2").gameObject;
		goED3 = goChoiceBtn.transform.FindChild("ED3").gameObject;
		
		twaWhite = goWhite.GetComponent<TweenAlpha>();
		
		
		uisImg.spriteName = "4";
		uilText.text = texts[0];
		goChoiceBtn.SetActive(false);

		gcPP.setNowEND(true);
		
		gcGm.setBgm("BGM6",true);
		
		// ストーリーボール取得時の処理
		if(gcGm.goStoryBall){
			if(!gcPP.getPPGetStoryBall(gcPP.iNowlv,gcPP.getGameLaps())){
				gcPP.setPPGetStoryBall(gcPP.iNowlv,gcPP.getGameLaps());
				gcPP.setPPScreenStoryBallNow(false);
			}
			Destroy(gcGm.goStoryBall);
			gcGm.goStoryBall = null;
			Resources.UnloadUnusedAssets();
		}

	}

	//==============================
	public void nextText(){
		
		BtnScaling(twsNext);
		
		iTapNo++;
		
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
			case 5 :{
				
				gcGm.startFadeInOut();
				StartCoroutine("waitForBtnScreen");
				
				break;
			}
		}

	}
	//==============================
	private IEnumerator waitForBtnScreen(){
		
		goText.SetActive(false);
		goNext.SetActive(false);
		
		// The choice buttons appear 1.2 seconds after the fade starts, with the picture tinted to
		// 100/255 grey.
		yield return new WaitForSeconds(1.2f);

		uisImg.color = new Color32(100,100,100,255);
		
		changeEDBtn();
		
		goChoiceBtn.SetActive(true);

	}
	
	/// <summary>
	/// Flashes the white overlay four times, at about 1, 2, 2.3 and 2.7 seconds, restarting its
	/// tween each time. The next button's collider is re-enabled at 3 seconds.
	/// </summary>
	private IEnumerator waitForThunder(){
		
		yield return new WaitForSeconds(1f);

		goWhite.SetActive(true);
		
		twaWhite.ResetToBeginning();
		twaWhite.Play();
		
		yield return new WaitForSeconds(1f);
		
		twaWhite.ResetToBeginning();
		twaWhite.Play();
		
		yield return new WaitForSeconds(0.3f);
		
		twaWhite.ResetToBeginning();
		twaWhite.Play();

		yield return new WaitForSeconds(0.4f);
		
		twaWhite.ResetToBeginning();
		twaWhite.Play();

		yield return new WaitForSeconds(0.3f);
		
		bcNext.enabled = true;
		
	}

	private IEnumerator waitForChangeTexColor(){
		
		yield return new WaitForSeconds(1f);
		
		uilText.color =  new Color32(255,0,0,255);
		// After a 1-second delay the label turns red and its TweenScale is enabled.
		// waitForReturnTexColor restores white and the scale after the same delay.
		goText.GetComponent<TweenScale>().enabled = true;
	}

	private IEnumerator waitForReturnTexColor(){
		
		yield return new WaitForSeconds(1f);
		
		uilText.color =  new Color32(255,255,255,255);
		goText.transform.localScale = new Vector3(1f,1f,0f);
	}


	//==============================
	
	private void changeEDBtn(){


		if(allComp()){
			gcGm.setOneShot("tirin");
			goED3.SetActive(true);
		}else{
			goED3.SetActive(false);
		}

	}
	
	/// <summary>
	/// True only when all 33 story balls are recorded, for levels 1 to 11 and laps 1 to 3. The
	/// &amp;&amp; chain stops at the first one missing.
	/// </summary>
	private bool allComp(){
		if(gcPPMng.getPPGetStoryBall(1,1) && 
			gcPPMng.getPPGetStoryBall(1,2) && 
			gcPPMng.getPPGetStoryBall(1,3) && 
			gcPPMng.getPPGetStoryBall(2,1) && 
			gcPPMng.getPPGetStoryBall(2,2) && 
			gcPPMng.getPPGetStoryBall(2,3) && 
			gcPPMng.getPPGetStoryBall(3,1) && 
			gcPPMng.getPPGetStoryBall(3,2) && 
			gcPPMng.getPPGetStoryBall(3,3) && 
			gcPPMng.getPPGetStoryBall(4,1) && 
			gcPPMng.getPPGetStoryBall(4,2) && 
			gcPPMng.getPPGetStoryBall(4,3) && 
			gcPPMng.getPPGetStoryBall(5,1) && 
			gcPPMng.getPPGetStoryBall(5,2) && 
			gcPPMng.getPPGetStoryBall(5,3) && 
			gcPPMng.getPPGetStoryBall(6,1) && 
			gcPPMng.getPPGetStoryBall(6,2) && 
			gcPPMng.getPPGetStoryBall(6,3) && 
			gcPPMng.getPPGetStoryBall(7,1) && 
			gcPPMng.getPPGetStoryBall(7,2) && 
			gcPPMng.getPPGetStoryBall(7,3) && 
			gcPPMng.getPPGetStoryBall(8,1) && 
			gcPPMng.getPPGetStoryBall(8,2) && 
			gcPPMng.getPPGetStoryBall(8,3) && 
			gcPPMng.getPPGetStoryBall(9,1) && 
			gcPPMng.getPPGetStoryBall(9,2) && 
			gcPPMng.getPPGetStoryBall(9,3) && 
			gcPPMng.getPPGetStoryBall(10,1) && 
			gcPPMng.getPPGetStoryBall(10,2) && 
			gcPPMng.getPPGetStoryBall(10,3) && 
			gcPPMng.getPPGetStoryBall(11,1) && 
			gcPPMng.getPPGetStoryBall(11,2) && 
			gcPPMng.getPPGetStoryBall(11,3)){
			
			return true;
			
		}else{
			
			return false;
			
		}
		
	}
	
	/// <summary>
	/// Records every level and lap pair that allComp checks.
	/// </summary>
	public void testSet(){
		
		for(int i=1 ; i<=11 ; i++){
			for(int j=1 ; j<=3 ; j++){
				gcPPMng.setPPGetStoryBall(i,j);
			}
		}
		
	}

}
