using UnityEngine;

/// <summary>
/// Options for web view orientation
/// </summary>
public enum UniWebViewOrientation
{
	/// <summary>
	/// Portrait or PortraitUpsideDown
	/// </summary>
	Portrait = 0,

	/// <summary>
	/// LandscapeLeft or LandscapeRight
	/// </summary>
	LandScape = 1
};
