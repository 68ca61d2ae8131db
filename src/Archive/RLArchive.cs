/// <summary>
/// RLアーカイブ関連処理クラス
/// </summary>
/// <remarks>
/// RLARPの圧縮・解凍を行うクラス　
/// </remarks>
using System;
using System.IO;
using NorreRa.EllerenExcept;
using NorreRa.XmlParam;

using java.io;
using java.util;
using java.util.zip;

namespace NorreRa.Archive
{
	/// <summary>
	/// Holds no fields; all work is in the static methods, so an instance from the empty
	/// constructor adds nothing.
	/// </summary>
	public class RLArchive
	{
		#region パブリックメソッド

		/// <summary>
		/// RLArchive(コンストラクタ)
		/// </summary>
		/// <remarks> RLArchiveクラスのコンストラクタ
		/// </remarks>
		public RLArchive()
		{
		}

		/// <summary>
		/// UnCompress_rlarp
		/// </summary>
		/// <remarks> RLARPを解凍する関数　解凍したファイル名を返さない
		/// </remarks>
		/// <param name="rlarpFile">解凍するRLARPのファイル名</param>
		/// <param name="saveFolder">解凍したファイルの保存先フォルダ</param>
		/// <returns>結果(true:成功/false:失敗)</returns>
		public static bool UnCompress_rlarp(
			string rlarpFile,
			string saveFolder)
		{
			// Receives the last extracted file name, which this overload discards.
			string unCompressName = null;

			// 解凍処理を呼ぶ
			return UnCompress_rlarp(rlarpFile, saveFolder, ref unCompressName);
		}

		/// <summary>
		/// UnCompress_rlarp
		/// </summary>
		/// <remarks> RLARPを解凍する関数　最後に解凍したファイル名を返す
		/// </remarks>
		/// <param name="rlarpFile">解凍するRLARPのファイル名</param>
		/// <param name="saveFolder">解凍したファイルの保存先フォルダ</param>
		/// <param name="unCompressName">最後に解凍したファイルのファイル名</param>
		/// <returns>結果(true:成功/false:失敗)</returns>
		public static bool UnCompress_rlarp(
			string rlarpFile,
			string saveFolder,
			ref string unCompressName)
		{
			// Set to true only after every entry is handled; any caught exception leaves it false,
			// so callers get false instead of an exception.
			bool res = false;						//正常終了「true」/異常終了「false」
			FileInputStream iFS = null;				//入力ストリーム
			ZipInputStream zIS = null;				//入力ストリーム(ZIP)
			FileOutputStream oFS = null;			//出力ストリーム
			// Keeps its value across entries, so after the loop it names the last file entry; an
			// archive with no file entries leaves it null while the result is still true.
			string getFileName = null;				//取得ファイル名
			string getFolderName = null;			//取得フォルダ名

			// Built before the try so start and end logging and the general catch can all use it;
			// its message is looked up from the two extraction message IDs.
			EllerenException oMiex = new EllerenException(XmlPath.ReadEllerenMesg(MESID.MSID_RlArchive_UnComp_rlarp, MESID.SMSID_RlArchive_UnComp_rlarp1));

			try
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_START);

				//解凍するファイルの入力ストリーム取得
				iFS = new FileInputStream(rlarpFile);
				//圧縮解除ファイルの入力ストリーム取得
				zIS = new ZipInputStream(iFS);

				//ZIP解凍処理
				ZipEntry entry;
				// Directory entries are skipped; the folders each file needs are created from its
				// own entry path, so empty folders in the archive are not recreated.
				while ((entry = zIS.getNextEntry()) != null)
				{
					//取得した中身がディレクトリ以外の場合
					if (!entry.isDirectory())
					{
						//ファイル名を取得
						getFileName = Path.GetFileName(entry.getName());
						//フォルダ名を取得
						getFolderName = Path.GetDirectoryName(entry.getName());

						//解凍保存先
						string saveDir = Path.Combine(saveFolder, getFolderName);

						//保存先ファイル
						string outFile = Path.Combine(saveDir, getFileName);

						//保存先が保存先フォルダ内にあることを確認
						if (!isInsideFolder(saveFolder, outFile))
						{
							// Stops the whole extraction with the entry name as the message,
							// reported by the general catch; files written before it stay.
							// Example: saveFolder C:\out and entry ../a.txt give C:\out\..\a.txt,
							// which resolves to C:\a.txt and fails the check.
							throw new System.IO.IOException(entry.getName());
						}

						//保存先フォルダを作成
						Directory.CreateDirectory(saveDir);

						//ファイル書き込みストリーム
						oFS = new FileOutputStream(outFile);

						//実際のファイル内容の読み込み
						sbyte[] buf = new sbyte[8192];
						int len;
						// read returns -1 at the end of the current entry, not of the archive, so
						// this loop copies exactly one entry.
						while ((len = zIS.read(buf, 0, buf.Length)) > 0)
						{
							//ファイルに書き込み
							oFS.write(buf, 0, len);
						}

						//ファイルを閉じる
						oFS.close();
						// Cleared so the finally block does not close it again; if a write throws
						// first, the still-set reference lets finally close it.
						oFS = null;
					}
				}

				//最後に解凍したファイル名を引数に渡す
				unCompressName = getFileName;

				//戻り値に正常終了を設定
				res = true;
			}
			catch (EllerenException e)
			{
				// EllerenException already carries its output mode, so it reports itself rather than
				// going through oMiex.
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				oMiex.SetParameter(e.Message);
				// Shows the error with the exception message as its parameter; res stays false.
				oMiex.NtErrOutWithDialog();
			}
			finally
			{
				// ストリームの解放処理
				if (oFS != null)
				{
					oFS.close();
				}
				if (zIS != null)
				{
					zIS.close();
				}
				if (iFS != null)
				{
					iFS.close();
				}
				// Runs on success and failure alike, so each call logs a start and an end.
				oMiex.NtLogOut(1, MSG_DEF.STR_END);
			}
			return res;
		}

		/// <summary>
		/// Compress_rlarp
		/// </summary>
		/// <remarks> RLARPを圧縮する関数
		/// </remarks>
		/// <param name="rlarpFile">圧縮ファイル名</param>
		/// <param name="compressFolder">圧縮フォルダ名</param>
		/// <returns>結果(true:成功/false:失敗)</returns>
		public static bool Compress_rlarp(
			string rlarpFile,
			string compressFolder)
		{
			bool res = false;					//正常終了「true」/異常終了「false」
			// Built from compressFolder plus a configured suffix and used as the base URI, so each
			// entry name becomes a path relative to the folder. Uri accepts only absolute paths,
			// so a relative compressFolder makes the Uri constructor throw and the method return
			// false.
			string relativeToPath = null;		//呼び出し元のパス

			FileOutputStream oFS = null;		//出力ストリーム
			ZipOutputStream zOS = null;			//出力ストリーム(ZIP)

			FileInputStream iFS = null;			//入力ストリーム

			EllerenException oMiex = new EllerenException(XmlPath.ReadEllerenMesg(MESID.MSID_RlArchive_Comp_rlarp, MESID.SMSID_RlArchive_Comp_rlarp1));

			try
			{
				oMiex.NtLogOut(1, MSG_DEF.STR_START);

				//Searchパターンで指定したフォルダ内全てのファイルを取得
				string[] fileList = Directory.GetFiles(compressFolder, XmlPath.ReadXmlInfo("IP_11030213"), SearchOption.AllDirectories);

				//圧縮ファイル名の出力ストリーム取得
				oFS = new FileOutputStream(rlarpFile);

				//圧縮ファイル名のZIP出力ストリーム取得
				zOS = new ZipOutputStream(oFS);

				//文字列の結合(呼び出し元のパスを作成)
				relativeToPath = compressFolder + XmlPath.ReadXmlInfo("IP_11030214");

				//フォルダ内全てのファイル数ループ
				foreach (string fileName in fileList)
				{
					//呼び出し元パス保持
					Uri relativeTo = new Uri(relativeToPath);
					//実際のファイルパス保持
					Uri uri = new Uri(fileName);

					//呼び出し元のフォルダからの相対パス取得
					string path = Uri.UnescapeDataString(relativeTo.MakeRelativeUri(uri).ToString());

					//区切り文字の置換
					path = path.Replace(XmlPath.ReadXmlInfo("IP_11030214"), XmlPath.ReadXmlInfo("IP_11030215"));

					//ZIPの作成を行う
					ZipEntry entry = new ZipEntry(path);

					//圧縮方式を設定
					entry.setMethod(ZipEntry.DEFLATED);

					//圧縮ファイルのZIPファイルの中に格納
					zOS.putNextEntry(entry);

					//実際のファイルのパスから読み込み
					iFS = new FileInputStream(fileName);

					//実際のファイル内容の読み込み
					sbyte[] buf = new sbyte[8192];
					int len;
					while ((len = iFS.read(buf, 0, buf.Length)) > 0)
					{
						//圧縮ファイルのZIPファイルに書き出し
						zOS.write(buf, 0, len);
					}

					//ファイルを閉じる
					iFS.close();
					iFS = null;

					//格納終了
					zOS.closeEntry();
				}

				//戻り値に正常終了を設定
				res = true;
			}
			catch (EllerenException e)
			{
				e.NtOutwithMode();
			}
			catch (Exception e)
			{
				oMiex.SetParameter(e.Message);
				oMiex.NtErrOutWithDialog();
			}
			finally
			{
				// ストリームの解放処理
				if (iFS != null)
				{
					iFS.close();
				}
				if (zOS != null)
				{
					// Closing the ZIP stream writes the archive's trailing directory before oFS is
					// closed; after a failure partway, the partly written rlarpFile is left on
					// disk.
					zOS.close();
				}
				if (oFS != null)
				{
					oFS.close();
				}
				oMiex.NtLogOut(1, MSG_DEF.STR_END);
			}
			return res;
		}
		#endregion

		#region プライベートメソッド

		/// <summary>
		/// isInsideFolder
		/// </summary>
		/// <remarks> 指定パスがフォルダ内にあるかを確認する
		/// </remarks>
		/// <param name="baseFolder">フォルダ</param>
		/// <param name="target">確認するパス</param>
		/// <returns>結果(true:フォルダ内/false:フォルダ外)</returns>
		private static bool isInsideFolder(string baseFolder, string target)
		{
			// An empty base is treated as the current directory.
			string basePath = Path.GetFullPath(baseFolder.Length == 0 ? "." : baseFolder);
			// The trailing separator stops a sibling such as C:\outside\x from matching the base
			// C:\out.
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath = basePath + Path.DirectorySeparatorChar;
			}
			string fullTarget = Path.GetFullPath(target);
			// Case is ignored to match Windows path comparison; GetFullPath has already resolved
			// .. segments in both paths.
			return fullTarget.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}
		#endregion

	}
}
