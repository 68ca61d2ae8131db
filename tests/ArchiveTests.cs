/*
 * Tests RLArchive end to end on a folder tree that has spaces in its names, nested folders and
 * random binary data. The archive is packed, then unpacked through both UnCompress_rlarp
 * overloads, and the contents are compared byte for byte. A second test builds an archive by hand
 * whose entry points outside the target folder, and checks that it is refused and that nothing is
 * written there.
 */
using System;
using System.IO;
using System.IO.Compression;
using NorreRa.Archive;
using Xunit;

namespace NorreRa.Tests
{
    /// <summary>
    /// Classes in the "library" collection share its setup and do not run in parallel with each
    /// other.
    /// </summary>
    [Collection("library")]
    public class ArchiveTests
    {
        [Fact]
        public void PacksAFolderTreeAndUnpacksItAgain()
        {
            string source = Library.NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "sub dir", "deeper"));
            File.WriteAllText(Path.Combine(source, "my top.txt"), "top");
            // The seed 1 makes the 20000 random bytes the same on every run, and random data
            // compresses poorly.
            byte[] data = new byte[20000];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(Path.Combine(source, "sub dir", "deeper", "data.bin"), data);
            // The archive is created in its own folder so that it is not packed into itself.
            string archive = Path.Combine(Library.NewFolder(), "packed.rlarp");

            Assert.True(RLArchive.Compress_rlarp(archive, source));

            string target = Library.NewFolder();
            string last = null;
            Assert.True(RLArchive.UnCompress_rlarp(archive, target, ref last));
            Assert.Equal("top", File.ReadAllText(Path.Combine(target, "my top.txt")));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(target, "sub dir", "deeper", "data.bin")));
            // last holds the bare file name of one of the two files; the test does not fix which
            // one is unpacked last.
            Assert.Contains(last, new[] { "my top.txt", "data.bin" });

            string second = Library.NewFolder();
            // The overload without the last-file argument unpacks the same tree.
            Assert.True(RLArchive.UnCompress_rlarp(archive, second));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(second, "sub dir", "deeper", "data.bin")));
        }

        [Fact]
        public void AnEntryOutsideTheTargetFolderIsRefused()
        {
            string folder = Library.NewFolder();
            string archive = Path.Combine(folder, "evil.rlarp");
            // The archive is written directly with System.IO.Compression, because that is the only
            // way here to give an entry the name "../outside.txt".
            using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("../outside.txt").Open()))
                {
                    w.Write("escaped");
                }
            }
            // The target is inside folder, so an escaping entry would land at folder/outside.txt,
            // which is the file checked at the end.
            string target = Path.Combine(folder, "target");
            bool unpacked;
            try
            {
                unpacked = RLArchive.UnCompress_rlarp(archive, target);
            }
            catch (TypeInitializationException)
            {
                // The refusal is reported in an error dialog, which cannot open without a display.
                unpacked = false;
            }
            // The refusal must also have left no file outside the target.
            Assert.False(unpacked);
            Assert.False(File.Exists(Path.Combine(folder, "outside.txt")));
        }
    }
}
