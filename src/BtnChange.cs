/*
 * Swaps this object's SpriteRenderer between the down sprite while the mouse button is held on it
 * and the up sprite when it is released.
 */
using UnityEngine;

public class BtnChange : MonoBehaviour {
	
	[SerializeField]
	private Sprite			down;
	[SerializeField]
	private Sprite			up;

	private SpriteRenderer	btn;

	//--------------------------
	// 初期化
	//--------------------------
	void Start () {
		// Both mouse handlers write through this cached renderer, so Start must run before the
		// first click reaches the object.
		btn	= this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	//--------------------------
	// ボタンダウン
	//--------------------------
	void OnMouseDown () {
		btn.sprite	= down;
	}
	
	//--------------------------
	// ボタンアップ
	//--------------------------
	void OnMouseUp () {
		btn.sprite	= up;
	}
}
