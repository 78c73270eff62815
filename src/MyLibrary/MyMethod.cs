using UnityEngine;


namespace MyLibrary{
	/// <summary>
	/// Helpers for placing prefabs.
	/// </summary>
	public class MyMethod {

		//===============================================================================================
		// Instantiates the prefab at that Resources path.
		public static GameObject setInstantiate(string strPath){
			return Object.Instantiate(Resources.Load(strPath) as GameObject);
		}

		//===============================================================================================
		// Puts the child under the parent at that local scale and position.
		public static void setParrent(ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos, string strMode){
			goChild.transform.parent = goParrent.transform;
			goChild.transform.localScale = v3Scale;
			goChild.transform.localPosition = v3Pos;
		}
	}
}
