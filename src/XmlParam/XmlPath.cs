/*
 * Reads settings and messages from XmlPath.xml, which is embedded in the library as a resource.
 * The document is loaded once, on first use, and cached in a static field. Both lookups scan it
 * and return the text of the first matching element, or null if none matches.
 */
using System.Reflection;
using System.Xml;

namespace NorreRa.XmlParam
{
    /// <summary>
    /// ライブラリに埋め込まれたXmlPath.xmlから設定値とメッセージを読み込む。
    /// </summary>
    public class XmlPath
    {
        /// <summary>
        /// Cached document, shared by all callers for the life of the process.
        /// </summary>
        private static XmlDocument document;

        private static XmlDocument Document
        {
            get
            {
                // The first access loads the resource, and later accesses reuse the cache.
                if (document == null)
                {
                    XmlDocument doc = new XmlDocument();
                    // The resource name must equal the namespace plus the file name exactly.
                    using (System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorreRa.XmlParam.XmlPath.xml"))
                    {
                        doc.Load(stream);
                    }
                    // The cache is assigned only after Load succeeds, so a failed load leaves it
                    // null and the next access tries again.
                    document = doc;
                }
                return document;
            }
        }

        /// <summary>
        /// 設定値を取得する。
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>設定値(無い場合null)</returns>
        public static string ReadXmlInfo(string id)
        {
            // GetElementsByTagName finds Info elements at any depth. When several share an id, the
            // first in document order wins.
            foreach (XmlElement info in Document.DocumentElement.GetElementsByTagName("Info"))
            {
                if (info.GetAttribute("id") == id)
                {
                    return info.InnerText;
                }
            }
            // Returns null when no Info element has the requested id.
            return null;
        }

        /// <summary>
        /// メッセージを取得する。
        /// </summary>
        /// <param name="msid">メッセージID</param>
        /// <param name="smsid">サブメッセージID</param>
        /// <returns>メッセージ(無い場合null)</returns>
        public static string ReadEllerenMesg(string msid, string smsid)
        {
            foreach (XmlElement mesg in Document.DocumentElement.GetElementsByTagName("Mesg"))
            {
                // Both attributes must match. For example, MESID's ("UnCompress_rlarp", "1")
                // selects one Mesg element.
                if (mesg.GetAttribute("msid") == msid && mesg.GetAttribute("smsid") == smsid)
                {
                    return mesg.InnerText;
                }
            }
            // Returns null when no Mesg element has this ID pair.
            return null;
        }
    }
}
