/*
 * Records a cleared stage. Start reads the stage number from the scene name after its first two
 * characters. StageSave needs Start to have run; it raises the saved highest cleared stage, marks
 * this stage clear and sends a clearstage log entry.
 */
using UnityEngine;

/// <summary>
/// クリアの時の処理
/// </summary>
public class SavetoSaver : MonoBehaviour
{
    //ステージ番号
    private string StageNo;

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
        //ステージ番号取得
        StageNo = Application.loadedLevelName.Substring(2);
    }

    /// <summary>
    /// クリアしたステージを記録
    /// </summary>
    public void StageSave()
    {
        int NowStageNo = PlayerPrefs.GetInt("ClearStageNo", 0);
        int ClearStageNo = int.Parse(StageNo);

        // Clearing 3 after 5 keeps 5; clearing 6 then stores 6.
        if (ClearStageNo > NowStageNo)
        {
            PlayerPrefs.SetInt("ClearStageNo", ClearStageNo);
        }

        PlayerPrefs.SetString("ClearStage_" + StageNo, "clear");

        //ログサーバに通信する
        ActTransmission.PostData Cs
            = new ActTransmission.PostData("clearstage", StageNo);
        
        StartCoroutine(
              ActTransmission.DataTransmission
                    .LogToServer
                        (false
                        ,new ActTransmission.PostData[] { Cs }));
    }
}
