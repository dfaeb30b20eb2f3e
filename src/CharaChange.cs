/*
 * Shows a character body and face on two NGUI 2D sprites, picked by index from the sprite arrays,
 * and tints them dark grey or white.
 */
using UnityEngine;

public class CharaChange : MonoBehaviour {
	[SerializeField]
	private UI2DSprite				Chara;
	[SerializeField]
	private UI2DSprite				Face;
	
	public Sprite[]					CharaSprite;
	public Sprite[]					FaceSprite;
	
	public Color					White	= new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public Color					Black	= new Color(0.2f, 0.2f, 0.2f, 1.0f);

	//--------------------------
	// キャラクターチェンジ
	//--------------------------
	public void CharaChangeDisp(int CharaNo, int FaceNo)
	{
		// CharaNo and FaceNo index the arrays directly, so each must be below its array's length.
		Chara.sprite2D	= CharaSprite[CharaNo];
		Face.sprite2D	= FaceSprite[FaceNo];
	}

	//--------------------------
	// 黒色
	//--------------------------
	public void CharaBlack()
	{
		// With one CharaSprite or none, only Chara is tinted and Face keeps its colour; CharaWhite
		// uses the same rule.
		if(CharaSprite.Length > 1)
		{
			Chara.color		= Black;
			Face.color		= Black;
		}
		else
		{
			Chara.color		= Black;
		}
	}
	
	//--------------------------
	// 白色
	//--------------------------
	public void CharaWhite()
	{
		if(CharaSprite.Length > 1)
		{
			Chara.color		= White;
			Face.color		= White;
		}
		else
		{
			Chara.color		= White;
		}
	}
}
