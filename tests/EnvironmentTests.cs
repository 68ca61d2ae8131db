/*
 * Tests the library's environment helpers against the shared test install. The helpers covered are
 * console redirection to a log file, LocaleID reading the LocaleID file with its fallbacks, checks
 * on selected files and on writability, licence results in two modes, and localized-file fallback.
 * Several of these read process-wide state: the current directory, Console.Out, the LocaleID
 * singleton, InitData's mode and the localize folder. Each test restores whatever it changes, so
 * that the next test sees the starting state.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using NorreRa.ComConst;
using NorreRa.ConsoleLog;
using NorreRa.Env.Locale;
using NorreRa.EllerenExcept;
using NorreRa.FileFolder.Confirm;
using NorreRa.Initialize;
using NorreRa.License.Confirm;
using NorreRa.Localize;
using NorreRa.XmlParam;
using Xunit;

namespace NorreRa.Tests
{
    /// <summary>
    /// The "library" collection keeps these tests from running in parallel with other classes that
    /// change the same global state.
    /// </summary>
    [Collection("library")]
    public class EnvironmentTests
    {
        [Fact]
        public void ConsoleOutputGoesToTheLogFile()
        {
            string folder = Library.NewFolder();
            // The current directory and Console.Out are saved because the test changes the
            // directory and SetLogFile redirects the console. Both are restored in finally.
            string cwd = Environment.CurrentDirectory;
            TextWriter console = Console.Out;
            try
            {
                Environment.CurrentDirectory = folder;
                Assert.True(new ConsoleSetting().SetLogFile(7));
                Console.WriteLine("to the log file");
            }
            finally
            {
                // Restoring Console.Out stops output from later tests going to this log file.
                Console.SetOut(console);
                Environment.CurrentDirectory = cwd;
            }
            // The log file is looked for in the folder that was the current directory when
            // SetLogFile(7) was called.
            string file = Path.Combine(folder, string.Format((string)a.jq(), "", string.Format((string)a.jp(), 7)));
            Assert.Contains("to the log file", File.ReadAllText(file));
        }

        /// <summary>A LocaleID that reads the locale file again, as a newly started app does.</summary>
        private static LocaleID FreshLocaleID()
        {
            // Clearing the private static uniqueInstance makes the next getInstance build a new
            // object, which reads the locale file again. The field name must match exactly for
            // reflection to find it.
            typeof(LocaleID).GetField("uniqueInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The lookup uses the settings key the library was started with.
            LocaleID.getInstance.propRegKey = InitData.Instance.RegWeb;
            return LocaleID.getInstance;
        }

        private static void WriteLocaleFile(params string[] lines)
        {
            // Builds the same path the library reads: the install folder + "/LocaleID" +
            // "/LocaleID.txt".
            string folder = Library.Install + XmlParamIO.LOCALEID_FLD_NAME;
            Directory.CreateDirectory(folder);
            File.WriteAllLines(folder + XmlParamIO.LOCALEID_FLD_FILE, lines);
        }

        [Fact]
        public void SupportedLocalesComeFromTheLocaleFile()
        {
            // The comment row and the empty row must be ignored. The Dirs row supplies the License
            // list. In the Program row, the full name of the current culture is chosen even though
            // xx-XX comes first.
            WriteLocaleFile(XmlParamIO.ROW_COMMENT + "key,locales", "",
                "Dirs,ja-JP,fr-FR", "Program,xx-XX," + Library.Culture.Name, "Profile,de-DE", "Firmware,it-IT");
            LocaleID locale = FreshLocaleID();
            Assert.Equal(new ArrayList { "ja-JP", "fr-FR" }, locale.GetRocaleIDList(LocaleID.programList.License));
            Assert.Equal(new ArrayList { "it-IT" }, locale.GetRocaleIDList(LocaleID.programList.firmware));
            Assert.Equal(Library.Culture.Name, locale.ConvertRocaleID(LocaleID.programList.Program));
        }

        [Fact]
        public void LocaleFallsBackToTheLanguageThenTheFirstEntry()
        {
            // The Program row has only the current two-letter language, for example "ja", and that
            // is chosen. The Profile row matches neither the culture nor the language, so its
            // first entry, yy-YY, is used.
            WriteLocaleFile("Program,xx-XX," + Library.Culture.TwoLetterISOLanguageName, "Profile,yy-YY,zz-ZZ");
            LocaleID locale = FreshLocaleID();
            Assert.Equal(Library.Culture.TwoLetterISOLanguageName, locale.ConvertRocaleID(LocaleID.programList.Program));
            Assert.Equal("yy-YY", locale.ConvertRocaleID(LocaleID.programList.Profile));
        }

        [Fact]
        public void DefaultLocaleWhenTheLocaleFileCannotBeRead()
        {
            // Without the file, ConvertRocaleID falls back to "en-US" and logs the
            // LocaleIDFileParameter text.
            File.Delete(Library.Install + XmlParamIO.LOCALEID_FLD_NAME + XmlParamIO.LOCALEID_FLD_FILE);
            int before = Library.LogLines().Length;
            Assert.Equal(XmlParamIO.LocaleDefDat, FreshLocaleID().ConvertRocaleID(LocaleID.programList.Program));
            Assert.Contains(XmlParamIO.LocaleIDFileParameter, Library.LogSince(before));

            LocaleID locale = FreshLocaleID();
            // An unknown settings key also gives "en-US". The log names the key: "InstallDir of
            // LocaleID key MissingKey not found".
            locale.propRegKey = "MissingKey";
            before = Library.LogLines().Length;
            Assert.Equal(XmlParamIO.LocaleDefDat, locale.ConvertRocaleID(LocaleID.programList.License));
            Assert.Contains(XmlParamIO.LocaleIDParameter + "MissingKey" + XmlParamIO.LOG_OUT_NOTFOUND, Library.LogSince(before));
            // Resets the singleton so that later tests do not inherit MissingKey.
            FreshLocaleID();
        }

        [Fact]
        public void FileSelectionIsChecked()
        {
            string folder = Library.NewFolder();
            ConfirmFileFolder confirm = new ConfirmFileFolder();
            int mode = EllerenException.OUT_MODE_ERROUT;
            // A new file in an existing folder is accepted. An empty path, a path ending in "/",
            // an existing folder, and a file in a missing folder are all refused.
            Assert.True(confirm.ConfirmFileSelect(Path.Combine(folder, "new.xml"), mode));
            Assert.False(confirm.ConfirmFileSelect("", mode));
            Assert.False(confirm.ConfirmFileSelect(folder + "/", mode));
            Assert.False(confirm.ConfirmFileSelect(folder, mode));
            Assert.False(confirm.ConfirmFileSelect(Path.Combine(folder, "missing", "new.xml"), mode));
        }

        [Fact]
        public void FileExistsAndWritable()
        {
            string file = Path.Combine(Library.NewFolder(), "file.txt");
            ConfirmFileFolder confirm = new ConfirmFileFolder();
            int mode = EllerenException.OUT_MODE_ERROUT;
            Assert.False(confirm.IsFileExist(file, mode));
            File.WriteAllText(file, "x");
            Assert.True(confirm.IsFileExist(file, mode));
            Assert.True(confirm.IsWritable(file, mode));
            // Setting the read-only attribute makes IsWritable return false, although the file
            // still exists.
            File.SetAttributes(file, FileAttributes.ReadOnly);
            Assert.False(confirm.IsWritable(file, mode));
        }

        [Fact]
        public void LicenceIsCheckedOnlyInTheConfirmationModeAndRefused()
        {
            ConfirmLicense licence = new ConfirmLicense();
            // In MODE_PROGRAMDL, the app check succeeds and IsLicense is true. In
            // MODE_CONFIRMLICENSE, the check returns RESULT_LICENSEKEY and IsLicense is false.
            InitData.Instance.ModeElleren = AbComConst.MODE_PROGRAMDL;
            Assert.Equal(AbComConst.RESULT_SUCCE, licence.CheckLicenseApp());
            Assert.True(licence.IsLicense());
            InitData.Instance.ModeElleren = AbComConst.MODE_CONFIRMLICENSE;
            Assert.Equal(AbComConst.RESULT_LICENSEKEY, licence.CheckLicenseApp());
            Assert.False(licence.IsLicense());
            // The mode is set back to null so that other tests start without a mode.
            InitData.Instance.ModeElleren = null;
        }

        [Fact]
        public void LiteralsAndMessagesComeFromTheFullCultureFile()
        {
            // The library setup's full-culture files give "full" for both the literal and the
            // message localizer. An unknown key returns a fixed fallback text instead.
            Assert.Equal("full", PropLocalize.propLiteral.getString("key"));
            Assert.Equal("full", PropLocalize.propMessage.getString("key"));
            Assert.Equal((string)a.fv(), PropLocalize.propMessage.getString("unknown"));
        }

        [Fact]
        public void LocalizeFileFallsBackToTheLanguageThenNoLanguage()
        {
            string folder = Library.NewFolder();
            // Points the localizers at a fresh folder; finally restores the shared one.
            Library.SetLocalizeFolder(folder);
            try
            {
                // The literal files here include a language-level file, so "lang" is found; the
                // message files give only the "none" text.
                Library.WriteLocalizeFiles(folder, (string)a.jr(), null, "lang", "none");
                Library.WriteLocalizeFiles(folder, (string)a.fu(), null, null, "none");
                Assert.Equal("lang", new LiteralLocalizer().getString("key"));
                Assert.Equal("none", new MsgLocalizer().getString("key"));
                // Once this message file is deleted, getString returns the same text as for an
                // unknown key.
                File.Delete(Library.LocalizeFiles(folder, (string)a.fu())[2]);
                Assert.Equal((string)a.fv(), new MsgLocalizer().getString("key"));
            }
            finally
            {
                Library.SetLocalizeFolder(Library.Localize);
            }
        }
    }
}
