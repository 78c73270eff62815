// Stand-in for NGUI (the UI asset): not NGUI, only the widgets and tweens this project calls. They
// hold what the code sets; nothing is drawn and no tween moves anything.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color32 color = new Color32(255,255,255,255);
	public int depth;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
}

public class UISpriteAnimation : MonoBehaviour {
	public int framesPerSecond = 30;
}

public class UITweener : MonoBehaviour {
	public float delay;
	public float duration = 1f;

	// Nothing moves here, so there is no progress to rewind.
	public void ResetToBeginning(){ }

	public void Play(){
		enabled = true;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
}

public class TweenScale : UITweener { }

public class TypewriterEffect : MonoBehaviour {
	public bool mActive;

	public void ResetToBeginning(){
		mActive = true;
	}
}
