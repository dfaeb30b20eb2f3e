// Stage 17: the book with the match inside, the star on the poster that lights it, and the candles that reveal the key.
using UnityEngine;

public static class Stage17
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St17>();
        var rooms = StageFrame.Rooms;
        var item0 = StageFrame.Gimmick("Item0", rooms[0]).GetComponent<SpriteRenderer>();
        StageFrame.Gimmick("Candle", rooms[2]);
        StageFrame.Gimmick("Calendar", rooms[3]);
        StageFrame.Gimmick("Poster", rooms[4]);

        // The book as seen in room 0 (item_book1_s) and elsewhere (item_book2_s): closed, and open with the match.
        var book1 = StageFrame.ItemCloseUp("item_book1_s");
        var book2 = StageFrame.ItemCloseUp("item_book2_s");
        var books = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
            books[i] = StageFrame.Gimmick("Book" + i, i < 2 ? book1 : book2, 0, 100).GetComponent<SpriteRenderer>();
        var item1 = StageFrame.Gimmick("Item1", books[1].gameObject, 0, -300).GetComponent<SpriteRenderer>();
        var item2 = StageFrame.Gimmick("Item2", books[3].gameObject, 0, -300).GetComponent<SpriteRenderer>();
        books[1].gameObject.SetActive(false);
        books[3].gameObject.SetActive(false);

        // The star to strike the match on.
        var poster = StageFrame.CloseUp("Poster");
        var star = StageFrame.Gimmick("Star", poster).gameObject;

        // The candles: two flames (the second is the tap spot), the candle sprites that fade in turn ([1], [2], [4], [5] start
        // unseen), and the key that fades in with them.
        var candle = StageFrame.CloseUp("Candle");
        var fire1 = StageFrame.Gimmick("CandleFire", candle).GetComponent<SpriteRenderer>();
        var at = fire1.transform.localPosition;
        var fire0 = Kit.Sprite("CandleFireLeft", candle, -at.x, at.y, -1);
        fire0.enabled = false;
        fire1.enabled = false;
        var candles = new SpriteRenderer[6];
        for (int i = 0; i < 6; i++)
        {
            candles[i] = Kit.Sprite("Candle" + i, candle, i < 3 ? -at.x : at.x, at.y - 120, -0.5f - 0.1f * (i % 3));
            if (i != 0 && i != 3)
                candles[i].SetColor(0);
        }
        var item3 = StageFrame.Gimmick("Item3", candle).GetComponent<SpriteRenderer>();
        item3.GetComponent<Collider2D>().enabled = false;
        item3.SetColor(0);
        var dummy = Kit.Sprite("DummyItem3", candle, item3.transform.localPosition.x, item3.transform.localPosition.y, -0.5f);
        dummy.SetColor(0);

        Kit.Set(gm, "Item", new[] { item0, item1, item2, item3 });
        Kit.Set(gm, "ItemBookObj", book1);
        Kit.Set(gm, "ItemMatchObj", StageFrame.ItemCloseUp("item_match_s"));
        StageFrame.ItemCloseUp("item_match2_s");
        StageFrame.ItemCloseUp("item_key_s");
        Kit.Set(gm, "BookSptire", Kit.Sprites("item_book1_s", "item_book2_s"));
        Kit.Set(gm, "BookObj", books);
        Kit.Set(gm, "StarObj", star);
        Kit.Set(gm, "CandleFireObj", new[] { fire0, fire1 });
        Kit.Set(gm, "CandleObj", candles);
        Kit.Set(gm, "DummyItem3Obj", dummy);
    }
}
