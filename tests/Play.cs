using System;
using System.IO;
using UnityEngine;
using Xunit;

// One scene at a time: the engine stand-in is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Typed commands through the start, as a player gives them, and a look at the screen.
/// </summary>
static class Play {

	// Runs the commands and returns what they wrote (sounds, shakes, addresses).
	public static string Do (params string[] strArrCmd) {
		StringWriter sw = new StringWriter();
		TextWriter twOut = Console.Out;
		Console.SetOut(sw);
		try{
			foreach(string strCmd in strArrCmd) Example.Do(strCmd);
		}finally{
			Console.SetOut(twOut);
		}
		return sw.ToString();
	}

	public static string Text (string strName) {
		return GameObject.Find(strName).GetComponent<UILabel>().text;
	}

	public static string Sprite (string strName) {
		return GameObject.Find(strName).GetComponent<UISprite>().spriteName;
	}

	public static string Music () {
		return Example.gcGm.asBgm.clip.name;
	}
}
