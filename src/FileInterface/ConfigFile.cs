/*
 * Reads and writes a settings file made of consecutive tagged blocks. Known block types are kept
 * in their own properties, and anything else in the file is collected in Unknown. Save writes the
 * non-null known blocks one after another in a fixed order. Load reads the whole file through the
 * inherited Read, then splits it into blocks, stepping by each block's Size. Both methods record a
 * failure message in Description rather than throwing.
 */
namespace RenveBex.FileInterface {
	using System;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// アニパブの各ソフト専用の設定ファイルを取り扱うクラス
	/// </summary>
	internal class ConfigFile : FIBlockedFile {
		// ブロック型情報の文字列
		public const string BLK_APC  = "APC";		// ファイル全体の情報 ヘッダー
		public const string BLK_GEN  = "GEN";		// アプリケーション・ドキュメント情報
		public const string BLK_MFS  = "MFS";		// メイン画面情報 ヘッダー
		public const string BLK_DRW  = "DRW";		// 描画関連
		public const string BLK_DES  = "DES";		// デザイナー情報
		public const string BLK_VIE  = "VIE";		// ビュワー情報
		public const string BLK_POV  = "POV";		// ＰＯＶ情報にＳＴＯＲＥする
		public const string BLK_CSV  = "CSV";		// ＣＳＶ情報にＳＴＯＲＥする

		// アイテム型情報の文字列
		// ブロック情報共通
		public const string ITM_VER  = "ver";		//カレントリビジョン
		public const string ITM_DOCUMENT = "doc";	//文書フォルダ
		public const string ITM_DATAWRITER = "wrt";	// DataWriterのパス
		// メイン画面
		public const string ITM_LEFT = "lef";       // 左位置
		public const string ITM_TOP  = "top";		// 上位置
		public const string ITM_WIDTH  = "wid";		// 幅
		public const string ITM_HEIGHT = "hei";		// 高さ
		public const string ITM_WINSTATE = "wst";	// ウィンドウ状態
		// 描画関連
		public const string ITM_QUALITY  = "qlt";   // 描画品質
		public const string ITM_RSBC = "rsb";		// 右星２９画面
		public const string ITM_LSBC = "lsb";		// 左星２９画面
		public const string ITM_BLC  = "blc";		// 角部
		public const string ITM_GLC  = "glc";
		public const string ITM_PGC  = "pgc";		// 倍４９点盤
		public const string ITM_RBC  = "rbc";       // 輪線盤
		// デザイナー
		public const string ITM_SIDE  = "sid";      // 右左星盤
		public const string ITM_LAYOUT = "lay";     // レイアウト
		// ビュワー
		public const string ITM_ROWCNT = "rct";     // １配列あたりの列数（３の倍数）
		public const string ITM_COLCNT = "cct";     // 配列数
		public const string ITM_ROWPIT = "rpt";     // １列目の真ん中のマスから次列の真ん中マスまでの距離
		public const string ITM_COLPIT = "cpt";     // １行目の真ん中のマスから次行の真ん中マスまでの距離（行の間隔）
		public const string ITM_OFFSET = "ofs";     // 下行ほど奥にオフセットさせる追加距離
		// CSV出力
		public const string ITM_ENCODE  = "enc";    // エンコード形式
		public const string ITM_PREFIX  = "pfx";    // プレフィックス
		public const string ITM_SUFFIX  = "sfx";    // サフィックス

		// 最新のファイルバージョン
		public const string FILE_VERSION = "1.00";

		// 各ソフトの情報ブロック
		public FIBlock Header     { get; set; }     // アプリケーションの「apd」情報ブロック
		public FIBlock General    { get; set; }     // アプリケーション・ドキュメント情報
		public FIBlock MainForm   { get; set; }     // メインフォーム情報
		public FIBlock Draw       { get; set; }     // 描画関連情報
		public FIBlock Designer   { get; set; }     // アニメーション設計情報
		public FIBlock View       { get; set; }     // アニメーション表示情報（アニパブレイヤ）
		public FIBlock POV        { get; set; }     // ＰＯＶアニメーション情報
		public FIBlock CSV        { get; set; }     // ＣＳＶアニメーション情報

		// コンストラクタ
		public ConfigFile() {
			// 初期化
			Header = null;
			MainForm = null;
			Designer = null;
			View = null;
			POV = null;
		}

		// 設定値ファイルへと保存
		//暗号化無し
		public bool Save(string filename) {
			bool ret_code = false;
			// Running total of bytes written across all blocks.
			int size = 0;
			try {
				using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write)) {
					// カウント数を加算しながらのブロック情報格納
					if (Header != null) {
						byte[] header_data = Header.ToByteArray();
						fs.Write(header_data, 0, header_data.Length);
						size += header_data.Length;
					}
					if (General != null) {
						byte[] general_data = General.ToByteArray();
						fs.Write(general_data, 0, general_data.Length);
						size += general_data.Length;
					}
					if (MainForm != null) {
						byte[] main_form_data = MainForm.ToByteArray();
						fs.Write(main_form_data, 0, main_form_data.Length);
						size += main_form_data.Length;
					}
					if (Draw != null) {
						byte[] draw_data = Draw.ToByteArray();
						fs.Write(draw_data, 0, draw_data.Length);
						size += draw_data.Length;
					}
					if (Designer != null) {
						byte[] designer_data = Designer.ToByteArray();
						fs.Write(designer_data, 0, designer_data.Length);
						size += designer_data.Length;
					}
					if (View != null) {
						byte[] view_data = View.ToByteArray();
						fs.Write(view_data, 0, view_data.Length);
						size += view_data.Length;
					}
					if (POV != null) {
						byte[] pov_data = POV.ToByteArray();
						fs.Write(pov_data, 0, pov_data.Length);
						size += pov_data.Length;
					}
					if (CSV != null) {
						byte[] csv_data = CSV.ToByteArray();
						fs.Write(csv_data, 0, csv_data.Length);
						size += csv_data.Length;
					}
					fs.Close();
					// True only if at least one byte was written; with every block null, the file
					// is still created empty but false is returned.
					ret_code = size > 0;
				}
			}
			catch (Exception ex) {
				Description = ex.Message;
			}
			return ret_code;
		}

		// ファイルから読み込んだ情報をプロパティにセットする
		// ファイル読み込み
		public bool Load(string filename) {
			byte[] ba = null;
			bool ret_code = false;
			try {
				ret_code = Read(filename, out ba);
				if (ret_code) {
					int offset = 0;
					// Each FIBlock is parsed at the current offset, and offset then moves past it
					// by fib.Size, so the blocks must lie back to back to the end of the data.
					while (offset < ba.Length) {
						// 開始位置のブロック情報を作る
						FIBlock fib = new FIBlock(ba, offset);
						// 解析位置を移動
						offset += fib.Size;
						// ブロックにアタイされている拡張子名で判定
						switch (fib.Extension) {
						case BLK_APC:
							if (Header == null) {
								// ヘッダー情報
								this.Header = fib;
								// continue skips the Unknown.Add below, so only the first block of
								// each known type is stored in its property.
								continue;
							}
							// A repeated known block breaks out of the switch and, despite the
							// note, is added to Unknown like an unrecognized one.
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						case BLK_GEN:
							if (General == null) {
								// アプリケーション・ドキュメント情報
								this.General = fib;
								continue;
							}
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						case BLK_MFS:
							if (MainForm == null) {
								// フォーム情報
								this.MainForm = fib;
								continue;
							}
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						case BLK_DRW:
							if (Draw == null) {
								// 描画関連情報
								this.Draw = fib;
								continue;
							}
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						case BLK_DES:
							if (Designer == null) {
								// デザイナー情報
								this.Designer = fib;
								continue;
							}
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						case BLK_VIE:
							if (View == null) {
								// ビュワー情報
								this.View = fib;
								continue;
							}
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						case BLK_POV:
							if (POV == null) {
								// ＰＯＶ情報
								this.POV = fib;
								continue;
							}
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						case BLK_CSV:
							if (CSV == null) {
								// ＣＳＶ情報
								this.CSV = fib;
								continue;
							}
							break;		//　同名のブロックがデータ内に２回以上、書き込まれて来たのなら無視
						default:
							break;
						}
						// 未知の拡張子は格納されている情報とみなし、情報を取り込む
						this.Unknown.Add(fib);
					}
				}
			}
			catch (Exception ex) {
				Description = ex.Message;
				ret_code = false;
			}
			return ret_code;
		}
	}
}
