/*
 * Tests CodeCtrl: round trips under each of the three key flags, refusal of empty input along with
 * its log line, moving a value from the parameter key to the network key and back, and
 * CreateCodeNumber with a request number it does not know.
 */
using NorreRa.Code;
using NorreRa.ComConst;
using NorreRa.XmlParam;
using Xunit;

namespace NorreRa.Tests
{
    /// <summary>
    /// Shares the library setup, and does not run in parallel, with the other "library" classes.
    /// </summary>
    [Collection("library")]
    public class CodeTests
    {
        [Fact]
        public void EncryptsAndDecryptsWithTheKeysOfEachFlag()
        {
            // Mixes Japanese text, spaces and digits, so non-ASCII characters must survive the
            // round trip.
            string plain = "パラメータ value 1";
            string[] encrypted = new string[3];
            int[] flags = { AbComConst.CODE_FLG1_NW, AbComConst.CODE_FLG2_KEY, AbComConst.CODE_FLG3_PARAM };
            for (int i = 0; i < flags.Length; i++)
            {
                string decrypted;
                Assert.True(CodeCtrl.CodeString(true, flags[i], plain, out encrypted[i]));
                // The ciphertext must differ from the plain text, and decrypting with the same
                // flag must restore it.
                Assert.NotEqual(plain, encrypted[i]);
                Assert.True(CodeCtrl.CodeString(false, flags[i], encrypted[i], out decrypted));
                Assert.Equal(plain, decrypted);
            }
            // Only neighbouring flags are compared: FLG1 with FLG2, and FLG2 with FLG3.
            Assert.NotEqual(encrypted[0], encrypted[1]);
            Assert.NotEqual(encrypted[1], encrypted[2]);
        }

        [Fact]
        public void EmptyInputIsRefused()
        {
            string output;
            // The log line count is taken first, so LogSince returns only the lines this call
            // writes.
            int before = Library.LogLines().Length;
            Assert.False(CodeCtrl.CodeString(true, AbComConst.CODE_FLG3_PARAM, "", out output));
            Assert.Null(output);
            // The refusal is expected to write a log line that starts with "ERR 0 0".
            Assert.Contains("ERR 0 0 " + a.sk() + " " + a.so(), Library.LogSince(before));
            string nw = null;
            // A null parameter and an empty network value are both refused.
            Assert.False(CodeCtrl.EncryParam2NW(null, "", ref nw));
            Assert.False(CodeCtrl.DecryNW2Param("", ref nw));
        }

        [Fact]
        public void ParametersMoveBetweenTheParameterAndNetworkKeys()
        {
            string param;
            Assert.True(CodeCtrl.CodeString(true, AbComConst.CODE_FLG3_PARAM, "serial-1234", out param));

            string nw = null;
            // An empty second argument means there is no value to check against, so the conversion
            // goes ahead.
            Assert.True(CodeCtrl.EncryParam2NW(param, "", ref nw));
            string plain = null;
            Assert.True(CodeCtrl.DecryNW2Param(nw, ref plain));
            Assert.Equal("serial-1234", plain);

            string again = null;
            string reencrypted = null;
            // This overload also returns the value re-encrypted under the parameter key, which the
            // next lines prove by decrypting it with CODE_FLG3_PARAM.
            Assert.True(CodeCtrl.DecryNW2Param(nw, ref again, ref reencrypted));
            string decrypted;
            Assert.True(CodeCtrl.CodeString(false, AbComConst.CODE_FLG3_PARAM, reencrypted, out decrypted));
            Assert.Equal("serial-1234", decrypted);

            // A value equal to the one to check against is refused.
            Assert.False(CodeCtrl.EncryParam2NW(param, param, ref nw));
        }

        [Fact]
        public void CreateCodeNumberClearsBothNumbersForAnUnknownRequest()
        {
            int key1 = AbComConst.NT_SEC_KEY_CODE_A;
            int key2 = AbComConst.NT_SEC_KEY_CODE_B;
            // 99 is not a request number the method knows, so both numbers are expected to be
            // cleared to 0.
            CodeCtrl.CreateCodeNumber(99, ref key1, ref key2);
            Assert.Equal(0, key1);
            Assert.Equal(0, key2);
        }
    }
}
