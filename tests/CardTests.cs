// The card collection in the Title scene.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the Title scene's card collection: each test seeds PlayerPrefs with pref commands, loads
/// Title, then presses MoviePopUp buttons or taps cards and inspects objects and reports. Unlocked
/// reads a card's state from the picture_N collider and sprite, and Open reads it from the PictureN
/// object and PicturePopUp. Prefs are always set before Load, so the loaded scene starts from them.
/// </summary>
public class CardTests : Play
{
    /// <summary>
    /// A card counts as unlocked only when both hold: its picture_N collider is enabled and its
    /// sprite is movie_card_N.
    /// </summary>
    private static bool Unlocked(int no)
    {
        var card = Obj("picture_" + no);
        return card.GetComponent<Collider>().enabled && card.GetComponent<tk2dSprite>().spriteName == "movie_card_" + no;
    }

    /// <summary>
    /// activeInHierarchy makes a PictureN that sits under an inactive parent count as not open,
    /// while the popup itself is checked with activeSelf.
    /// </summary>
    private static bool Open(int no)
    {
        return Obj("Picture" + no).activeInHierarchy && Obj("PicturePopUp").activeSelf;
    }

    [Fact]
    public void SavedCardsShowWhenTheirKeyHoldsTheirNumber()
    {
        // Card2 holds 1, which does not match its number 2, so card 2 stays locked while cards 1
        // and 3 unlock.
        Do("pref Card1 1", "pref Card2 1", "pref Card3 3");
        Load("Title");
        Assert.True(Unlocked(1));
        Assert.False(Unlocked(2));
        Assert.True(Unlocked(3));
        Assert.False(Obj("MoviePopUp").activeSelf);
    }

    [Fact]
    public void CardGetUnlocksAndOpensTheNextCard()
    {
        Do("pref CardGetCnt 1", "pref Card1 1");
        Load("Title");
        Do("press MoviePopUp.CardGetAction");
        // With CardGetCnt at 1, one press saves the count as 2 and unlocks card 2 by saving 2
        // under Card2.
        Assert.True(Reported("saved CardGetCnt = 2") && Reported("saved Card2 = 2"));
        Assert.True(Unlocked(2) && Open(2));
        // Only the newly unlocked card's picture opens; card 1's stays closed.
        Assert.False(Open(1));
    }

    [Fact]
    public void PastTheCapCardGetReopensCardThree()
    {
        Do("pref CardGetCnt 5", "pref Card3 3");
        Load("Title");
        Do("press MoviePopUp.CardGetAction");
        // At a count of 5 the press saves no count of 6, yet card 3's picture still opens.
        Assert.Equal(0, Count("saved CardGetCnt = 6"));
        Assert.True(Open(3));
    }

    [Fact]
    public void PopupsOpenAndClose()
    {
        Do("pref Card1 1");
        Load("Title");
        Do("press MoviePopUp.MoviePopUpOn", "tap picture_1", "press MoviePopUp.PicturePopUpOff");
        Assert.False(Obj("PicturePopUp").activeSelf);
        // Closing the picture popup turns Picture1's collider back on; the tap on picture_1 had
        // turned it off, as the release test below shows.
        Assert.True(Obj("Picture1").GetComponent<Collider>().enabled);
        Do("press MoviePopUp.PicturePopUpOn");
        Assert.True(Obj("PicturePopUp").activeSelf);
        Assert.True(Obj("MovieAllCollider").GetComponent<Collider>().enabled);
        // PictureUpOff hides both the enlarged picture and Picture1 and turns off
        // MovieAllCollider, which PicturePopUpOn had turned on.
        Do("press MoviePopUp.PictureUpOff");
        Assert.False(Obj("PictureUp").activeSelf || Obj("Picture1").activeSelf);
        Assert.False(Obj("MovieAllCollider").GetComponent<Collider>().enabled);
        Do("press MoviePopUp.MoviePopUpOff");
        Assert.False(Obj("MoviePopUp").activeSelf);
    }

    [Fact]
    public void ReleasedTouchOnACardOpensItsPicture()
    {
        Do("pref Card1 1");
        Load("Title");
        Do("press MoviePopUp.MoviePopUpOn", "tap picture_1");
        Assert.True(Open(1));
        Assert.False(Obj("Picture1").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void LockedOrCoveredCardsDoNotOpen()
    {
        Do("pref Card1 1");
        Load("Title");
        // picture_2 is locked because Card2 was never set, so its tap opens nothing.
        Do("press MoviePopUp.MoviePopUpOn", "tap picture_2");
        Assert.False(Obj("PictureUp").activeSelf);
        // Once PicturePopUpOn has run, a tap on the unlocked picture_1 opens nothing either.
        Do("press MoviePopUp.PicturePopUpOn", "tap picture_1");
        Assert.False(Obj("PictureUp").activeSelf);
    }
}
