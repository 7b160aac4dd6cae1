/*
 * Checks Localisation. UpdateLanguage sets the UI culture to the first name when it is known and
 * to the second one otherwise. GetString returns the resource text, or the key itself when there
 * is no such entry.
 */
using System.Threading;
using Xunit;

namespace Pelnenix.TransPara.Tests
{
    public class LocalisationTests
    {
        [Fact]
        public void GetStringGivesTheResourceTextOrTheKey()
        {
            Localisation.Localisation.UpdateLanguage("de", "en");
            Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Equal("Reset user parameters", Localisation.Localisation.GetString("ResetUserParameter"));
            Assert.Equal("There are no updates available.\nThe Software is up-to-date.", Localisation.Localisation.GetString("UpdateMessageNoUpdate"));
            Assert.Equal("NoSuchKey", Localisation.Localisation.GetString("NoSuchKey"));
        }

        [Fact]
        public void UnknownLanguageFallsBackToTheDefault()
        {
            Localisation.Localisation.UpdateLanguage("xx-unknown", "en");
            Assert.Equal("en", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Equal("Cancel", Localisation.Localisation.GetString("MsgCancel"));
        }
    }
}
