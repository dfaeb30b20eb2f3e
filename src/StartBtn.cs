/*
 * StartGame waits one second and then loads the scene named 1st; Start and Update are empty.
 */
using UnityEngine;
using System.Collections;

public class StartBtn : MonoBehaviour
{
   private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// ゲームスタートまで時間がかかるのでロードを挟む
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1f);

        Application.LoadLevel("1st");
    }
}
