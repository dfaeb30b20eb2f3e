/*
 * Handles one draggable piece that can be dropped into a slot from the Col array or eased back to
 * where it was grabbed, and reports each step through GM. Entering a trigger whose name starts
 * with "Col" stores that slot's index in no and sets TriggerFlg. Releasing the mouse, or leaving
 * the piece's area, then either snaps the piece onto Col[no], disables that slot's collider and
 * calls GM.RescueInput(no, myno), or starts BackPos. Grabbing a set piece calls GM.RescueClear(no)
 * and re-enables the slot, and MyFirstPos returns the piece to the position recorded in Start.
 */
using UnityEngine;
using System.Collections;

public class ProCollision_st20 : MonoBehaviour
{
	[SerializeField]
	GM_St20 GM;
	Vector3 DefaultPos;		//初期位置判定用
	Vector3 Pos;	//位置情報
	[SerializeField]
	GameObject[] Col;
	int myno;	//生成順にそれぞれに数値を割り当てる変数
	int no;		//最後にシートに入った、もしくは出たカップの生成番号
	private Vector3 screenPoint;
	private Vector3 offset;
	public bool TriggerFlg;	//トリガー判定
	private bool BtnOn;	//タッチ中

	// Use this for initialization
	void Start()
	{
		// myno comes from the final character of the object's name, so each piece's name must end
		// in a single digit.
		myno = int.Parse(gameObject.name.Substring((gameObject.name.Length) - 1));
		DefaultPos = gameObject.transform.localPosition;
	}
	
	//pop用
	public void MyFirstPos()
	{
		StartCoroutine(MyFirstPosInit());
	}
	
	//rescueノード生成されたPopupでこれを呼び出す
	IEnumerator MyFirstPosInit()
	{
		//判定無し
		collider2D.enabled = false;
		
		//補間の開始時刻
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.5f;//0.5秒
		
		//ゆっくりと戻す
		if (transform.localPosition != DefaultPos)
		{
			while (diff <= interbal)
			{
				diff = Time.timeSinceLevelLoad - starttime;
				// Lerping from the current position with a growing fraction makes the ease speed
				// up; diff is updated first, so the final pass clamps to 1 and ends exactly on
				// DefaultPos.
				transform.localPosition = Vector3.Lerp(transform.localPosition, DefaultPos, diff / interbal);
				
				Col[no].collider2D.enabled = true;
				
				//カップ下に配置されてるやつ
				GM.RescueClear(no);

				yield return null;
			}
			
		}
		
		//排出位置を更新
		Pos = DefaultPos;

		//判定有り
		collider2D.enabled = true;

		//トリガー判定ないに変更
		TriggerFlg = false;

	}
	
	//=============クリック時に呼ばれる=============
	void OnMouseDown()
	{
		GM.RescueTap(no);	//親オブジェクトに番号を送るメソッドを実行させる
		
		BtnOn = true;

		//クリックしたオブジェクトのpointを取得
		Pos = gameObject.transform.localPosition;

		//カメラの奥行き情報保持（Z座標）
		screenPoint = Camera.main.WorldToScreenPoint(transform.position);
		
		//ドラッグ中はマウスポインタの位置をオブジェクトの位置に変換して保持
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z + 1));
		
		//挿し込みを解除
		//セットされてる場合
		if (TriggerFlg)
		{
			//セットしたカップのトリガー判定を無くす
			Col[no].collider2D.enabled = true;
			
			//カップ下に配置されてるやつ
			GM.RescueClear(no);
			
			//トリガーを解除する
			TriggerFlg = false;
		}
	}
	
	//「もどす」の部分
	IEnumerator BackPos()
	{

		//当たり判定なくす
		collider2D.enabled = false;

		//補間の開始時刻
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.5f;//0.5秒

		//ゆっくりと戻す
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			transform.localPosition = Vector3.Lerp(transform.localPosition, Pos, diff / interbal);
			yield return null;
		}

		//判定あり
		collider2D.enabled = true;

		// Pos is the position recorded on grab, so this match means the piece came from this slot
		// and was returned to it; it is then registered in the slot again.
		if (transform.localPosition == Col[no].transform.localPosition)
		{
			Col[no].collider2D.enabled = false;
			GM.RescueInput(no, myno);		//入れたシートの番号と、入ったカップの番号を送る
		}

	}

	//====クリックやめた====
	void OnMouseUp()
	{
		//ドラッグやめて、当たり判定ない場所だったら元に戻る
		GM.RescueNotTap(no);	//親オブジェクトに番号を送るメソッドを実行させる
		BtnOn = false;	//クリックやめて、補間

		//セットされてなかったら戻る
		if (!TriggerFlg)
		{
			StartCoroutine(BackPos());
		}
		else
		{
			//セットされたらポジション変更
			transform.localPosition = Col[no].transform.localPosition;

			//挿す穴の判定が無くなる
			Col[no].collider2D.enabled = false;

			GM.RescueInput(no, myno);		//入れたシートの番号と、入ったカップの番号を送る
		}
	}

	void OnMouseExit()
	{
		//ドラッグやめて領域外だったら元に戻る
		GM.RescueNotTap(no);	//親オブジェクトに番号を送るメソッドを実行させる
		BtnOn = false;	//クリックやめて、補間

		//セットされてなかったら戻る
		if (!TriggerFlg)
		{
			StartCoroutine(BackPos());
		}
		else
		{
			//セットされたらポジション変更
			transform.localPosition = Col[no].transform.localPosition;

			//挿す穴の判定が無くなる
			Col[no].collider2D.enabled = false;

			GM.RescueInput(no, myno);		//入れたシートの番号と、入ったカップの番号を送る
		}
	}

	void OnMouseDrag()
	{
		// The drag moves the piece only while BtnOn is set; OnMouseUp and OnMouseExit clear it, so
		// once the pointer leaves the piece it stops following.
		if (BtnOn)
		{
			//x,y,zを保持
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

			//ワールド座標に変換し直し
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

			//ドラッグ中カップをマウスカーソルの位置に
			transform.position = curPosition;
		}
	}

	//当たり判定に入った時
	void OnTriggerEnter2D(Collider2D c)
	{
		// Substring(0, 3) throws if a touched collider's name is shorter than three characters.
		if (c.name.Substring(0, 3) == "Col")
		{		//つまり当たってたらやる
			TriggerFlg = true;			//当たり判定発生

			//当たった穴の番号を取得
			no = int.Parse(c.gameObject.name.Substring(c.gameObject.name.Length - 1));
		}
	}

	//当たり判定から出た時
	void OnTriggerExit2D(Collider2D c)
	{
		// Leaving the slot last entered unsets the piece, so a release away from every slot sends
		// it back.
		if (c.gameObject == Col[no])
		{
			TriggerFlg = false;
		}
	}
}
