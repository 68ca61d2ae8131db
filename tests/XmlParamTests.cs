/*
 * Tests XmlParamIO through the shared instance held by InitData. Each parameter class sets its
 * file path, SaveXmlParam writes the element table either coded (flag true) or as readable XML
 * (flag false), and LoadXmlParam fills a fresh object and reports how many elements it read. The
 * checks cover round trips, a missing file, which elements the reader accepts, the version-raising
 * rule, the proxy settings and the agency licence records.
 */
using System.Collections;
using System.IO;
using System.Net;
using NorreRa.ComConst;
using NorreRa.Initialize;
using NorreRa.XmlParam;
using NorreRa.XmlParam.EllerenProxy;
using NorreRa.XmlParam.Firmware;
using NorreRa.XmlParam.License;
using Xunit;

namespace NorreRa.Tests
{
    /// <summary>A parameter set of another version, to check the version rule.</summary>
    public class VersionedParam : AbXmlParam
    {
        /// <summary>
        /// Puts a current version and a stored version straight into the element table, so
        /// CheckVersion can be tried without a file.
        /// </summary>
        public VersionedParam(string current, string stored)
        {
            sCurrentVersion = current;
            hElementData = new Hashtable();
            hElementData[STRING_ATTR_VER] = stored;
        }

        public string Stored
        {
            get { return (string)hElementData[STRING_ATTR_VER]; }
        }
    }

    [Collection("library")]
    public class XmlParamTests
    {
        private static XmlParamIO IO
        {
            get { return InitData.Instance.XmlParmIOInstance; }
        }

        /// <summary>
        /// Passes the caller's object through ref and drops the count; the tests that use it expect
        /// the object they passed to come back filled.
        /// </summary>
        private static int Load(AbXmlParam param, bool isCode)
        {
            int count = 0;
            return IO.LoadXmlParam(ref param, ref count, isCode);
        }

        [Fact]
        public void ParameterFileIsSavedEncryptedAndLoadedBack()
        {
            string path = Path.Combine(Library.NewFolder(), "undo.xml");
            XmlParamUndoInfo undo = new XmlParamUndoInfo();
            Assert.True(undo.Init(path));
            undo.OldROMname = "rom-file.bin";
            // An empty string is saved on purpose and must load back as empty rather than null, as
            // 514 checks.
            undo.OldStepInfo = "";
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, IO.SaveXmlParam(undo, true));
            // With the flag true, the ROM name does not appear in the file text.
            Assert.DoesNotContain("rom-file.bin", File.ReadAllText(path));

            XmlParamUndoInfo loaded = new XmlParamUndoInfo();
            loaded.Init(path);
            AbXmlParam param = loaded;
            int count = 0;
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, IO.LoadXmlParam(ref param, ref count, true));
            // The count read back equals the saved object's element count, and the version element
            // under a.hy() holds the current version.
            Assert.Equal(undo.propElementDataCount, count);
            Assert.Equal("rom-file.bin", loaded.OldROMname);
            Assert.Equal("", loaded.OldStepInfo);
            Assert.Equal(undo.propCurrentVersion, loaded.propElementData[a.hy()]);
        }

        [Fact]
        public void PlainParameterFileKeepsItsValuesReadable()
        {
            string path = Path.Combine(Library.NewFolder(), "cancel.xml");
            XmlParamAgencyCancel cancel = new XmlParamAgencyCancel();
            cancel.propFilePath = path;
            cancel.SerialKey = "AB-12";
            cancel.RipVersion = "9.1";
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, IO.SaveXmlParam(cancel, false));
            // With the flag false, values are written as plain elements such as SERIAL.
            Assert.Contains("<SERIAL>AB-12</SERIAL>", File.ReadAllText(path));

            XmlParamAgencyCancel loaded = new XmlParamAgencyCancel();
            loaded.propFilePath = path;
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, Load(loaded, false));
            Assert.Equal("AB-12", loaded.SerialKey);
            Assert.Equal("9.1", loaded.RipVersion);
        }

        [Fact]
        public void MissingFileIsNotAnErrorButReportedAsNoFile()
        {
            XmlParamUndoInfo undo = new XmlParamUndoInfo();
            undo.Init(Path.Combine(Library.NewFolder(), "missing.xml"));
            int before = Library.LogLines().Length;
            // A missing file gives RET_XMLPM_NOTFILE rather than the success code, and an ERR line
            // with the a.ml() and a.mi() text is logged.
            Assert.Equal(AbComConst.RET_XMLPM_NOTFILE, Load(undo, true));
            Assert.Contains("ERR 0 0 " + a.ml() + a.mi(), Library.LogSince(before));
        }

        [Fact]
        public void ElementsBeforeTheStartElementAndUnknownOnesAreIgnored()
        {
            string path = Path.Combine(Library.NewFolder(), "cancel.xml");
            // SERIAL sits outside the MMJDATA start element and OTHER is unknown inside it, so
            // only PCID is read: the count is 1, SerialKey stays null and OTHER is not added.
            File.WriteAllText(path, "<outer><SERIAL>before</SERIAL><MMJDATA><PCID>pc</PCID><OTHER>x</OTHER></MMJDATA></outer>");
            XmlParamAgencyCancel cancel = new XmlParamAgencyCancel();
            cancel.propFilePath = path;
            int count = 0;
            AbXmlParam param = cancel;
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, IO.LoadXmlParam(ref param, ref count, false));
            Assert.Equal(1, count);
            Assert.Null(cancel.SerialKey);
            Assert.Equal("pc", cancel.PcID);
            Assert.False(cancel.propElementData.ContainsKey("OTHER"));
        }

        [Fact]
        public void OnlyTheBaseVersionIsRaisedToTheCurrentOne()
        {
            // Only a stored version equal to a.fm() is raised to the current "2"; a stored "1" is
            // left as it was.
            VersionedParam old = new VersionedParam("2", (string)a.fm());
            old.CheckVersion();
            Assert.Equal("2", old.Stored);
            VersionedParam other = new VersionedParam("2", "1");
            other.CheckVersion();
            Assert.Equal("1", other.Stored);
        }

        [Fact]
        public void ProxySettingsFileAndProxy()
        {
            XmlParamProxy proxy = new XmlParamProxy();
            // Init fails for a key that has no install-folder entry; for RegWeb the path is the
            // fixture's install folder with PARAM_PROXY_FILE appended.
            Assert.False(proxy.Init("MissingKey"));
            Assert.True(proxy.Init(InitData.Instance.RegWeb));
            Assert.Equal(Library.Install + a.rk() + AbComConst.PARAM_PROXY_FILE, proxy.propFilePath);
            // A new proxy has propUse false, and GetProxyInfo then returns null.
            Assert.False(proxy.propUse);
            Assert.Null(proxy.GetProxyInfo());

            proxy.propUse = true;
            proxy.propAddress = "localhost";
            proxy.propPortNumber = 8080;
            WebProxy web = proxy.GetProxyInfo();
            // The host name resolves to its first DNS address, and the brackets Uri.Host puts
            // around an IPv6 address are trimmed before comparing; credentials stay null until
            // propAccount is set.
            Assert.Equal(Dns.GetHostEntry("localhost").AddressList[0].ToString(), web.Address.Host.Trim('[', ']'));
            Assert.Equal(8080, web.Address.Port);
            Assert.Null(web.Credentials);

            proxy.propAccount = true;
            proxy.propUser = "user";
            proxy.propPassword = "secret";
            // Saving with the account switched on and reloading gives back a NetworkCredential
            // holding the saved user and password.
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, IO.SaveXmlParam(proxy, true));
            XmlParamProxy loaded = new XmlParamProxy();
            loaded.Init(InitData.Instance.RegWeb);
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, Load(loaded, true));
            Assert.Equal(8080, loaded.propPortNumber);
            NetworkCredential credential = (NetworkCredential)loaded.GetProxyInfo().Credentials;
            Assert.Equal("user", credential.UserName);
            Assert.Equal("secret", credential.Password);
            File.Delete(proxy.propFilePath);
        }

        [Fact]
        public void AgencyLicenceSetsAreSavedAndLoaded()
        {
            XmlParamAgencyAuth auth = new XmlParamAgencyAuth();
            // The auth record's path defaults to AbAgencyLicInfo.deleteFlagPath, so a new object
            // loads the saved record without being given a path; the file is deleted afterwards.
            Assert.Equal(AbAgencyLicInfo.deleteFlagPath, auth.propFilePath);
            auth.SerialKey = "SERIAL-1";
            auth.ProductNo = "P-7";
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, IO.SaveXmlParam(auth, true));
            XmlParamAgencyAuth loadedAuth = new XmlParamAgencyAuth();
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, Load(loadedAuth, true));
            Assert.Equal("SERIAL-1", loadedAuth.SerialKey);
            Assert.Equal("P-7", loadedAuth.ProductNo);
            File.Delete(auth.propFilePath);

            XmlParamAgencyLicenseKey key = new XmlParamAgencyLicenseKey();
            key.propFilePath = Path.Combine(Library.NewFolder(), "key.xml");
            key.SerialKey = "SERIAL-2";
            key.AuthDate = "2026-12-14";
            key.CancelKey = "CANCEL-3";
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, IO.SaveXmlParam(key, true));
            XmlParamAgencyLicenseKey loadedKey = new XmlParamAgencyLicenseKey();
            loadedKey.propFilePath = key.propFilePath;
            Assert.Equal(AbComConst.RET_XMLPM_SUCCESS, Load(loadedKey, true));
            Assert.Equal("SERIAL-2", loadedKey.SerialKey);
            Assert.Equal("2026-12-14", loadedKey.AuthDate);
            Assert.Equal("CANCEL-3", loadedKey.CancelKey);
            // After loading, the licence-key record reports XML_ROOTNAME_V2 as its start element.
            Assert.Equal(AbComConst.XML_ROOTNAME_V2, loadedKey.propStartElement);
        }
    }
}
