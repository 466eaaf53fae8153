// Stand-in for NGUI, not NGUI itself: the widgets' members that the game's scripts use. The host
// delivers the taps (OnClick) and draws nothing.
using UnityEngine;

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
}

public class TweenScale : MonoBehaviour {
}
