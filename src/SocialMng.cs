/*
 * Runs a timed food bonus on the GameMng beside it and the social button that unlocks it, with a
 * cooldown kept across sessions in PlayerPrefs. A share call raises a pre-bonus flag and opens the
 * link a second later; remainBonusTimeJudge then resumes a saved countdown, starts a full one when
 * PreBonusFlg is 1, or clears the bonus. bonusTimeStart switches GameMng into the bonus, records
 * the cooldown end in BonusEndTime on a fresh start, and hands off to weCanSocial, which re-checks
 * the button once a second via Invoke. bonusTimeNow counts down with Time.deltaTime, so it is
 * meant to run once per frame, and GPMNGPause saves an unfinished remainder. Start must run first,
 * since most methods use the objects it looks up.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Social mng. ソーシャルボタンの管理
/// </summary>
public class SocialMng : MonoBehaviour {
	/// <summary>
	/// GameMng on the same GameObject; it holds the bonus flag, food intervals, panels and
	/// first-room button that this class drives.
	/// </summary>
	private GameMng gcGm;
	
	// 次のボーナスまでの間隔（時間）
	public long		lBonusTimeInterval	= 3;
	/// <summary>
	/// Seconds left in the current bonus; it equals fBonusInitTime when no bonus is running, which
	/// bonusTimeStart and GPMNGPause test with exact comparisons.
	/// </summary>
	private float	fBonusRemainTime;
	/// <summary>
	/// Length of a full bonus in seconds, and also the marker for "not running" in
	/// fBonusRemainTime.
	/// </summary>
	private float	fBonusInitTime		= 17;
	
	// 残り25秒  残り13秒の様に減っていく
	private int		iBonusRemainSeconds;
	/// <summary>
	/// Set by remainBonusTime and read by displayBonusTime.
	/// </summary>
	private int		iBonusRemainMinutes;
	
	// ソーシャルボタン
	private GameObject goSocialBtn;
	private TweenScale twsSocialBtn;
	private GameObject goNextTimeLabel;
	[HideInInspector]
	public UILabel uilNextTimeLabel;
	
	private GameObject goPopUpSocial;
	
	// Use this for initialization
	void Start () {
		gcGm = gameObject.GetComponent<GameMng>();
		
		// ボタン
		goSocialBtn		= GameObject.FindWithTag("SocialBtn");
		twsSocialBtn	= goSocialBtn.GetComponent<TweenScale>();
		goNextTimeLabel	= goSocialBtn.transform.FindChild("NextTimeLabel").gameObject;
		uilNextTimeLabel	= goNextTimeLabel.GetComponent<UILabel>();
	}
	
	
	// ネクストバイア、ボーナスタイムが始まる時刻をを計算
	private void nextBonusTimeSet () {
		long lCurTick;
		long lCurBinSec;
		long lNextAfterBinSec;
		
		// Local time; weCanSocial compares the saved end with DateTime.Now, so both sides stay on
		// the local clock.
		lCurTick		= System.DateTime.Now.Ticks;
		lCurBinSec		= lCurTick / TimeSpan.TicksPerSecond;
		// Ticks / TicksPerSecond gives whole seconds since DateTime zero. With an interval of 3
		// the end is now + 10800 s. Readers multiply back by TicksPerSecond, so the sub-second
		// part is lost.
		lNextAfterBinSec	= lCurBinSec + 3600 * lBonusTimeInterval;
		// Stored as a string because a seconds count since year 1 (around 6e10) is beyond the int
		// range of SetInt.
		PlayerPrefs.SetString("BonusEndTime",lNextAfterBinSec.ToString());
	}
	
	// 次回プレゼントまでの時間を表示
	public void nextBonusTimeDisplay () {
		string sMsg;
		long lSerializGetBin;
		DateTime endDataTime;
		
		// Needs BonusEndTime saved by nextBonusTimeSet first; otherwise GetString returns an empty
		// string and Convert.ToInt64 throws.
		lSerializGetBin	= Convert.ToInt64(PlayerPrefs.GetString("BonusEndTime"))*TimeSpan.TicksPerSecond;
		endDataTime			= System.DateTime.FromBinary(lSerializGetBin);
		sMsg				= endDataTime.ToString("yyyy/MM/dd HH:mm");
		
		GameObject.Find("NextTime").GetComponent<UILabel>().text = sMsg;
	}
	
	// ボーナスタイムスタート時
	public void bonusTimeStart () {
		gcGm.bFoodFeaverFlg = true;
		gcGm.goItemUseBg = MyLibrary.MyMethod.setInstantiate(gcGm.strGameResPath + "ItemUseBg");
		MyLibrary.MyMethod.setParrent(ref gcGm.goItemUseBg, ref gcGm.goPanel1, Vector3.one, Vector3.zero, "Under");
		closeSocialWindow();
		
		//ボーナス画面遷移スタート時は必ず残り時間を初期化
		if (fBonusRemainTime == fBonusInitTime) {
			nextBonusTimeSet();
		}
		
		//速度調整
		gcGm.fFoodInterval = gcGm.fFoodAppearTimeItem;
		
		// Updates the button for the bonus state and starts its one-second re-check chain.
		weCanSocial();
	}
	
	// ボーナスタイム時
	public void bonusTimeNow () {
		// ボーナスタイムに入っているかの判定
		if ( gcGm.bFoodFeaverFlg) {
			
			// ボーナスカウントダウン！！
			remainBonusTime();
			
			// ０になったら
			if(fBonusRemainTime <= 0) {
				
				// フィーバーストップ
				gcGm.bFoodFeaverFlg = false;
				// Back to the marker value, so the next bonusTimeStart counts as fresh and
				// GPMNGPause stops saving.
				fBonusRemainTime = fBonusInitTime;
				
				// 復帰用のPrefsの残り時間値を初期化
				PlayerPrefs.SetFloat("BonusRemainTime",0);
				// Zero makes the next remainBonusTimeJudge skip its resume branch.
				PlayerPrefs.Save();
				
				//速度を戻す
				gcGm.fFoodInterval = gcGm.fFoodAppearTime;
				
				//BGをけす
				UnityEngine.Object.Destroy(gcGm.goItemUseBg);
				gcGm.goItemUseBg = null;
				// Frees the destroyed background's assets.
				Resources.UnloadUnusedAssets();
				
				//BGＭをもどす
				gcGm.setBgm("BGM3", true);
			}
		}
	}
	
	// 残りボーナス時間をカウントさせる
	public void remainBonusTime () {
		if ( gcGm.bFoodFeaverFlg) {
			// Subtracts the frame time, so more than one call per frame would count down faster.
			fBonusRemainTime 		=fBonusRemainTime -Time.deltaTime;
			// The whole minutes left and the leftover seconds: 75.5 s gives 1 and 15, and 17 s gives
			// 0 and 17.
			iBonusRemainMinutes	=(int)(fBonusRemainTime / 60);
			iBonusRemainSeconds	= (int)fBonusRemainTime - iBonusRemainMinutes*60;
		}
	}
	
	// GPMNGのポーズ　ボーナス中にアプリ切り替えて復帰した時用
	public void GPMNGPause () {
		// Saves only a running, unfinished bonus; at the marker value or exactly zero the earlier
		// saved value is left as it is.
		if( fBonusRemainTime != fBonusInitTime && fBonusRemainTime != 0) {
			PlayerPrefs.SetFloat("BonusRemainTime",fBonusRemainTime);
		}
	}
	
	// 残り時間にて、ボーナスタイムを開始させるかを判定
	public void remainBonusTimeJudge () {
		
		// ボーナスを開始
		if(PlayerPrefs.GetFloat("BonusRemainTime") > 0) {
			
			// フィーバーフラグをオン
			gcGm.bFoodFeaverFlg = true;
			
			// ボーナスの残り時間を取得
			fBonusRemainTime      = PlayerPrefs.GetFloat("BonusRemainTime");
			
			// PreからきたフラグをOFF
			gameObject.GetComponent<PPMng>().setPreBonusFlg(false);
			
			// ホームではないなら移動
			if (GamePropertyMng.iScreenNo == 1) {
				// On screen 1 the scene is advanced before the bonus starts; the PreBonusFlg
				// branch below does the same.
				gcGm.nextScene();
			}
			// ボーナスタイムスタートメソッドへ
			bonusTimeStart();
			
			//BGMを変更する
			gcGm.setBgm("BGM3_2", true);
		}
		else if(PlayerPrefs.GetInt("PreBonusFlg") == 1)
		{
			// PrefからボーナスフラグがＯＮの時に、BSボタンから飛んできたら変更
			fBonusRemainTime      = fBonusInitTime;
			
			// PreからきたフラグをOFF
			gameObject.GetComponent<PPMng>().setPreBonusFlg(false);
			
			// ホームではないなら移動
			if (GamePropertyMng.iScreenNo == 1) {
				gcGm.nextScene();
			}
			// ボーナスタイムスタートメソッドへ
			bonusTimeStart();
			
			//BGMを変更する
			gcGm.setBgm("BGM3_2", true);
		}
		else
		{
			// ボーナスは初期化
			gcGm.bFoodFeaverFlg     = false;
			// Neither a saved remainder nor PreBonusFlg: the bonus is cleared and reset to its
			// marker.
			fBonusRemainTime        = fBonusInitTime; 
		
			// PreからきたフラグをOFF
			gameObject.GetComponent<PPMng>().setPreBonusFlg(false);
		
		}
	}
	
	// ソーシャルのポップアップを出す
	private void popupSocial() {
		// アイテム使用時は出さない
		if(!gcGm.bItemUseFlg) {
			// Started by name as a coroutine; nothing appears while an item is in use.
			StartCoroutine("waitForPopupSocial");
		}
	}

	//------------------------------------------
	// ポップアップ動かし始めてから０.５秒後に開始
	//------------------------------------------
	private IEnumerator waitForPopupSocial () {
		//-----------------------------
		// ボタンを動かす
		//-----------------------------
		twsSocialBtn.ResetToBeginning();
		// Reset, enable, then Play, so the scale tween always runs from its start.
		twsSocialBtn.enabled=true;
		twsSocialBtn.Play();
		
		// 影なしボタンを移動
		gcGm.goAllNoneActive.SetActive(true);
		
		//ちょっと待ってウィンドウ
		yield return new WaitForSeconds(0.5f);
		
		//-----------------------------
		// popできるとき
		//-----------------------------
		AdsManager.instance.ctrlShowIcon(1, false);
		// ポップアップウィンドウを召喚	
		goPopUpSocial = MyLibrary.MyMethod.setInstantiate(gcGm.strGameResPath + "PopUpSocial");
		// The popup and black background both go on panel 4, after goAllNoneActive has been active
		// for the 0.5 s wait.
		MyLibrary.MyMethod.setParrent(ref goPopUpSocial, ref gcGm.goPanel4, Vector3.one, new Vector3(0,0,0), "Under");
		
		gcGm.goPopUpBgBlack = MyLibrary.MyMethod.setInstantiate(gcGm.strGameResPath + "PopUpBgBlack");
		MyLibrary.MyMethod.setParrent(ref gcGm.goPopUpBgBlack, ref gcGm.goPanel4, Vector3.one, Vector3.zero, "None");
		
		// 影なしボタンを元に戻す
		gcGm.goAllNoneActive.SetActive(false);
		// ボタンをもとにもどす
		goSocialBtn.transform.localScale = Vector3.one;
		// The scale is restored by hand and the tween disabled and rewound, so the next popup
		// starts the same way.
		twsSocialBtn.enabled=false;
		twsSocialBtn.ResetToBeginning();
	}
	
	//------------------------------------------
	// クールタイム出せるかどうかの判定
	//------------------------------------------
	public void weCanSocial() {
		
		// 現在のＤＴ形式の時間
		DateTime currentDataTime = DateTime.Now;

		// バイナリが登録されていたら
		if (PlayerPrefs.HasKey("BonusEndTime")) {
			
			// バイナリ時間を入れて、ＤＴに復元　ｘ1000万倍
			DateTime endDataTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("BonusEndTime")) * TimeSpan.TicksPerSecond);
			
			//残り時間＋分を用意
			TimeSpan minTime	= TimeSpan.FromMinutes(1);
			
			//現在日時と終了日と＋１分を比較
			TimeSpan lastTime = endDataTime - currentDataTime + minTime;

			//終了まで、出せない時
			if (lastTime.Seconds > 0 || (int)lastTime.TotalHours > 0 || lastTime.Minutes > 0) {
				
				//ボーナスタイム中は動きをとめる
				if ( gcGm.bFoodFeaverFlg) {
					
					// 使えないコライダー
					goSocialBtn.GetComponent<BoxCollider>().enabled 		= false;
					// ボタン色変更
					goSocialBtn.GetComponent<UISprite>().spriteName		= "button_bg2_twitter_Now";
					// Locked branch: lastTime is the end minus now plus one minute. With the end
					// 30 s in the past it is +30 s and stays locked; at 90 s past it is −30 s and
					// falls to the else branch. During the bonus the countdown label is hidden.
					goNextTimeLabel.SetActive(false);
					
					// スタート画面の遷移禁止
					gcGm.bcFirstRoomBtn.enabled=false;
					// Greys out and disables the first-room button while the bonus runs.
					gcGm.uisFirstRoomBtn.color=new Color32(70,70,70,255);
					
					// Re-checks every second; the chain keeps going while locked or in a bonus and
					// stops only in the unlocked no-bonus branch and the first-time branch.
					Invoke("weCanSocial",1.0f);
					
				} else {
				
					// スタート画面の遷移許可
					gcGm.bcFirstRoomBtn.enabled=true;
					gcGm.uisFirstRoomBtn.color=new Color32(255,255,255,255);
					
					// 使えないコライダー
					goSocialBtn.GetComponent<BoxCollider>().enabled 		= false;
					// ボタン色変更
					goSocialBtn.GetComponent<UISprite>().spriteName		= "button_bg2_twitter_OFF";
					// The label shows lastTime including the extra minute, so an end 10 minutes
					// ahead reads as about 10 minutes 59 seconds.
					goNextTimeLabel.SetActive(true);
					
					// ネクストタイムのラベルを設定
					uilNextTimeLabel.text 	= "还有"+(int)lastTime.TotalHours+"时间"+lastTime.Minutes+"分"+lastTime.Seconds+"秒";
					
					Invoke("weCanSocial",1.0f);
				}
			}
			// 終了したら
			else {
				//ボーナスタイム中は動きをとめる
				if ( gcGm.bFoodFeaverFlg) {
					
					// 使えないコライダー
					goSocialBtn.GetComponent<BoxCollider>().enabled 		= false;
					// ボタン色変更
					goSocialBtn.GetComponent<UISprite>().spriteName		= "button_bg2_twitter_Now";
					goNextTimeLabel.SetActive(false);
					
					// スタート画面の遷移禁止
					gcGm.bcFirstRoomBtn.enabled=false;
					gcGm.uisFirstRoomBtn.color=new Color32(70,70,70,255);
					
					Invoke("weCanSocial",1.0f);
					
				} else {
					
					// スタート画面の遷移許可
					gcGm.bcFirstRoomBtn.enabled=true;
					gcGm.uisFirstRoomBtn.color=new Color32(255,255,255,255);
					
					// 使えるコライダー
					goSocialBtn.GetComponent<BoxCollider>().enabled 		= true;
					// ボタン色変更
					goSocialBtn.GetComponent<UISprite>().spriteName		= "button_bg2_twitter_ON";
					// Cooldown over and no bonus: the button is clickable and no Invoke is queued,
					// so polling stops.
					goNextTimeLabel.SetActive(false);
				}
			}
		}
		// 初回時
		else {
			// 使えるコライダー
			goSocialBtn.GetComponent<BoxCollider>().enabled 		= true;
			// ボタン色変更
			goSocialBtn.GetComponent<UISprite>().spriteName		= "button_bg2_twitter_ON";
			// No BonusEndTime saved yet: the button is usable, and the first-room button is left
			// untouched.
			goNextTimeLabel.SetActive(false);
		}
	}

	
	/// <summary>
	/// Formats the split countdown and drops the minutes under one minute, so 75.5 s shows 1 minute
	/// 15 seconds and 17 s shows 17 seconds.
	/// </summary>
	private void displayBonusTime () {
		if (iBonusRemainMinutes > 0) {
			uilNextTimeLabel.text = "剩余"+iBonusRemainMinutes+"分"+iBonusRemainSeconds+"秒";
		}else {
			uilNextTimeLabel.text = "剩余" + iBonusRemainSeconds + "秒";
		}
	}
	
	//================================================
	// ソーシャルウィンドウを閉じる
	//================================================
	public void closeSocialWindow () {
		
		// Unity's bool test is false for null or destroyed objects; the background is removed only
		// together with the popup.
		if (goPopUpSocial) {
			
			// 削除
			Destroy(goPopUpSocial);
			goPopUpSocial		= null;
			
			Destroy(gcGm.goPopUpBgBlack);
			gcGm.goPopUpBgBlack		= null;
			
			// EFF開放
			Resources.UnloadUnusedAssets();
		}
	}
	
	//================================================
	// ラインのWEBを呼び出し
	//================================================
	public void callLineSocial () {
		// PreからSocialへ連れるフラグをONにする
		gameObject.GetComponent<PPMng>().setPreBonusFlg(true);
		
		// Raises the PPMng pre-bonus flag before leaving for the link; remainBonusTimeJudge grants
		// a full bonus when the PlayerPrefs PreBonusFlg is 1.
		StartCoroutine("waitForURL","Line");
	}
	//================================================
	// ツイッターのWEBを呼び出し
	//================================================
	public void callTwitterSocial () {
		// PreからSocialへ連れるフラグをONにする
		gameObject.GetComponent<PPMng>().setPreBonusFlg(true);
		
		StartCoroutine("waitForURL","Twitter");
	}
	
	//================================================
	//URLを呼ぶまで待つ
	//================================================
	private IEnumerator waitForURL ( string SNStype) {
		
		// Waits one second before opening the link; any type other than "Line" opens Twitter, and
		// the popup closes afterwards.
		yield return new WaitForSeconds(1.0f);
		
		if (SNStype=="Line") {
			gameObject.GetComponent<AppMng>().callLine();
		}else {
			gameObject.GetComponent<AppMng>().callTwitter();
		}
		
		// ウィンドウ閉じる
		closeSocialWindow();
	}
}
