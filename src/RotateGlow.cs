/*
 * Scrolls the renderer's texture diagonally, adding 0.1 offset units per second on both axes.
 */
using UnityEngine;

public class RotateGlow : MonoBehaviour {
	
	Material mat;
	Vector2 rate;
	Vector2 val;

	void Start () {
		mat = renderer.material;
		rate = new Vector2(1, 1);
		val = Vector2.zero;
	}
	
	void Update () {
		val += rate * Time.deltaTime * 0.1f;
		mat.SetTextureOffset("_MainTex", val);
	}

}
