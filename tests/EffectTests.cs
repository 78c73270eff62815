/*
 * Runs scenes through Play.Do after Example.Build and checks three effects: the random start of a
 * card's fall, the routing of a drag-over message to each kind of target, and the render queue
 * that a particle layer gives to child systems. The Receiver component records what a message
 * carried, so the drag test can tell which object received it.
 */
using UnityEngine;
using Xunit;

public class EffectTests {

	// A target that keeps what it was sent.
	class Receiver : MonoBehaviour {
		public string strGot;
		/// <summary>
		/// There are two overloads of hit, so a call without arguments can be told apart from one
		/// with an array. The array form joins with commas, so {"a","b"} is recorded as "a,b".
		/// </summary>
		void hit () { strGot = "no arguments"; }
		void hit (string[] strArrArg) { strGot = string.Join(",", strArrArg); }
	}

	[Fact]
	public void Card_falls_straight_from_a_random_start () {
		Example.Build();
		Play.Do("open Trump");
		TweenPosition twp = GameObject.Find("Trump").GetComponent<TweenPosition>();
		// The start x is a whole number in -320..319 and y is fixed at 650. The end is at -650
		// with the same x, so the card moves straight down.
		Assert.InRange(twp.from.x, -320, 319);
		Assert.Equal(twp.from.x, (int)twp.from.x);
		Assert.Equal(new Vector3(twp.from.x, 650, 0), twp.from);
		Assert.Equal(new Vector3(twp.from.x, -650, 0), twp.to);
		// The delay must be a whole number of seconds from 0 to 9.
		Assert.Contains(twp.delay, new float[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9});
		Assert.InRange(twp.duration, 9f, 15f);
		Assert.InRange(GameObject.Find("Trump").GetComponent<UISpriteAnimation>().framesPerSecond, 10, 19);
	}

	[Fact]
	public void Drag_over_sends_to_each_kind_of_target () {
		Example.Build();
		// Dragging the scene's own DragOver object opens the help pop-up.
		Play.Do("open DragOver", "drag DragOver");
		Assert.NotNull(GameObject.Find("PopUpHelp"));

		// This builds a drag object under a parent named Parent. It sends hit with {"a","b"}, and
		// strTOName points Other at Panel4.
		GameObject goParent = new GameObject("Parent");
		GameObject goDrag = new GameObject("Drag");
		goDrag.transform.parent = goParent.transform;
		DragOverMng gcDrag = goDrag.AddComponent<DragOverMng>();
		gcDrag.strFuncName = "hit";
		gcDrag.strArrArg = new string[]{"a", "b"};
		gcDrag.strTOName = "Panel4";
		// Each row pairs a target kind with the object that should receive the message. Self is
		// the drag object, Parrent is its parent and Other is the object named by strTOName.
		object[,] objArrCase = {
			{MyLibrary.MyDataType.EnumBtnTarget.Manager, "Manager"},
			{MyLibrary.MyDataType.EnumBtnTarget.Chara, "Chara"},
			{MyLibrary.MyDataType.EnumBtnTarget.MainPanel, "Panel1"},
			{MyLibrary.MyDataType.EnumBtnTarget.Other, "Panel4"},
			{MyLibrary.MyDataType.EnumBtnTarget.Self, "Drag"},
			{MyLibrary.MyDataType.EnumBtnTarget.Parrent, "Parent"}};
		for(int i = 0; i < objArrCase.GetLength(0); i++){
			Receiver gcRec = GameObject.Find((string)objArrCase[i, 1]).AddComponent<Receiver>();
			gcDrag.BtnTarget = (MyLibrary.MyDataType.EnumBtnTarget)objArrCase[i, 0];
			Play.Do("drag Drag");
			Assert.Equal("a,b", gcRec.strGot);
			// Unity destroys at the end of the frame. The zero wait lets this removal happen
			// before the next case adds its own receiver.
			Object.Destroy(gcRec);
			Play.Do("wait 0");
		}

		// With its wait and no arguments; a target not found gets nothing.
		Receiver gcSelf = goDrag.AddComponent<Receiver>();
		gcDrag.BtnTarget = MyLibrary.MyDataType.EnumBtnTarget.Self;
		gcDrag.strArrArg = new string[0];
		gcDrag.bWait = true;
		// With bWait set, the message comes late: nothing has arrived at 0.45 s and it is there by
		// 0.5 s. The empty array reaches the overload without arguments.
		Play.Do("drag Drag", "wait 0.45");
		Assert.Null(gcSelf.strGot);
		Play.Do("wait 0.05");
		Assert.Equal("no arguments", gcSelf.strGot);
		gcSelf.strGot = null;
		gcDrag.BtnTarget = MyLibrary.MyDataType.EnumBtnTarget.Other;
		gcDrag.strTOName = "Nowhere";
		Play.Do("drag Drag", "wait 1");
		Assert.Null(gcSelf.strGot);
	}

	[Fact]
	public void Particle_layer_sets_the_render_queue_of_each_child_system () {
		Example.Build();
		// set_Layer 2 gives 3002 on each child's shared material, against the 3000 that Reset
		// restores.
		Play.Do("open Particles", "send Particles set_Layer 2");
		ParticleSystem[] psArr = GameObject.Find("Particles").GetComponentsInChildren<ParticleSystem>();
		Assert.Equal(2, psArr.Length);
		foreach(ParticleSystem ps in psArr) Assert.Equal(3002, ps.renderer.sharedMaterial.renderQueue);
		Play.Do("send Particles Reset");
		foreach(ParticleSystem ps in psArr) Assert.Equal(3000, ps.renderer.sharedMaterial.renderQueue);
	}
}
