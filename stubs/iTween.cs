// Stand-in for iTween (the animation asset): not iTween, only the calls this project makes. A shake
// is written out; an audio fade sets the volume at once.
using System.Collections;
using UnityEngine;

public class iTween {

	public static Hashtable Hash(params object[] args){
		Hashtable ht = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) ht[args[i]] = args[i + 1];
		return ht;
	}

	public static void ShakePosition(GameObject target, Hashtable args){
		Debug.Log("shake: " + target.name);
	}

	public static void AudioTo(GameObject target, float volume, float pitch, float time){
		target.GetComponent<AudioSource>().volume = volume;
	}
}
