using UnityEngine;

public class St7_BoxBtn : MonoBehaviour 
{
    [SerializeField]
    private GM_St7 GM;

    [SerializeField]
    private SpriteRenderer Flag;

    [SerializeField]
    private Sprite[] FlagObj;

    //ボックスバトン
    private string Name = string.Empty;

    private void Start()
    {
        //オブジェクト名
        Name 
            = gameObject.name
            .Substring(gameObject.name.Length - 1);
    }

    /// <summary>
    /// Pressed flag uses FlagObj[1]; released uses FlagObj[0], so the array needs at least two
    /// sprites.
    /// </summary>
    private void OnMouseDown()
    {
        //旗の切り替え
        Flag.sprite = FlagObj[1];
    }
    
    private void OnMouseUp()
    {
        //旗の切り替え
        Flag.sprite = FlagObj[0];

        //GMにクリック終了を送る
        GM.MouseUp(Name);
    }

    
    /// <summary>
    /// Dragging off the box while it is pressed (its flag up) counts as a release, so GM.MouseUp
    /// may be sent twice if the pointer then is released. A pointer leaving it unpressed sends
    /// nothing.
    /// </summary>
    private void OnMouseExit()
    {
        if (Flag.sprite != FlagObj[1]) return;

        //旗の切り替え
        Flag.sprite = FlagObj[0];

        //GMにクリック終了を送る
        GM.MouseUp(Name);
    }

}
