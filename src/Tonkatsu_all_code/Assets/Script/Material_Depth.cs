/*
 * Offsets this renderer's material render queue by DEPTH on Awake and records the resulting queue.
 */
using UnityEngine;

public class Material_Depth : MonoBehaviour {
	
	[SerializeField]
	private int DEPTH;
	[SerializeField]
	private int RENDER_QUEUE;
	
	void Awake(){
		
		//マテリアルにdepth情報を追加します
		gameObject.renderer.material.renderQueue += DEPTH;
		RENDER_QUEUE = gameObject.renderer.material.renderQueue;
	}
	
	void Update () {
		
	}
}
