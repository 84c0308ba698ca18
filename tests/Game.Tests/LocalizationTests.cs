/*
 * Checks the localization layer. It covers start-up loading of the Chinese resources, how PathInfo
 * builds local and remote paths, parsing text from JSON, XML and the obsolete column format,
 * deletion of unreadable cached text, and stepping through languages. Only the start-up test uses
 * a game session; the others call the library types directly. The language test changes shared
 * settings and restores them in a finally block.
 */
using System.IO;
using OBTAVEL;
using OBTAVEL.Localization;
using Xunit;

namespace Game.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void StartUpLoadsTheLanguageItsTextAndItsSounds()
        {
            using var run = PlayerSession.Start("MainMenu");
            Assert.Contains("Initialization localization resources for Chinese", run.Output);
            Assert.Contains("Chinese loaded, 59 language sounds and 35 other sounds found", run.Output);
            Assert.Equal(true, run.Static("OBTAVEL.LocalizationManager", "TryGetSound", "HP-1", null));
            Assert.Equal(false, run.Static("OBTAVEL.LocalizationManager", "TryGetSound", "hp-0", null));
            // The scene dump lists the play label at local position (0, 0) with its Chinese text.
            Assert.Contains("PlayLabel (0, 0) \"开始\"", run.Do("scene"));
            // Clicking NextLanguage logs the language it sets, which in this session is Chinese
            // again.
            Assert.Contains("Languages: SetLanguage to Chinese", run.Do("click NextLanguage"));
        }

        [Fact]
        public void PathsPutTheLanguageBeforeThePostfixUnderTheirRoot()
        {
            // BuildResource appends the lowercase language name to the path.
            Assert.Equal("LanguageText/Textchinese", new PathInfo("LanguageText/Text", "").BuildResource(Languages.Language.Chinese));
            var remote = new PathInfo("http://host/root/lang/", "Text");
            // Remote paths join the root, the platform folder and the version folder, then the
            // lowercase language name followed by the postfix.
            Assert.Equal("http://host/root/lang/Android/3/englishText", remote.Path(Languages.Language.English, "Android", "3"));
            // With force_local, the root resource comes back as the final folder of the URL,
            // "lang/".
            Assert.Equal("lang/", remote.GetRootResource(Languages.Language.None, force_local: true));
            // Language None adds no name and an empty version adds no folder, so the result is
            // /local/Android/Text.
            Assert.Equal("/local/Android/Text", new PathInfo("Text").Path(Languages.Language.None, "/local", "Android", ""));
            // A PathInfo built from a postfix alone has no root resource.
            Assert.Null(new PathInfo("Text").GetRootResource(Languages.Language.None));
        }

        [Fact]
        public void TextIsParsedFromEachFormatAndLookedUpByKey()
        {
            Assert.True(LocalizationText.TryParse("{\"data\":[{\"key\":\"a\",\"text\":\"A\"}]}", TextFormat.JsonSingleRoot, out var json));
            Assert.True(LocalizationText.TryParse("<LocalizationText><data><String key=\"a\" text=\"A\" /></data></LocalizationText>", TextFormat.XmlSeveralRoot, out var xml));
#pragma warning disable 618
            // The obsolete format needs the column to read. Asking for a missing column (Russian)
            // returns false and a null text.
            Assert.True(LocalizationText.TryParse("Keys,English\na,A", TextFormat.Obsolete, out var csv, "English"));
            Assert.False(LocalizationText.TryParse("Keys,English\na,A", TextFormat.Obsolete, out var none, "Russian"));
#pragma warning restore 618
            Assert.Null(none);
            foreach (var text in new[] { json, xml, csv })
                Assert.Equal("A", text["a"]);
            // The two-argument indexer returns its default for an unknown key. The one-argument
            // indexer returns LocalizationText.empty.
            Assert.Equal("fallback", json["b", "fallback"]);
            Assert.Equal(LocalizationText.empty, json["b"]);
        }

        [Fact]
        public void AnUnreadableCachedTextIsDeleted()
        {
            string path = LoadableLangText.GetCachePath("http://host/text");
            // An empty file at the URL's cache path cannot be parsed.
            File.WriteAllText(path, "");
            var loadable = new LoadableLangText(new PathInfo("http://host/", "text"), TextFormat.JsonSingleRoot, null);
            // A failed cache load still reports the path it tried, and deletes the file.
            Assert.False(loadable.LoadFromCache(out string cached));
            Assert.Equal(path, cached);
            Assert.False(File.Exists(path));
            // Truncated JSON and truncated XML fail in the same way and are deleted as well.
            foreach (var (format, content) in new[] { (TextFormat.JsonSingleRoot, "{\"data\":[{\"key\":\"a\""), (TextFormat.XmlSeveralRoot, "<LocalizationText><data><String key=\"a\"") })
            {
                File.WriteAllText(path, content);
                Assert.False(new LoadableLangText(new PathInfo("http://host/", "text"), format, null).LoadFromCache(out cached));
                Assert.False(File.Exists(path));
            }
        }

        [Fact]
        public void TheNextLanguageWrapsRoundTheAvailableOnes()
        {
            var settings = OBTAVELSettings.settings;
            // Both arrays are saved here so the finally block can put them back on the shared
            // settings object.
            var (available, local) = (settings.available_languages, settings.localized_local_storage);
            try
            {
                settings.available_languages = new[] { Languages.Language.English, Languages.Language.Chinese };
                // With English and Chinese available, the step after Chinese wraps round to
                // English. With Chinese and Russian it moves to Russian, and a list without
                // Chinese gives Chinese.
                Assert.Equal(Languages.Language.English, Languages.GetNextLanguage());
                settings.available_languages = new[] { Languages.Language.Chinese, Languages.Language.Russian };
                Assert.Equal(Languages.Language.Russian, Languages.GetNextLanguage());
                settings.available_languages = new[] { Languages.Language.English };
                Assert.Equal(Languages.Language.Chinese, Languages.GetNextLanguage());
                settings.localized_local_storage = new[] { Languages.Language.English, Languages.Language.Russian };
                // The result is the language's position in localized_local_storage, or -1 when it
                // is absent, which includes None.
                Assert.Equal(1, Languages.IndexOfLocalStorage(Languages.Language.Russian));
                Assert.Equal(-1, Languages.IndexOfLocalStorage(Languages.Language.Chinese));
                Assert.Equal(-1, Languages.IndexOfLocalStorage(Languages.Language.None));
            }
            finally
            {
                (settings.available_languages, settings.localized_local_storage) = (available, local);
            }
        }
    }
}
