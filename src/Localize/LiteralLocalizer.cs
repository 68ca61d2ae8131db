/*
 * Finds the file of literal strings for the current language and passes its path to the inherited
 * setLocalizeID when an instance is built. The search runs in three steps inside the localize
 * folder: a name qualified by propLang, then one qualified by propTwoLang, then the plain name,
 * and the first that exists wins. If none exists, the thrown exception is caught inside
 * getLocalizeFilePath, its message goes to the console and null is returned, so the constructor
 * passes null on.
 */
using System;
using System.IO;
using System.Reflection;
using NorreRa.Initialize;

namespace NorreRa.Localize
{
    public class LiteralLocalizer : AbStrLocalizer
    {
        private string locFileName = XmlParam.a.jr();
        /// <summary>
        /// リテラルファイルをLocalizeId設定済みの状態でインスタンスを生成する。
        /// </summary>
        public LiteralLocalizer()
        {
            // getLang runs first, because the lookup below reads propLang and propTwoLang.
            getLang();
            string locFilePath = getLocalizeFilePath();
            this.setLocalizeID(locFilePath);
        }

        /// <summary>
        /// リテラル文字列定義ファイルのパスを取得する。
        /// 言語情報（PCの地域言語情報）に対応するファイル、第2言語のファイル、言語指定なしのファイルの順に探す。
        /// </summary>
        /// <returns>リテラルファイルのパス（見つからない場合null）</returns>
        protected override string getLocalizeFilePath()
        {
            string retOut = null;
            string locAssemPath = getLocalizeFolderPath();
            string locTextPath = null;
            string locLangPath = null;
            string locWestPath = null;
            string thrMessage = null;
            try
            {
                // Shared stem for both language-qualified names; the next step puts the language
                // code between two configured pieces.
                locTextPath = locAssemPath + XmlParam.a.fn() + locFileName;

                locLangPath = locTextPath + XmlParam.a.fo() + propLang + XmlParam.a.fp();
                //0012997対応 <
                //0012003 第2言語でのリテラル表示対応<<
                //ローカライズファイル存在判定
                if (File.Exists(locLangPath) == false)
                {
                    //第2言語ファイルのファイル名作成
                    locWestPath = locTextPath + XmlParam.a.fo() + propTwoLang + XmlParam.a.fp();

                    if (File.Exists(locWestPath) == false)
                    {
                        //言語指定なしファイルのファイル名作成
                        locWestPath = locAssemPath + XmlParam.a.fn() + locFileName + XmlParam.a.fp();
                        if (File.Exists(locWestPath) == false)
                        {
                            thrMessage = string.Format(XmlParam.a.fq(), MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, XmlParam.a.fr(), locFileName);
                            throw new Exception(thrMessage);
                        }
                    }
                    // Whichever fallback passed its existence check is held in locWestPath, so
                    // both fallbacks end here.
                    locTextPath = locWestPath;
                    //0012003 第2言語でのリテラル表示対応>>
                }
                else
                {
                    locTextPath = locLangPath;
                }
                //0012997対応 >
                retOut = locTextPath;
            }
            catch (Exception thranyEx)
            {
                //0012997対応<<
                Console.WriteLine(XmlParam.a.fs() + thranyEx.Message + XmlParam.a.ft());

                //お約束
                retOut = null;
            }
            // A path is returned only after File.Exists has seen it; otherwise the result is null.
            return retOut;
        }
    }
}
