/*
 * Steps a four-tap story. Each call advances the inherited tap counter and sets the label, and the
 * fourth tap also calls changeCloseBtn.
 */
using UnityEngine;

public class StoryLv01_01 : Story{


	void Start () {
	
	}

	//===============================================================================================

	public void nextStory(){
		
		iTapNo++;

		switch(iTapNo){

		case 1	:{
			uilText.text = "text01";
			break;
		}

		case 2	:{
			uilText.text = "text02";
			break;
		}
		
		case 3	:{
			uilText.text = "text03";
			break;
		}
		
		case 4	:{
			uilText.text = "text04";
			changeCloseBtn();
			break;
		}
		
		
		}

	}


}
