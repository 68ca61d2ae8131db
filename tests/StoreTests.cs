/*
 * Checks the machine-level helpers against the fixture's store and registry. Network lookups are
 * compared with System.Net results, and the profile database is found through a registry entry.
 * Property records kept in the static PropResource objects are saved, overwritten in memory, then
 * reloaded, so a passing test shows the stored copy won. RegFileAccess sends entries to the
 * registry or to one-line text files depending on its admin-check mode. Registry entries a test
 * adds are removed in finally blocks, so the other tests still find the registry as the fixture
 * set it up.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Threading;
using NorreRa.ComConst;
using NorreRa.Initialize;
using NorreRa.Network.WinNetworkCtrl;
using NorreRa.NtComDll;
using NorreRa.ProfileMDB;
using NorreRa.Properties.Resource;
using NorreRa.RegFile;
using NorreRa.XmlData;
using NorreRa.XmlParam;
using Xunit;

namespace NorreRa.Tests
{
    [Collection("library")]
    public class StoreTests
    {
        /// <summary>
        /// Root number passed where NtComDllCtrl and RegFileAccess take a hive directly; it is used
        /// with the same keys that Library.SetEntry writes through REG_LOCAL_MACHINE.
        /// </summary>
        private const int HKLM = 1;

        [Fact]
        public void NetworkAddressesOfThisMachine()
        {
            WinNetworkCtrl network = new WinNetworkCtrl();
            // An address string comes back unchanged; a host name comes back as the first address
            // that DNS gives for it.
            Assert.Equal("127.0.0.1", network.GetIpAdress("127.0.0.1"));
            Assert.Equal(Dns.GetHostEntry("localhost").AddressList[0].ToString(), network.GetIpAdress("localhost"));

            // The expected MAC is that of the first non-loopback interface, or null when the
            // machine has none.
            NetworkInterface first = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            Assert.Equal(first == null ? null : first.GetPhysicalAddress().ToString(), network.GetMacAddress());
            Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), WinNetworkCtrl.IsNetworkAvailable());
        }

        [Fact]
        public void ProfileDatabaseIsFoundThroughTheProfileEntry()
        {
            ProfilemdbCtrl profile = new ProfilemdbCtrl();
            // With no REG_KEY_PROFILE entry the check is false. With the entry but no file it
            // stays false, and an empty file named PROFILE_MDB_NAME is then enough to make it
            // true, so only the file's presence counts.
            Assert.False(profile.IsMDBExist());

            string folder = Library.NewFolder();
            Library.SetEntry(InitData.Instance.RegRLP, AbComConst.REG_KEY_PROFILE, folder);
            try
            {
                Assert.False(profile.IsMDBExist());
                File.WriteAllText(folder + a.fn() + AbComConst.PROFILE_MDB_NAME, "");
                Assert.True(profile.IsMDBExist());
            }
            finally
            {
                // Deleting the entry in finally matters because the next test depends on the
                // profile entry being absent.
                NtComDllCtrl.DelEntry(HKLM, InitData.Instance.RegRLP, AbComConst.REG_KEY_PROFILE);
            }
        }

        [Fact]
        public void ProfileQueriesFailBeforeOpeningWithoutTheProfileEntry()
        {
            // With no profile entry, the model and area queries and ConnectDB all fail,
            // GetOutputSettingName falls back to ZEN_MOJI_NO_TO, and an ERR line is logged.
            ProfilemdbCtrl profile = new ProfilemdbCtrl();
            int before = Library.LogLines().Length;
            System.Data.DataSet data = new System.Data.DataSet();
            Assert.False(profile.GetModelInfo(ref data));
            Assert.False(profile.GetAreaInfo(ref data));
            Assert.False(profile.ConnectDB());
            Assert.Equal(AbComConst.ZEN_MOJI_NO_TO, profile.GetOutputSettingName("m", "s", "o"));
            Assert.Contains("ERR 0 0 " + a.kw() + a.ko() + " " + a.kd(), Library.LogSince(before));
        }

        [Fact]
        public void ProtectedRecordsAreSavedAndReadBack()
        {
            PropResourceIO io = new PropResourceIO();
            string key = InitData.Instance.RegRLP;

            // After the record is saved the env-info check finds it; the serial key is then
            // changed in memory so that SetupPropCopyCat can show it reloads the saved values.
            PropResource.propCopyCat.propSerialKey = "copycat-serial";
            PropResource.propCopyCat.propUsageDate = "2026-12-01";
            Assert.True(io.SavePropCopyCat());
            Assert.True(io.CheckEllerenEnvInfo());
            PropResource.propCopyCat.propSerialKey = "changed";
            Assert.True(io.SetupPropCopyCat());
            Assert.Equal("copycat-serial", PropResource.propCopyCat.propSerialKey);
            Assert.Equal("2026-12-01", PropResource.propCopyCat.propUsageDate);

            PropResource.propRipPrn.propPcID = "pc-1";
            Assert.True(io.SavePropRipPrn(key));
            PropResource.propRipPrn.propPcID = "changed";
            Assert.True(io.SetupPropRipPrn(key));
            Assert.Equal("pc-1", PropResource.propRipPrn.propPcID);
            // The rip-printer record is read under the key it was saved with, so setup under a key
            // that holds no record fails.
            Assert.False(io.SetupPropRipPrn("OtherKey"));

            // SavePropRipCut needs a REG_KEY_BINDIR entry under the key: with the entry the save
            // and reload work, and once it is deleted the save at 357 fails.
            Library.SetEntry(key, AbComConst.REG_KEY_BINDIR, Library.Install);
            try
            {
                PropResource.propRipCut.propCancelKey = "cancel-1";
                Assert.True(io.SavePropRipCut(key));
                PropResource.propRipCut.propCancelKey = "changed";
                Assert.True(io.SetupPropRipCut(key));
                Assert.Equal("cancel-1", PropResource.propRipCut.propCancelKey);
            }
            finally
            {
                NtComDllCtrl.DelEntry(HKLM, key, AbComConst.REG_KEY_BINDIR);
            }
            Assert.False(io.SavePropRipCut(key));
        }

        [Fact]
        public void WindowsRecordIsReadIntoTheCopyCatProperties()
        {
            PropResourceIO io = new PropResourceIO();
            int key1 = AbComConst.NT_SEC_KEY_CODE_G;
            int key2 = AbComConst.NT_SEC_KEY_CODE_H;
            // CreateCodeNumber turns the two code numbers in place; the record file in the store's
            // WinInfo folder is named by the resulting pair joined with an underscore.
            NorreRa.Code.CodeCtrl.CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_WIN, ref key1, ref key2);
            string winInfo = Path.Combine(Library.Store, "WinInfo", key1 + "_" + key2);
            // With the file deleted, CheckWinInfo fails, and the failed setup leaves propPcID as
            // it was.
            File.Delete(winInfo);
            Assert.False(io.CheckWinInfo());
            PropResource.propCopyCat.propPcID = "kept";
            Assert.False(io.SetupPropCopyCatinWinIni());
            Assert.Equal("kept", PropResource.propCopyCat.propPcID);

            // Of the eleven strings, setup maps the seventh ("win-pc") to propPcID, the ninth
            // ("ja-JP") to propLocaleID and the tenth ("last") to propUsageDate, not the fifth
            // ("date").
            Assert.Equal(AbComConst.NT_SUCCESS, NtComDllCtrl.SetWinInfo(key1, key2,
                "mode", "limit", "product", "rip", "date", "serial", "win-pc", "cancel", "ja-JP", "last", "1"));
            Assert.True(io.CheckWinInfo());
            Assert.True(io.SetupPropCopyCatinWinIni());
            Assert.Equal("win-pc", PropResource.propCopyCat.propPcID);
            Assert.Equal("ja-JP", PropResource.propCopyCat.propLocaleID);
            Assert.Equal("last", PropResource.propCopyCat.propUsageDate);
        }

        [Fact]
        public void AdministratorEntriesGoToTheRegistry()
        {
            RegFileAccess access = new RegFileAccess();
            string key = InitData.Instance.RegWeb;
            string read;
            uint number;
            // The assertion expects the test run to be elevated; the swap at 433 shows IsAdmin
            // checks Thread.CurrentPrincipal.
            Assert.True(access.IsAdmin());
            // In ON and ADMIN modes the entry goes to the registry, so no text file exists for it
            // at 395.
            Assert.Equal(AbComConst.NT_SUCCESS, access.SetSzEntry(AbComConst.RLP_ADMIN_CHECK_ON, HKLM, key, "Entry", "value"));
            Assert.Equal(AbComConst.NT_SUCCESS, access.GetSzEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Entry", out read));
            Assert.Equal("value", read);
            Assert.True(access.IsExistEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Entry"));
            Assert.False(File.Exists(access.GetRegFileName(key, "Entry")));
            Assert.Equal(AbComConst.NT_SUCCESS, access.DelEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Entry"));
            Assert.False(access.IsExistEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Entry"));
            // After the delete, the read fails and the out value is set to null.
            Assert.Equal(AbComConst.NT_FAILED, access.GetSzEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Entry", out read));
            Assert.Null(read);

            // 4000000000 is larger than int.MaxValue (2147483647) but fits in a DWORD, so the
            // round trip shows the value is kept as unsigned.
            Assert.Equal(AbComConst.NT_SUCCESS, access.SetDWordEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Number", 4000000000));
            Assert.Equal(AbComConst.NT_SUCCESS, access.GetDWordEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Number", out number));
            Assert.Equal(4000000000u, number);
            access.DelEntry(AbComConst.RLP_ADMIN_CHECK_ADMIN, HKLM, key, "Number");
        }

        [Fact]
        public void UserEntriesGoToOneLineTextFiles()
        {
            RegFileAccess access = new RegFileAccess();
            string key = InitData.Instance.RegWeb;
            // For a key under the root, the file name uses REG_TEXT_FILE_NAME_KEY with the key's
            // own name (REG_KEY_DEF_WEB). For the root key itself it uses the shorter
            // REG_TEXT_FILE_NAME, which has no key part.
            string file = access.GetRegFileName(key, "Entry");
            Assert.Equal(string.Format(FileConst.REG_TEXT_FILE_NAME_KEY, InitData.Instance.GaltenexProductsPath,
                AbComConst.REG_KEY_DEF_WEB, "Entry"), file);
            Assert.Equal(string.Format(FileConst.REG_TEXT_FILE_NAME, InitData.Instance.GaltenexProductsPath, "Entry"),
                access.GetRegFileName(AbComConst.REG_KEY_ROOT, "Entry"));

            string read;
            uint number;
            // USERS mode writes the value as the first line of the text file and leaves the
            // registry untouched, as 422 checks; the DWORD written next goes to the same file and
            // reads back as 42.
            Assert.Equal(AbComConst.NT_SUCCESS, access.SetSzEntry(AbComConst.RLP_ADMIN_CHECK_USERS, HKLM, key, "Entry", "user value"));
            Assert.Equal("user value", File.ReadAllLines(file)[0]);
            Assert.False(NtComDllCtrl.IsExistEntry(HKLM, key, "Entry"));
            Assert.Equal(AbComConst.NT_SUCCESS, access.GetSzEntry(AbComConst.RLP_ADMIN_CHECK_USERS, HKLM, key, "Entry", out read));
            Assert.Equal("user value", read);
            Assert.Equal(AbComConst.NT_SUCCESS, access.SetDWordEntry(AbComConst.RLP_ADMIN_CHECK_USERS, HKLM, key, "Entry", 42));
            Assert.Equal(AbComConst.NT_SUCCESS, access.GetDWordEntry(AbComConst.RLP_ADMIN_CHECK_USERS, HKLM, key, "Entry", out number));
            Assert.Equal(42u, number);
            Assert.Equal(AbComConst.NT_SUCCESS, access.DelEntry(AbComConst.RLP_ADMIN_CHECK_USERS, HKLM, key, "Entry"));
            Assert.False(access.IsExistEntry(AbComConst.RLP_ADMIN_CHECK_USERS, HKLM, key, "Entry"));
            Assert.Equal(AbComConst.NT_FAILED, access.GetSzEntry(AbComConst.RLP_ADMIN_CHECK_USERS, HKLM, key, "Entry", out read));

            IPrincipal principal = Thread.CurrentPrincipal;
            // A GenericPrincipal with no roles makes IsAdmin false; the original principal is
            // restored in finally so later code on this thread keeps its rights.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("user"), new string[0]);
            try
            {
                Assert.False(access.IsAdmin());
            }
            finally
            {
                Thread.CurrentPrincipal = principal;
            }

            // Writing null deletes the file and still reports success, and reading an empty file
            // succeeds with a null result.
            Assert.True(access.Write1Line(file, null));
            Assert.False(File.Exists(file));
            File.WriteAllText(file, "");
            Assert.True(access.Read1Line(file, out read));
            Assert.Null(read);
            File.Delete(file);
        }
    }
}
