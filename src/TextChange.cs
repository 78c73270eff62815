/*
 * Shows dialogue lines from the manager's text tables on a UILabel. awakeSerif finds the row whose
 * first column equals a key and shows that row's second column. Each click then shows the
 * following row, until a row keyed "End" closes the popup. Objects tagged "LvUpText" read
 * GameMng.sTextLvUp, and all others read GameMng.sText. A static instance, set in Awake, gives
 * other code access to the active object.
 */
using UnityEngine;

public class TextChange : MonoBehaviour {

	public UILabel uilObj;
	
	private BtnMng Bm;
	private GameMng gcGm;
	private PPMng gcPP;
	
	private GameObject goClose;
	
	private static TextChange myInstance;

	private int iTextIndex = -1;
	//===============================================================================================
	
	public static TextChange Instance{
		// Falls back to a scene search when Awake has not run yet, or when the stored object has
		// been destroyed.
		get{
			if(myInstance == null){
				myInstance = FindObjectOfType(typeof(TextChange)) as TextChange;
			}
			
			return myInstance;
		}
	}
	
	//===============================================================================================
	void Awake () {
		myInstance = this;
	}

	//===============================================================================================
	void Start () {
		
		Bm = gameObject.GetComponent<BtnMng>();
		gcGm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();
		gcPP = GameObject.FindWithTag("Manager").GetComponent<PPMng>();
		
	}
	
	//===============================================================================================
	public void awakeSerif(string targetText){
		
		// Reset first, so an unknown key leaves the index at -1 and ViewSerif shows nothing.
		iTextIndex = -1;

		if(gameObject.tag=="LvUpText" ){

			for(int i=0; i < GameMng.sTextLvUp.GetLength(0); i++){
				
				if(targetText == GameMng.sTextLvUp[i,0]){
					
					iTextIndex = i;
					break;
					
				}
				
			}

		}else{

			for(int i=0; i < GameMng.sText.GetLength(0); i++){

				if(targetText == GameMng.sText[i,0]){

					iTextIndex = i;
					break;
					
				}
				
			}

		}
		
		ViewSerif(iTextIndex);
		
	}
	
	private void ViewSerif(int TextIndex){
		
		if(TextIndex !=-1){
			
			if(uilObj.GetComponent<TypewriterEffect>()){
				uilObj.GetComponent<TypewriterEffect>().ResetToBeginning();
			}
			
			if(gameObject.tag=="LvUpText" ){
				
				// Any '@' in the table text becomes a newline before display, and the typewriter
				// effect, if present, is restarted first.
				uilObj.text = MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(GameMng.sTextLvUp[TextIndex,1]);
				
			}else{
				
				uilObj.text = MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(GameMng.sText[TextIndex,1]);
				
				
			}
		}
	}

	//==============================
	private void clickText(){
		
		// Assumes awakeSerif found a key, because iTextIndex is used as the row index as it
		// stands.
		if("End" == GameMng.sText[iTextIndex,0]){
			
			gcGm.setOneShot("cancel");
			
			uilObj.text = "End";
			
			// Substring(0,7) needs a name of at least seven characters. The Close button's third
			// argument is passed on only when it is not null.
			if(gameObject.name.Substring(0,7) == "StoryLv" && gcGm.bGalleryOn){
				
				goClose = gameObject.transform.FindChild("Close").gameObject;
				
				string strTmp = goClose.GetComponent<BtnMng>().strArrArg[2];
				
				if(strTmp!=null){
					gcGm.closeStoryItemPopUp(new string[]{"Story"
												,"GalleryStoryClose"
												,strTmp});
				}else{
					gcGm.closeStoryItemPopUp(new string[]{"Story"
												,"GalleryStoryClose"});
				}
				
			}else{
				gcGm.closeStoryItemPopUp(new string[]{"Story"});
			}

		}else{
			
			gcGm.setOneShot("book");
			
			ViewSerif (++iTextIndex);
			
		}

	}
	//==============================
	private void clickTextLvUp(){
		
		// The help-state check comes before the End check. In that state a click always hides the
		// text and shows the arrow, whatever the current row.
		if(gcPP.iHelpState == 1 && gcPP.iHelpState2 == 0){
			
			gcGm.setOneShot("button");
			
			gcGm.goLvUpText.SetActive(false);
			gcGm.screenArrow(1);
			gcGm.goAllNoneActiveHalf.SetActive(true);
			
		}else if("End" == GameMng.sTextLvUp[iTextIndex,0]){
			
			gcGm.setOneShot("cancel");
			
			if(gcPP.iHelpState == 0){
				gcGm.openPopUp(new string[]{"Help"});
			}
			gcGm.goLvUpText.SetActive(false);
			
			
		}else{
			
			
			
			gcGm.setOneShot("button");
			
			ViewSerif (++iTextIndex);
			
		}
		
		
	}
	
	public void finishTextTypeEffect(){
		
		uilObj.GetComponent<TypewriterEffect>().mActive = false;
		
	}

}
