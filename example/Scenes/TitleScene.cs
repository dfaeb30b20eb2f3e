// The "Title" scene: what its scene file holds, made in code.
using UnityEngine;

public static class TitleScene
{
    public static void Build()
    {
        var root = Kit.Obj("UI Root");
        var title = Kit.Add<Title>("Title", root);
        var fead = Kit.Add<UISprite>("FeadOutBG", root, 320, 568, -10);
        fead.color = new Color(0, 0, 0, 1);
        Kit.Set(title, "FeadOutBG", fead);
        Kit.Set(title, "actpackage", Kit.Add<ActPackage>("ActPackage"));

        var effect = Kit.Add<TitleEfect>("TitleEfect", root);
        foreach (var row in new[] { "FilmT", "FilmC", "FilmB" })
        {
            var films = new GameObject[2];
            for (int i = 0; i < 2; i++)
                films[i] = Kit.Obj(row + i, effect.gameObject, 160 + 320 * i, 0);
            Kit.Set(effect, row, films);
        }
        Kit.Add<DestroyMyself>("Loading", root).TE = effect;
        Kit.AdManager();
    }
}
