using System;
using System.IO;
using NorreRa.Archive;
using NorreRa.Initialize;

namespace NorreRa.Example
{
    /// <summary>
    /// The calling app's part: its start-up subclass, which names its module (the key of its log
    /// level in the native store).
    /// </summary>
    public class ExampleApp : AbAppInitialize
    {
        public ExampleApp()
        {
            setModuleName();
        }

        public override void setModuleName()
        {
            regKey = "Example";
        }
    }

    /// <summary>
    /// Starts the library as a client app does, packs the folder named first on the command line
    /// into an archive, unpacks it again, and shuts the library down. The other arguments go to
    /// ArgNativeInitilize in the library's key, delimiter, value form.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: Example.exe FOLDER [KEY<delimiter>VALUE ...]");
                return 2;
            }
            string folder = Path.GetFullPath(args[0]);
            string[] libraryArgs = new string[args.Length - 1];
            Array.Copy(args, 1, libraryArgs, 0, libraryArgs.Length);

            ExampleApp app = new ExampleApp();
            InitData.Instance.LogOutInstance = app;

            bool started = app.ArgNativeInitilize(0, libraryArgs);
            Console.WriteLine("ArgNativeInitilize: " + started + " (settings key " + InitData.Instance.RegWeb + ")");
            if (!started)
            {
                return 1;
            }
            Console.WriteLine("InitilizeClientApp: " + app.InitilizeClientApp());
            Console.WriteLine("proxy settings file: " + InitData.Instance.ParamProxyInstance.propFilePath);

            string archive = folder + ".rlarp";
            string unpacked = folder + ".unpacked";
            Console.WriteLine("Compress_rlarp " + folder + " -> " + archive + ": " + RLArchive.Compress_rlarp(archive, folder));
            string last = null;
            Console.WriteLine("UnCompress_rlarp " + archive + " -> " + unpacked + ": " + RLArchive.UnCompress_rlarp(archive, unpacked, ref last)
                + " (last file " + last + ")");
            foreach (string file in Directory.GetFiles(unpacked, "*", SearchOption.AllDirectories))
            {
                Console.WriteLine("  " + file);
            }

            app.FinalizeClientApp();
            Console.WriteLine("FinalizeClientApp: done");
            return 0;
        }
    }
}
