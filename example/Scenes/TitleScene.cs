// The "Title" scene: what its scene file holds, made in code, with the card collection.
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
        // Unlike the objects around it, the ActPackage is made without the UI Root as its parent
        // argument.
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
        Cards(root);
        Kit.AdManager();
    }

    /// <summary>The card collection: MoviePopUp on its popup (it hides itself once the saved cards are shown),
    /// the cards picture_1..3 (their colliders on once unlocked), the pictures, the picture popup, their buttons and the cameras.</summary>
    private static void Cards(GameObject root)
    {
        var movie = Kit.Add<MoviePopUp>("MoviePopUp", root, 320, 568, -20);
        movie.MoviePopUpObj = movie.gameObject;
        movie.MovieAllCollider = Kit.Obj("MovieAllCollider", movie.gameObject, 0, 0, -2);
        // Its box covers 640 by 1136 but starts disabled, so the engine's HitAt passes over it
        // until it is switched on.
        Box(movie.MovieAllCollider, 640, 1136, false);
        movie.CardSprite = new tk2dSprite[3];
        for (int i = 0; i < 3; i++)
        {
            // The cards stand 200 apart at x -200, 0 and 200, all at y 100, and are named
            // picture_1 to picture_3 from i + 1. Their boxes start disabled, so they take no
            // clicks.
            movie.CardSprite[i] = Kit.Add<tk2dSprite>("picture_" + (i + 1), movie.gameObject, -200 + 200 * i, 100, -1);
            Box(movie.CardSprite[i].gameObject, 160, 220, false);
        }
        // MovieBtn hangs from the root, not from the popup, so deactivating the popup's object
        // leaves this button active.
        movie.MovieBtn = Kit.Add<tk2dSprite>("MovieBtn", root, 560, 80, -1);
        Kit.Button(movie.MovieBtn.gameObject, "MoviePopUp.MoviePopUpOn");
        Kit.Button(Kit.Obj("MovieCloseBtn", movie.gameObject, 260, 480, -1), "MoviePopUp.MoviePopUpOff");
        Kit.Button(Kit.Obj("PicturePopUpBtn", movie.gameObject, -260, 480, -1), "MoviePopUp.PicturePopUpOn");
        Kit.Shown.Add(movie.gameObject);

        movie.PictureUpObj = Kit.Obj("PictureUp", root, 320, 568, -30);
        movie.PictureObj = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each picture's box is enabled, but its object is set inactive right after, and HitAt
            // skips inactive objects, so a picture can't be hit until it is shown.
            movie.PictureObj[i] = Kit.Sprite("Picture" + (i + 1), movie.PictureUpObj).gameObject;
            Box(movie.PictureObj[i], 600, 800, true);
            movie.PictureObj[i].SetActive(false);
            Kit.Shown.Add(movie.PictureObj[i]);
        }
        Kit.Button(Kit.Obj("PictureCloseBtn", movie.PictureUpObj, 260, 480, -1), "MoviePopUp.PictureUpOff");
        // PictureUp is deactivated only after its children and close button exist. Build runs with
        // the engine's loading flag set, so scripts under objects that are inactive when the build
        // ends get no Awake until they are activated.
        movie.PictureUpObj.SetActive(false);
        movie.PicturePopUpObj = Kit.Add<UISprite>("PicturePopUp", root, 320, 568, -35).gameObject;
        Kit.Button(Kit.Obj("PicturePopUpCloseBtn", movie.PicturePopUpObj, 260, 300, -1), "MoviePopUp.PicturePopUpOff");
        movie.PicturePopUpObj.SetActive(false);
        Kit.Shown.Add(movie.PicturePopUpObj);

        movie.PictureCamera = Kit.Add<Camera>("PictureCamera", root, 320, 568, -100);
        movie.PicturePopUpCamera = Kit.Add<Camera>("PicturePopUpCamera", root, 320, 568, -100);
    }

    /// <summary>A 3D box collider, on or off.</summary>
    private static void Box(GameObject go, float w, float h, bool on)
    {
        var c = go.AddComponent<Collider>();
        // Only width and height are given, as a Vector2. With enabled false, the engine's HitAt
        // ignores this collider.
        c.size = new Vector2(w, h);
        c.enabled = on;
    }
}
