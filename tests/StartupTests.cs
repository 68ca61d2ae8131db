/*
 * Tests the library's start-up path on the shared fixture app. ArgNativeInitilize splits key/value
 * arguments into InitData fields, InitilizeClientApp writes the proxy file and the settings text
 * files, and FinalizeClientApp writes its shutdown line to the log. Every test here shares one log
 * file in the store, so log checks count the lines first and read only what was appended after
 * that. Tests that change shared state, such as ModeElleren or the log level file, put it back
 * before they return.
 */
using System;
using System.IO;
using NorreRa.ComConst;
using NorreRa.EllerenExcept;
using NorreRa.Initialize;
using NorreRa.XmlData;
using NorreRa.XmlParam;
using Xunit;

namespace NorreRa.Tests
{
    /// <summary>
    /// Joining the "library" collection gives these tests the one Library fixture and keeps them
    /// from running in parallel with the other classes that use it.
    /// </summary>
    [Collection("library")]
    public class StartupTests
    {
        /// <summary>
        /// Builds one argument as key, the a.nb() delimiter, then value; the assertions at 173 and
        /// 205 show that only the first delimiter splits key from value.
        /// </summary>
        private static string Arg(string key, string value)
        {
            return key + a.nb() + value;
        }

        [Fact]
        public void StartsLoadsTheSettingsAndShutsDown()
        {
            string search = "/profiles/search";
            // Writes a search-profile value under RegWeb so that InitilizeClientApp has something
            // to copy into the settings file checked at 181.
            Library.SetEntry(InitData.Instance.RegWeb, AbComConst.REG_KEY_PROFILE_SEARCH, search);
            string proxyFile = Library.Install + a.rk() + AbComConst.PARAM_PROXY_FILE;
            // Deleting the proxy file first means the File.Exists check at 178 can only pass if
            // InitilizeClientApp created the file.
            File.Delete(proxyFile);

            // Four known keys and one unknown key; the call still returns true, so the unknown key
            // is skipped rather than treated as a failure.
            Assert.True(Library.App.ArgNativeInitilize(0, new[]
            {
                Arg(a.nc(), "run" + a.kn() + "batch"),
                Arg(a.nd(), AbComConst.REG_KEY_DEF_RLP),
                Arg(a.ne(), "mode" + a.nb() + "x"),
                Arg(a.nf(), AbComConst.REG_KEY_DEF_WEB),
                Arg("unknown", "ignored"),
            }));
            Assert.Equal("runbatch", InitData.Instance.ArgBat);
            Assert.Equal("mode" + a.nb() + "x", InitData.Instance.ModeElleren);
            // Registry-key arguments are expected back with REG_KEY_ROOT in front of the given
            // name.
            Assert.Equal(AbComConst.REG_KEY_ROOT + AbComConst.REG_KEY_DEF_RLP, InitData.Instance.RegRLP);
            Assert.Equal(AbComConst.REG_KEY_ROOT + AbComConst.REG_KEY_DEF_WEB, InitData.Instance.RegWeb);

            Assert.True(Library.App.InitilizeClientApp());
            Assert.True(File.Exists(proxyFile));
            // The settings file name is built from REG_TEXT_FILE_NAME_KEY using the products
            // folder, the web key name and the entry name, the same layout RegFileAccess uses for
            // user entries.
            string settingsFile = string.Format(FileConst.REG_TEXT_FILE_NAME_KEY, InitData.Instance.GaltenexProductsPath,
                AbComConst.REG_KEY_DEF_WEB, AbComConst.REG_KEY_PROFILE_SEARCH);
            // Trim ignores any line ending written around the stored value.
            Assert.Equal(search, File.ReadAllText(settingsFile).Trim());

            // Counting the lines first lets LogSince return only what FinalizeClientApp wrote.
            int before = Library.LogLines().Length;
            Library.App.FinalizeClientApp();
            Assert.Contains(a.nh(), Library.LogSince(before));
            // Clears the mode and reinitialises with no arguments, so the shared app is back in a
            // plain start-up state for the other tests.
            InitData.Instance.ModeElleren = null;
            Assert.True(Library.App.ArgNativeInitilize(0, new string[0]));
        }

        [Fact]
        public void SettingsFileIsLoadedWhenItExists()
        {
            // The first call makes sure the settings file exists, so the second call has a file to
            // load.
            Assert.True(Library.App.InitilizeClientApp());
            // A value set in memory between the two calls must be replaced by the file's empty
            // address, which shows the second call reads the file again.
            InitData.Instance.ParamProxyInstance.propAddress = "stale";
            int before = Library.LogLines().Length;
            Assert.True(Library.App.InitilizeClientApp());
            Assert.Equal("", InitData.Instance.ParamProxyInstance.propAddress);
            Assert.DoesNotContain("ERR 0 0 " + a.ml(), Library.LogSince(before));
        }

        [Fact]
        public void ArgumentsAreSplitOnceAndAKnownKeyNeedsAValue()
        {
            // Analyse returns null when it accepts every argument: an unknown string with no
            // delimiter is accepted, but the known key at 206 with no value gives a non-null
            // result.
            Assert.Null(Library.App.Analyse(Arg(a.ne(), "a" + a.nb() + "b"), "no-delimiter"));
            Assert.Equal("a" + a.nb() + "b", InitData.Instance.ModeElleren);
            Assert.NotNull(Library.App.Analyse(a.ne()));
            InitData.Instance.ModeElleren = null;
        }

        [Fact]
        public void LogLinesAreFilteredByTheStoredLevelButErrorsAlwaysWritten()
        {
            // The level file sits in the store under LogLevel, named by the "Tests" regKey that
            // TestApp sets; the test reruns ArgNativeInitilize after writing it so that level 0
            // takes effect.
            string levelFile = Path.Combine(Library.Store, "LogLevel", "Tests");
            Directory.CreateDirectory(Path.GetDirectoryName(levelFile));
            File.WriteAllText(levelFile, "0");
            try
            {
                Assert.True(Library.App.ArgNativeInitilize(0, new string[0]));
                int before = Library.LogLines().Length;
                // With level 0, the level-1 line is dropped and the level-0 line kept as "LOG 0 m
                // kept-line"; the NtErrOut line is written whatever the level.
                Library.App.NtLogOut(1, "dropped-line", "m");
                Library.App.NtLogOut(0, "kept-line", "m");
                Library.App.NtErrOut("error-line", "m");
                string log = Library.LogSince(before);
                Assert.DoesNotContain("dropped-line", log);
                Assert.Contains("LOG 0 m kept-line", log);
                Assert.Contains("ERR 0 0 m error-line", log);
            }
            finally
            {
                // Removing the file and reinitialising puts the shared app back on its default
                // level for later tests.
                File.Delete(levelFile);
                Library.App.ArgNativeInitilize(0, new string[0]);
            }
        }

        [Fact]
        public void ErrorReportingWritesByMode()
        {
            // LOGOUT mode writes a LOG line and ERROUT mode writes an ERR line, and both return
            // DialogResult.OK; the unknown mode 9 still produces a LOG line, checked at 247.
            int before = Library.LogLines().Length;
            Assert.Equal(System.Windows.Forms.DialogResult.OK,
                new EllerenException(EllerenException.OUT_MODE_LOGOUT, "logged", "Method1").NtOutwithMode());
            Assert.Equal(System.Windows.Forms.DialogResult.OK,
                new EllerenException(EllerenException.OUT_MODE_ERROUT, "failed", "Method2").NtOutwithMode());
            new EllerenException(9, "unknown mode", "Method3").NtOutwithMode();
            string log = Library.LogSince(before);
            Assert.Contains("LOG 0 Method1 logged", log);
            Assert.Contains("ERR 0 0 Method2 failed", log);
            Assert.Contains("LOG 0 Method3 unknown mode", log);
        }
    }
}
