using System;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Win32;
using NorreRa.ComConst;
using NorreRa.Initialize;
using NorreRa.NtComDll;
using NorreRa.XmlParam;
using Xunit;

namespace NorreRa.Tests
{
    /// <summary>The calling app's start-up subclass, as a client app writes it.</summary>
    public class TestApp : AbAppInitialize
    {
        public TestApp()
        {
            setModuleName();
        }

        public override void setModuleName()
        {
            regKey = "Tests";
        }

        public string Analyse(params string[] args)
        {
            return ArgAnalysis(args);
        }
    }

    [CollectionDefinition("library")]
    public class LibraryCollection : ICollectionFixture<Library>
    {
    }

    /// <summary>
    /// The library started once for all tests as a calling app starts it: the native stand-ins'
    /// store in a temporary folder holding the install folder, the product folder, the localize
    /// files the registry points at, the app registered and ArgNativeInitilize run.
    /// </summary>
    public class Library : IDisposable
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "norrera-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Store = Path.Combine(Root, "store");
        public static readonly string Install = Path.Combine(Root, "install");
        public static readonly string Localize = Path.Combine(Root, "localize");
        public static readonly CultureInfo Culture = CultureInfo.InstalledUICulture;
        public static TestApp App;

        public Library()
        {
            Environment.SetEnvironmentVariable("NTWEBCLIENT_STORE", Store);
            Environment.SetEnvironmentVariable("SystemDrive", "/");
            Directory.CreateDirectory(Install);
            Directory.CreateDirectory(InitData.Instance.GaltenexProductsPath);
            SetEntry(InitData.Instance.RegWeb, AbComConst.REG_KEY_INSTALLDIR, Install);
            SetLocalizeFolder(Localize);
            WriteLocalizeFiles(Localize, (string)a.jr(), "full", "lang", "none");
            WriteLocalizeFiles(Localize, (string)a.fu(), "full", "lang", "none");
            App = new TestApp();
            InitData.Instance.LogOutInstance = App;
            Assert.True(App.ArgNativeInitilize(0, new string[0]));
        }

        public void Dispose()
        {
            App.FinalizeClientApp();
            Registry.LocalMachine.DeleteSubKeyTree(InitData.Instance.RegWeb, false);
            Directory.Delete(Root, true);
            Directory.Delete(InitData.Instance.GaltenexProductsPath, true);
        }

        public static void SetEntry(string key, string entry, string value)
        {
            Assert.Equal(AbComConst.NT_SUCCESS, NtComDllCtrl.SetSzEntry(AbComConst.REG_LOCAL_MACHINE, key, entry, value));
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The stand-in's log lines written since the given count.</summary>
        public static string LogSince(int lines)
        {
            string[] all = LogLines();
            return string.Join("\n", all, lines, all.Length - lines);
        }

        public static string[] LogLines()
        {
            string path = Path.Combine(Store, "NtWebClient.log");
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        /// <summary>The localize folder that getLocalizeFolderPath reads from the registry.</summary>
        public static void SetLocalizeFolder(string folder)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InitData.Instance.RegWeb))
            {
                key.SetValue((string)a.ga(), folder);
            }
        }

        /// <summary>Localize file names: the full culture's, the language's and the one without.</summary>
        public static string[] LocalizeFiles(string folder, string name)
        {
            string path = folder + a.gc() + a.fn() + name;
            return new string[]
            {
                path + a.fo() + Culture.Name + a.fp(),
                path + a.fo() + Culture.TwoLetterISOLanguageName + a.fp(),
                path + a.fp(),
            };
        }

        /// <summary>Writes each file that has a value: "key" is that value, after a comment line.</summary>
        public static void WriteLocalizeFiles(string folder, string name, params string[] values)
        {
            string[] files = LocalizeFiles(folder, name);
            for (int i = 0; i < files.Length; i++)
            {
                if (values[i] != null)
                {
                    File.WriteAllText(files[i], a.fz() + " comment\nkey" + a.fw() + values[i] + "\n", Encoding.UTF8);
                }
            }
        }
    }
}
