/*
 * At startup, moves this object to the world position of the Btn object.
 */
using UnityEngine;

public class BtnPos : MonoBehaviour {

	[SerializeField]
	private GameObject Btn;
	
	//--------------------------
	// 初期化
	//--------------------------
	void Start () {
		this.gameObject.transform.position	= Btn.transform.position;
	}
}
