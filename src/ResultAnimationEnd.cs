/*
 * Relays animation callbacks to a Result object. Each public method forwards to the method of the
 * same name on GM, passing No where the target takes an index.
 */
using UnityEngine;

public class ResultAnimationEnd : MonoBehaviour {

	public Result				GM;
	/// <summary>
	/// The index passed to TextStart and AnimationEnd; other calls ignore it.
	/// </summary>
	public int                  No;
	
	//--------------------------
	// テキスト開始
	//--------------------------
	public void TextStart()
	{
		GM.TextStart(No);
	}

	//--------------------------
	// 自作テキスト開始
	//--------------------------
	public void TrueTextStart()
	{
		GM.TrueTextStart();
	}

	//--------------------------
	// 自作アニメ終了時
	//--------------------------
	public void TrueAnime2End()
	{
		GM.TrueAnime2End();
	}

	//--------------------------
	// 自作テキストエンド
	//--------------------------
	public void TrueTextEnd()
	{
		GM.TrueTextEnd();
	}

	//--------------------------
	// シューティング演出開始
	//--------------------------
	public void ShootStart()
	{
		// The sound clip starts before ShootStart is forwarded.
		AudioController.Play("爆発");
		GM.ShootStart();
	}
	
	//--------------------------
	// アニメ終了
	//--------------------------
	public void AnimationEnd()
	{
		GM.AnimationEnd(No);
	}
}
