using UnityEngine;


namespace MyLibrary{
	/// <summary>
	/// Types shared by the game's scripts.
	/// </summary>
	public class MyDataType {

		// Where a button sends its function.
		public enum EnumBtnTarget {
			Manager,
			Chara,
			MainPanel,
			Other,
			Self,
			Parrent,
		}

		// The parts of a falling card.
		public struct ObjTrumpType {
			public GameObject goObj;
			public UISprite uisObj;
			public UISpriteAnimation uisaObj;
			public TweenPosition twpObj;
			public TweenAlpha twaObj;
		}
	}
}
