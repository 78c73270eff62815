using UnityEngine;

/// <summary>
/// Particle layer.
/// </summary>
public class ParticleLayer : MonoBehaviour {
	private const int DefaultRenderQueue = 3000;
	[HideInInspector]
	public int	p_RenderQueue;
	
	/// <summary>
	/// Layer と Indexのデフォルト化
	/// </summary>
	private void Reset (){
		// Unity calls Reset when the component is added or reset, which puts the queue back at
		// 3000.
		set_Layer(0);
	}
	
	
	
	/// <summary>
	/// Set_s the layer. メインから呼び出す用にして、Layerを動的に変更する
	/// </summary>
	/// <param name="int_Layer">Int_ layer.</param>
	public void set_Layer(int int_Layer){
		
		p_RenderQueue= int_Layer;
		
		// パーティクル取得
		ParticleSystem[] psBackPs= transform.gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach(var p in psBackPs){
			// sharedMaterial changes every renderer that uses this material, not just these
			// children. 3000 is the base; layer 2 gives 3002.
			p.renderer.sharedMaterial.renderQueue = DefaultRenderQueue + int_Layer;
			Debug.Log("material.renderQueue=" + p.renderer.sharedMaterial.renderQueue);
		}
	}
}
