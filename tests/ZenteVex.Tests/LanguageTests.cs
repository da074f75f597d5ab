/*
 * Checks that LocalizationProvider.Translate follows Language.CurrentLanguage unless a language is
 * passed, that ELanguage.None falls back to the current one, and that the language list leaves
 * None out.
 */
using ZenteVex.Localization;
using Xunit;

namespace ZenteVex.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void TranslationsFollowTheCurrentLanguageAndGiveRussianWhenAsked()
        {
            // The current language is global state, so it is restored in finally.
            var before = Language.CurrentLanguage;
            try
            {
                Assert.DoesNotContain(ELanguage.None, Language.ListLanguages);

                Language.SetCurrentLanguage(ELanguage.English);
                Assert.Equal("support:", LocalizationProvider.Translate("Main", "support"));
                Assert.Equal("поддержка:", LocalizationProvider.Translate("Main", "support", ELanguage.Russian));

                Language.SetCurrentLanguage(ELanguage.Russian);
                Assert.Equal("поддержка:", LocalizationProvider.Translate("Main", "support", ELanguage.None));
                Assert.Equal(new[] { "support:" }, LocalizationProvider.Translate("Main", ELanguage.English, "support"));
            }
            finally
            {
                Language.SetCurrentLanguage(before);
            }
        }
    }
}
