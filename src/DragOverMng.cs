/*
 * Forwards an OnDragOver event to another object as a SendMessage call. Each time the event fires,
 * the receiver is looked up again from BtnTarget: by tag, by name, this object itself or its
 * parent. strFuncName is then invoked on it, either at once or, when bWait is set, through a
 * coroutine after fWaitSecond. The receiver is kept in goTarget, and the delayed coroutine reads
 * that field only after its wait.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;

public class DragOverMng : MonoBehaviour {
	


	public bool bWait;
	//動きのあるボタンかどうか

	public MyDataType.EnumBtnTarget BtnTarget;	//送っていくメッセージ先
	public string strTOName;//送っていくメッセージ先がOtherの場合はこれに(Find用)
	private GameObject goTarget;//送っていくメッセージ先

	public string strFuncName;


	[SerializeField] private float fWaitSecond = 0.5f;//間隔開けたボタン用
	/// <summary>
	/// When this array is non-empty, the whole array goes as the single message argument. When it
	/// is empty, the message carries no argument.
	/// </summary>
	public string [] strArrArg = new string[0];

	//===============================================================================================
	void OnDragOver () {

		if(string.Empty == strFuncName)return;
		
		switch(BtnTarget){
		case MyDataType.EnumBtnTarget.Manager:
			
			goTarget = GameObject.FindGameObjectWithTag("Manager");
			break;

		case MyDataType.EnumBtnTarget.Chara:
			
			goTarget = GameObject.FindGameObjectWithTag("Chara");
			break;

		case MyDataType.EnumBtnTarget.MainPanel:
			
			goTarget = GameObject.FindGameObjectWithTag("MainPanel");
			break;
			
		case MyDataType.EnumBtnTarget.Other:
			
			goTarget = GameObject.Find( strTOName );
			break;
			
		case MyDataType.EnumBtnTarget.Self:
			
			goTarget = gameObject;
			break;

		case MyDataType.EnumBtnTarget.Parrent:
			
			goTarget = gameObject.transform.parent.gameObject;
			break;
		}
		
		if(null==goTarget)return;
		
		if(bWait){
			StartCoroutine ("scOnDrag");
		}else{
			if(0<strArrArg.Length){
				goTarget.SendMessage(strFuncName,strArrArg);
			}else{
				goTarget.SendMessage(strFuncName);
			}
		}



	}

	private IEnumerator scOnDrag(){
		
		yield return new WaitForSeconds(fWaitSecond);
		
		if(0<strArrArg.Length){
			goTarget.SendMessage(strFuncName,strArrArg);
		}else{
			goTarget.SendMessage(strFuncName);
		}
	}


}
