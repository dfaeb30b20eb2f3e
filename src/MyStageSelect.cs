/*
 * Enables a stage button when the saved ClearStageNo is at least its number minus one, so
 * ClearStageNo 4 unlocks stages up to 5. The number is read from the object name after its first
 * two characters, and nothing is changed while ClearStageNo is 0.
 */
using UnityEngine;

/// <summary>
/// クリア状況に応じてステージを選択可能にする
/// </summary>
public class MyStageSelect : MonoBehaviour
{
    //ステージ番号
    private int StageNo;

    //ステージ画像
    private UI2DSprite Stage;

    private Color White = new Color(1f, 1f, 1f, 1f);

    private void Awake()
    {
        //オブジェクト名からステージ番号を取得
        StageNo = int.Parse(gameObject.name.Substring(2));

        Stage = gameObject.GetComponent<UI2DSprite>();

        int ClearStageNo = PlayerPrefs.GetInt("ClearStageNo", 0);

        if (ClearStageNo == 0)
        {
            return;
        }

        //クリア済みの次のステージまで選択可能にする
        if (ClearStageNo + 1 >= StageNo)
        {
            Stage.collider2D.enabled = true;
            Stage.color = White;
        }
    }
}
