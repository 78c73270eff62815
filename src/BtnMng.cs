using UnityEngine;

/// <summary>
/// A button: on a click it does what DragOverMng does on a drag-over, sending strFuncName to its
/// target.
/// </summary>
public class BtnMng : DragOverMng {

	//===============================================================================================
	void OnClick () {
		gameObject.SendMessage("OnDragOver");
	}
}
