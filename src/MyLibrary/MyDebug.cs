using UnityEngine;


namespace MyLibrary{
	/// <summary>
	/// Empty placeholder type in the shared namespace.
	/// </summary>
	public class MyDebug : MonoBehaviour {

	}
}
