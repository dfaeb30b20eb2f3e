// Stage 21: the coloured square by the door (DoorTenkey) picks which of four clears the door gives.
using UnityEngine;

public static class Stage21
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St21>();
        Kit.Set(gm, "Squre", StageFrame.Gimmicks["DoorTenkey"].GetComponent<SpriteRenderer>());
        Kit.Set(gm, "doorclose", StageFrame.Gimmicks["DoorClose"].GetComponent<SpriteRenderer>());
        Kit.Set(gm, "dooropen", StageFrame.Gimmicks["DoorOpen"].GetComponent<SpriteRenderer>());
    }
}
