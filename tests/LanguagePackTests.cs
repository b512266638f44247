/*
 * Loads the shipped gameTexts pack at language index 0 and then at index 1, checking the
 * TID_LOADING text in each, and checks that an ID absent from the pack comes back unchanged.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LanguagePackTests
{
    [Fact]
    public void ShippedPackGivesEachLanguagesTextAndAnUnknownIdComesBack()
    {
        LanguagePack.Create(new MemoryStream(Resources.Load<TextAsset>("gameTexts").bytes), 0);

        Assert.Equal("Loading...", LanguagePack.GetTranslatedString("TID_LOADING"));
        Assert.Equal("TID_NOT_IN_PACK", LanguagePack.GetTranslatedString("TID_NOT_IN_PACK"));

        LanguagePack.Create(new MemoryStream(Resources.Load<TextAsset>("gameTexts").bytes), 1);
        Assert.Equal("Laden...", LanguagePack.GetTranslatedString("TID_LOADING"));
    }
}
