/*
 * Animates one falling card sprite. Awake caches the card's components in S_ObjTrump and calls
 * setTrumpData, which picks random values and restarts the fall from top to bottom. OnDestroy
 * zeroes the values and drops the cached references.
 */
using UnityEngine;
using MyLibrary;

public class Trump : MonoBehaviour {

	private float fXPos;
	private float fDelayTime;
	private float fPlayTime;
	private int iFrameRate;

	private MyDataType.ObjTrumpType S_ObjTrump;

	//===============================================================================================
	// Use this for initialization
	void Awake () {

		S_ObjTrump.goObj = gameObject;
		S_ObjTrump.uisObj = S_ObjTrump.goObj.GetComponent<UISprite>();
		S_ObjTrump.uisaObj = S_ObjTrump.goObj.GetComponent<UISpriteAnimation>();
		S_ObjTrump.twpObj = S_ObjTrump.goObj.GetComponent<TweenPosition>();
		S_ObjTrump.twaObj = S_ObjTrump.goObj.GetComponent<TweenAlpha>();

		setTrumpData();
	}

	//===============================================================================================
	public void setTrumpData(){

		// The int overloads of Random.Range exclude their maximum, so x runs from -320 to 319,
		// delay from 0 to 9 and frame rate from 10 to 19; the float fall time runs from 9 to 15.
		// For example, x 100, delay 3 and time 12 move the card from (100,650) to (100,-650),
		// starting after 3 seconds and covering 1300 units in 12 seconds.
		fXPos = Random.Range(-320,320);
		fDelayTime = Random.Range(0,10);
		fPlayTime = Random.Range(9.0f,15.0f);
		iFrameRate = Random.Range(10,20);


		transform.localPosition = new Vector3(fXPos,650,0);
		
		S_ObjTrump.twpObj.from = transform.localPosition;

		S_ObjTrump.twpObj.to = new Vector3(transform.localPosition.x,-650,0);
		S_ObjTrump.twpObj.delay = fDelayTime;
		S_ObjTrump.twpObj.duration = fPlayTime;
		S_ObjTrump.twpObj.ResetToBeginning();
		S_ObjTrump.twpObj.Play();
		S_ObjTrump.uisaObj.framesPerSecond = iFrameRate;

	}

	//===============================================================================================
	public void initObjTrump(){

		S_ObjTrump.goObj = null;
		S_ObjTrump.uisObj = null;
		S_ObjTrump.uisaObj = null;
		S_ObjTrump.twpObj = null;
		S_ObjTrump.twaObj = null;

	}

	//===============================================================================================
	void OnDestroy(){

		fXPos = 0;
		fDelayTime = 0;
		fPlayTime = 0;
		iFrameRate = 0;

		initObjTrump();
		
	}
}
