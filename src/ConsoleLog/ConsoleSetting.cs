/*
 * Redirects the process's console output into a log file beside the running assembly's first
 * module, named by formatting a configured template with the application id. SetLogFile returns
 * true once output is switched, and false if any step throws, after writing the error to the
 * console output still in place.
 */
using NorreRa.Initialize;
using System;
using System.IO;
using System.Reflection;


namespace NorreRa.ConsoleLog
{
    public class ConsoleSetting
    {
        static string LOG_FILE_NAME = XmlParam.a.jp();
        public ConsoleSetting()
        {
        }

        public bool SetLogFile(int pr_appID)
        {
            bool retBool = false;

            try
            {
                Module[] m = Assembly.GetExecutingAssembly().GetModules(false);
                Module executeModule = m[0];

                string compath = System.IO.Path.GetDirectoryName(executeModule.FullyQualifiedName);
                string errfilename = string.Format(LOG_FILE_NAME, pr_appID);
                string errstr = string.Format(XmlParam.a.jq(), compath, errfilename);


                StreamWriter wr = new StreamWriter(errstr);
                wr.AutoFlush = true;
                TextWriter synchronizedTextWriter = TextWriter.Synchronized(wr);

                // AutoFlush and the synchronized wrapper send each write to the file at once and
                // serialize writes from several threads.
                Console.SetOut(synchronizedTextWriter);
                retBool = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(XmlParam.a.fs() + ex.Message + XmlParam.a.ft());
            }
            return retBool;
        }
    }
}
