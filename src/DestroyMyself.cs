using UnityEngine;

/// <summary>
/// こいつをコンポーネントしてる場合はすぐに消える
/// </summary>
public class DestroyMyself : MonoBehaviour 
{
    public TitleEfect TE;
   

    private void Start()
    {
        // Removes its game object after 0.2 seconds.
        Destroy(gameObject, 0.2f);
    }

    private void Update()
    {
    }
}
