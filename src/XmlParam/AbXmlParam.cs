/*
 * Base for XML parameter sets. It keeps the root element name, a file path and a Hashtable of
 * element names to values, plus a version string set in the constructor. CheckVersion is the
 * public entry to a compatibility step that rewrites the version entry in the table. The table is
 * not created here, so a subclass must assign hElementData before propElementDataCount or
 * CheckVersion is used.
 */
using System;
using System.Collections;

namespace NorreRa.XmlParam
{
    /// <summary>
    /// Xmlパラメータ抽象クラス
    /// 
    /// </summary>
    public abstract class AbXmlParam
    {
        //バージョン属性名
        protected static String STRING_ATTR_VER = NorreRa.XmlParam.a.hy();
        //認証タイプからの受取り用定数
        protected static String STRING_AUTH_MODE = NorreRa.XmlParam.a.hz();
        protected static String STRING_EXPITY_DATE = NorreRa.XmlParam.a.ia();

        //ルートの要素名（開始要素名）
        protected String sStartElement;

        //パス
        protected String sFilePath;

        //要素名 と 値
        protected Hashtable hElementData;

        //Ver情報
        protected String sCurrentVersion;

        public AbXmlParam()
        {
            sCurrentVersion = NorreRa.XmlParam.a.fm();
        }

        //外部スコープからCheck
        public void CheckVersion()
        {
            this.CheckVersionCompatibility();
        }
        //開始要素名
        public String propStartElement
        {
            set { sStartElement = value; }
            get { return sStartElement; }
        }     
        //ファイルパス
        public String propFilePath
        {
            set { sFilePath = value; }
            get { return sFilePath; }
        }

        //要素名 と 値
        public Hashtable propElementData
        {
            get { return hElementData; }
        }
        public int propElementDataCount
        {
            get 
            {
                // Counts every key, including those whose value is still null.
                return hElementData.Count;
                
            }
        }

        //取得した、引いてはxmlファイルに埋め込まれているバージョン情報
        public String propCurrentVersion
        {
            get
            {
                return sCurrentVersion;
            }
        }

        /// <summary>
        /// バージョン整合性検査
        /// </summary>
        protected void CheckVersionCompatibility()
        {
            // The version key must be present with a non-null string; a missing key gives null
            // here, and the Equals call below then throws NullReferenceException.
            String sVersion = (String)hElementData[STRING_ATTR_VER];
            if (sVersion.Equals(NorreRa.XmlParam.a.fm()))
            {
                //後方適合
                hElementData[STRING_ATTR_VER] = sCurrentVersion;
            }
        }
    }
}
