/*
 * Shows the current stage number with digit sprites when the scene name starts with st, taking the
 * number from the rest of the name.
 */
using UnityEngine;

/// <summary>
/// ステージ数を変更する
/// </summary>
public class NoChange : MonoBehaviour 
{
    //ステージの数メモリ
    [SerializeField]
    private UISprite[] Nums;

    //現在のステージナンバー
    private int NowStage = 0;

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
        //現在の読み込んでいるステージを調べる
        if (Application.loadedLevelName.Substring(0, 2) == "st")
        {
            NowStage = int.Parse(Application.loadedLevelName.Substring(2));

            //1ケタの場合
            if (NowStage < 10)
            {
                Nums[0].spriteName = NowStage.ToString();

                Nums[1].gameObject.SetActive(false);
            }
            //2ケタの場合
            else
            {
                // Stage 7 shows sprite 7 and hides the second digit; stage 15 gives 1 and 5. Only
                // the last two digits are shown, so 123 gives 2 and 3.
                Nums[0].spriteName = ((NowStage/10)%10).ToString();

                Nums[1].spriteName = ((NowStage/1)%10).ToString();
            }           
        }
    }
}
