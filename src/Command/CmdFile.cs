/*
 * Moves the animation's image data between the shared data model and three file forms: the
 * block-structured data file (Load/Save), a packed binary file, and CSV with a ".dup" side file of
 * duplicate counts. For export, PixelToBinary packs each pixel row into three code bytes per
 * control chip. For import, BinaryToPixel unpacks those bytes and AddPixelImage cuts the pixels
 * into new images, each with its own DrawEngine, and adds them to the animation. Every public
 * method clears Descriptions first, turns exceptions into messages there, and returns false on
 * failure. Load and the imports end with Decide, or with Reject when an import yields no image.
 */
namespace RenveBex.Command {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using RenveBex.DataModel;
	using RenveBex.DrawSystem;
	using RenveBex.Notice;
	using RenveBex.FileInterface;

	/// <summary>
	/// ファイル入出力への命令を担当するCmd型クラス
	/// </summary>
	internal class CmdFile : CommandBase {
		// サムネール画像のサイズ
		private const int THUMBNAIL_WIDTH   = 48;
		private const int THUMBNAIL_HEIGHT  = 48;
		private const int THUMBNAIL_MARGIN  = 0;

		// CSV用のデリミタ
		private const char CSV_DLMT = ',';

		// 重複列データ用ファイルの拡張子
		private const string DUP_FILE_EXT  = ".dup";

		// 発生したエラーメッセージのリスト
		public List<string> Descriptions { get; private set; }

		// コンストラクタ
		public CmdFile(DataManager data_manager, Dictionary<uint, DrawEngine> draw_engines) {
			// The engine dictionary is the caller's own object; Load and the imports add one
			// DrawEngine to it under each new image id.
			DM = data_manager;
			DrawEngins = draw_engines;
			Descriptions = new List<string>();
		}

		// アニパブファイルからの読み込み
		public bool Load(string filename, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y, out ImageDataInfo[] image_info) {
			bool ret_code = false;
			image_info = null;
			// Cleared on entry, so after a call Descriptions holds only that call's messages.
			Descriptions.Clear();
			try {
				// ファイル読み込み
				DataFile fi = new DataFile();
				if (fi.Load(filename)) {
					// ヘッダーチェック
					if (fi.Header == null) {
						throw new ApplicationException("ファイルが破損しています。");
					}
					// 設定初期化処理
					DM.DataSet.EnvAnimation.DefaultSetting();
					DM.DataSet.EnvPov.DefaultSetting();

					//アニメーションに適用される画像ＩＤリストの保存（画像ＩＤの復元に使用）
					List<uint> image_ids_in_animation = new List<uint>();

					// 格納されているブロック情報の解析
					// アニメーション
					if (fi.Animation != null) {
						foreach (FIItem fii in fi.Animation.Items) {
							switch (fii.Extension) {
							// "seq" is a comma-separated id list such as "0,1,2"; entries that
							// fail to parse as uint are skipped.
							case "seq":
								// 画像配列
								string spids = fii.GetValueToString();
								string[] pids = spids.Split(',');
								foreach (string one_id in pids) {
									uint id = 0;
									if (uint.TryParse(one_id, out id)) {
										image_ids_in_animation.Add(id);
									}
								}
								break;
							default:
								break;
							}
						}
					}
					// ＰＯＶ
					if (fi.POV != null) {
						foreach (FIItem fii in fi.POV.Items) {
							switch (fii.Extension) {
							case "rct":
								DM.DataSet.EnvPov.RowCount = fii.GetValueToInt();
								break;
							case "cct":
								DM.DataSet.EnvPov.ColumnCount = fii.GetValueToInt();
								break;
							case "rpt":
								DM.DataSet.EnvPov.RowPitch = fii.GetValueToDouble();
								break;
							case "cpt":
								DM.DataSet.EnvPov.ColumnPitch = fii.GetValueToDouble();
								break;
							case "ofs":
								DM.DataSet.EnvPov.Offset = fii.GetValueToDouble();
								break;
							default:
								break;
							}
						}
					}
					DM.Initialize();
					// エンジン群のクリア
					ClearDrawEngins();
					// 画素情報
					{
						// 画像情報リスト
						List<ImageDataInfo> list = new List<ImageDataInfo>();
						// 画像パケットに画素情報を設定
						foreach (FIBlock fib in fi.Images) {
							// Each IMG block gets a fresh id from the data manager, not the id
							// stored in the file; the stored "id" item only decides whether the
							// image joins the animation.
							uint image_id = DM.AddImageData();
							ImagePackage ip = DM.DataSet.ImageDatas[image_id];
							if (ip != null) {
								DefaultSettingDisplay(image_id, draw_area_width, draw_area_height, dpi_x, dpi_y);
								DrawEngine de = new DrawEngine(ip);
								de.Initialize();
								DrawEngins.Add(image_id, de);
								foreach (FIItem fii in fib.Items) {
									// ファイルからデータを取り込む
									switch (fii.Extension) {
									// An image whose stored id is not in the seq list is still
									// created and returned, but is not added to the animation; the
									// continue here acts like break.
									case "id":
										// アニメーションに含まれる画像ＩＤか判定
										if (! image_ids_in_animation.Contains(fii.GetValueToUInt())) {
											continue;       // 含まれていない場合は以下の処理を行わない
										}
										// アニメーションへの追加
										DM.DataSet.EnvAnimation.AddImage(image_id);
										break;
									case "nm":
										ip.Name = fii.GetValueToString();
										break;
									case "dup":
										ip.DuplicateCount = fii.GetValueToInt();
										break;
									case "pxl":
										byte[] pxl = fii.Value;
										// Copies min(pxl.Length, PaintPixels.Count) bytes: 300
										// bytes into 288 pixels copies 288, and shorter data
										// leaves the remaining pixels as they were created.
										for (int index_pxl = 0; index_pxl < pxl.Length; index_pxl++) {
											if (index_pxl >= ip.PaintPixels.Count) {
												break;  // Listの容量を超える場合は以下の処理を行わない
											}
											ip.PaintPixels[index_pxl] = fii.Value[index_pxl];
										}
										break;
									default:
										break;
									}
								}
								list.Add(new ImageDataInfo(image_id, ip.Name, de.DrawImageBuffer, DrawGuidFigure));
							}
						}
						Decide(uint.MaxValue);
						// 戻り値の準備
						ret_code = list.Count > 0;
						image_info = list.ToArray();
					}
				}
				else {
					// On a read failure image_info stays null, and DataFile's own message is
					// reported.
					Descriptions.Add(fi.Description);
				}
			}
			catch (Exception ex) {
				Descriptions.Add(ex.Message);
			}
			return ret_code;
		}

		// アニパブファイルへの保存
		public bool Save(string filename, uint thumbnail_image_id) {
			bool ret_code = false;
			Descriptions.Clear();
			try {
				// 保存用のデータ
				DataFile fi = new DataFile();
				// ヘッダー情報
				fi.Header = new FIBlock("APD");
				fi.Header.Items.Add(new FIItem("ver", "1.00"));
				// サムネールブロック情報
				if (thumbnail_image_id != uint.MaxValue) {
					// 一時ファイルにサムネール画像を作成し、ブロック情報に加工して格納
					string tmp_file = Path.GetTempFileName();
					MakeThumbnailFile(tmp_file, thumbnail_image_id);
					byte[] bmp_data = null;
					// The THM block is added only when the temporary bitmap was read back with at
					// least one byte.
					if (fi.Read(tmp_file, out bmp_data)) {
						if (bmp_data != null && bmp_data.Length > 0) {
							fi.Thumbnail = new FIBlock("THM");
							fi.Thumbnail.Items.Add(new FIItem("bmp", bmp_data));
						}
					}
					// 一時ファイルを削除
					File.Delete(tmp_file);
				}
				// 画像ブロック情報
				uint new_image_id = 0;
				// Images are written in animation sequence order and renumbered 0, 1, 2…; pool
				// images outside the sequence are not saved. Load matches these new ids against
				// the seq item.
				List<uint> list = new List<uint>();
				foreach (uint old_image_id in DM.DataSet.EnvAnimation.ImageSequence) {
					ImagePackage ip = DM.DataSet.ImageDatas[old_image_id];
					{
						FIBlock fib = new FIBlock("IMG");
						fib.Items.Add(new FIItem("id", new_image_id));
						fib.Items.Add(new FIItem("nm", ip.Name));
						fib.Items.Add(new FIItem("dup", ip.DuplicateCount));
						fib.Items.Add(new FIItem("pxl", ip.PaintPixels.ToArray()));
						fi.Images.Add(fib);
						list.Add(new_image_id++);
					}
				}
				// アニメーションブロック情報
				{
					// 画像配列
					if (list.Count > 0) {
						// Three images give the seq string "0,1,2".
						StringBuilder sb = new StringBuilder();
						for (int index = 0; index < list.Count; index++) {
							if (index > 0) {
								sb.Append(',');
							}
							sb.Append(list[index].ToString());
						}
						// With an empty sequence no ANI block is written, so a later Load adds no
						// image to the animation.
						fi.Animation = new FIBlock("ANI");
						fi.Animation.Items.Add(new FIItem("seq", sb.ToString()));
					}
				}
				// ＰＯＶ
				{
					// The POV block is always written, with the same item keys Load reads back.
					fi.POV = new FIBlock("POV");
					fi.POV.Items.Add(new FIItem("rct", DM.DataSet.EnvPov.RowCount));
					fi.POV.Items.Add(new FIItem("cct", DM.DataSet.EnvPov.ColumnCount));
					fi.POV.Items.Add(new FIItem("rpt", DM.DataSet.EnvPov.RowPitch));
					fi.POV.Items.Add(new FIItem("cpt", DM.DataSet.EnvPov.ColumnPitch));
					fi.POV.Items.Add(new FIItem("ofs", DM.DataSet.EnvPov.Offset));
				}
				// ファイルに保存
				ret_code = fi.Save(filename);
				if (!ret_code) {
					Descriptions.Add(fi.Description);
				}
			}
			catch (Exception ex) {
				Descriptions.Add(ex.Message);
			}
			return ret_code;
		}

		// バイナリファイルへの書き出し
		public bool ExportToBin(string filename) {
			bool ret_code = false;
			Descriptions.Clear();
			try {
				// The whole animation is packed, one image after another in sequence order.
				PixelFile px = new PixelFile(PixelToBinary());
				ret_code = px.SaveToBin(filename);
				if (!ret_code) {
					Descriptions.Add(px.Description);
				}
			}
			catch (Exception ex) {
				Descriptions.Add(ex.Message);
			}
			return ret_code;
		}

		// CSVファイルへの書き出し
		public bool ExportToCsv(string filename, Encoding enc, string prefix, string suffix) {
			bool ret_code = false;
			Descriptions.Clear();
			try {
				PixelFile px = new PixelFile(PixelToBinary());
				// The last argument is one packed row's byte count, three code bytes per control
				// chip.
				ret_code = px.SaveToCsv(filename, enc, prefix, suffix, CSV_DLMT, DM.DataSet.EnvPov.ControlChipCount * 3);
				// 重複回数の保存
				if (ret_code) {
					DuplicateFile df = new DuplicateFile(GetDuplicateCountArray());
					ret_code = df.SaveToTxt(Path.ChangeExtension(filename, DUP_FILE_EXT), enc);
					if (!ret_code) {
						Descriptions.Add(df.Description);
					}
				}
				else {
					Descriptions.Add(px.Description);
				}
			}
			catch (Exception ex) {
				Descriptions.Add(ex.Message);
			}
			return ret_code;
		}

		// バイナリからの画像取り込み
		public bool ImportFromBin(string filename, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y, out ImageDataInfo[] image_info) {
			bool ret_code = false;
			image_info = null;
			Descriptions.Clear();
			try {
				PixelFile px = new PixelFile();
				if (px.LoadFromBin(filename)) {
					if (! DM.DataSet.ImageDatas.IsUpdated) {
						// 画像プール情報が初期状態の場合は現在の情報を変更履歴へ追加する
						DM.AddHistory(new ItemManager<ImagePackage>(DM.DataSet.ImageDatas));
					}
					if (! DM.DataSet.EnvAnimation.IsUpdated) {
						// アニメーション情報が初期状態の場合は現在の情報を変更履歴へ追加する
						DM.AddHistory(new SettingAnimation(DM.DataSet.EnvAnimation));
					}
					// The unpacked pixels are cut into consecutive images by AddPixelImage.
					byte[] px_array = BinaryToPixel(px.Binary);
					image_info = AddPixelImage(px_array, draw_area_width, draw_area_height, dpi_x, dpi_y);
					// Reject is called when no image was produced, Decide when at least one was.
					if (image_info.Length > 0) {
						Decide(uint.MaxValue);
					}
					else {
						Reject();
					}
					ret_code = image_info.Length > 0;
				}
				else {
					Descriptions.Add(px.Description);
				}
			}
			catch (Exception ex) {
				Descriptions.Add(ex.Message);
			}
			return ret_code;
		}

		// CSVからの画像取り込み
		public bool ImportFromCsv(string filename, Encoding enc, string prefix, string suffix, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y, out ImageDataInfo[] image_info) {
			bool ret_code = false;
			image_info = null;
			Descriptions.Clear();
			try {
				PixelFile px = new PixelFile();
				if (px.LoadFromCsv(filename, enc, prefix, suffix, CSV_DLMT)) {
					if (!DM.DataSet.ImageDatas.IsUpdated) {
						// 画像プール情報が初期状態の場合は現在の情報を変更履歴へ追加する
						DM.AddHistory(new ItemManager<ImagePackage>(DM.DataSet.ImageDatas));
					}
					if (!DM.DataSet.EnvAnimation.IsUpdated) {
						// アニメーション情報が初期状態の場合は現在の情報を変更履歴へ追加する
						DM.AddHistory(new SettingAnimation(DM.DataSet.EnvAnimation));
					}
					// The new frames follow the current animation sequence, so the .dup counts
					// start at its length before the import.
					int first_frame_index = DM.DataSet.EnvAnimation.ImageCount;
					byte[] px_array = BinaryToPixel(px.Binary);
					image_info = AddPixelImage(px_array, draw_area_width, draw_area_height, dpi_x, dpi_y);
					//同じファイル名＋拡張子".dup"が存在している場合、重複書き回すの情報を置き換え
					string dup_filename = Path.ChangeExtension(filename, DUP_FILE_EXT);
					// The .dup file is optional. A failed read is recorded in Descriptions, but
					// the return value still depends only on the images.
					if (File.Exists(dup_filename)) {
						DuplicateFile dup = new DuplicateFile();
						if (dup.LoadFromTxt(dup_filename, enc)) {
							SetDuplicateCountArray(dup.DuplicateCount, first_frame_index);
						}
						else {
							Descriptions.Add(dup.Description);
						}
					}
					if (image_info.Length > 0) {
						Decide(uint.MaxValue);
					}
					else {
						Reject();
					}
					ret_code = image_info.Length > 0;
				}
				else {
					Descriptions.Add(px.Description);
				}
			}
			catch (Exception ex) {
				Descriptions.Add(ex.Message);
			}
			return ret_code;
		}
		// サムネール用の仮ファイル作成
		private void MakeThumbnailFile(string filename, uint image_id) {
			// Renders a fixed 48x48 bitmap with no margin from the image's engine. An id with no
			// engine makes the dictionary throw, and Save's catch reports it.
			Bitmap bmp = DrawEngins[image_id].MakePixelBitmap(THUMBNAIL_WIDTH, THUMBNAIL_HEIGHT, THUMBNAIL_MARGIN);
			bmp.Save(filename, ImageFormat.Bmp);
			bmp.Dispose();
		}

		// 画像の取り込み
		private ImageDataInfo[] AddPixelImage(byte[] pixels, int draw_area_width, int draw_area_height, float dpi_x, float dpi_y) {
			List<ImageDataInfo> list = new List<ImageDataInfo>();
			try {
				// Each image takes ColumnCount*RowCount pixels; with 3 columns and 4 rows, 24
				// pixels make two images.
				int image_size = DM.DataSet.EnvPov.ColumnCount * DM.DataSet.EnvPov.RowCount;
				// index advances only inside the inner loop. Adding stops when the pixels run out
				// or the animation reaches IMAGE_ENTRY_MAX, and any pixels left over are dropped.
				for (int index = 0; index < pixels.Length && DM.DataSet.EnvAnimation.ImageCount < SettingPov.IMAGE_ENTRY_MAX; ) {
					uint new_image_id = DM.AddImageData();
					ImagePackage ip = DM.DataSet.ImageDatas[new_image_id];
					if (ip != null) {
						DefaultSettingDisplay(new_image_id, draw_area_width, draw_area_height, dpi_x, dpi_y);
						DrawEngine de = new DrawEngine(ip);
						de.Initialize();
						DrawEngins.Add(new_image_id, de);
						for (int index_image = 0; index_image < image_size; index_image++) {
							// If PaintPixels is shorter than image_size, the unread rest of this
							// slice becomes the start of the next image.
							if (index_image >= ip.PaintPixels.Count) {
								break;
							}
							ip.PaintPixels[index_image] = pixels[index++];
						}
						// 画像の登録
						DM.DataSet.EnvAnimation.AddImage(new_image_id);
						list.Add(new ImageDataInfo(new_image_id, ip.Name, de.DrawImageBuffer, DrawGuidFigure));
					}
				}
			}
			catch (Exception ex) {
				// Data that ends partway through an image makes pixels[index++] throw. The list is
				// then emptied, so the caller sees no images and calls Reject.
				list.Clear();
				Descriptions.Add(ex.Message);
			}
			return list.ToArray();
		}

		// バイナリからピクセルへの変換
		private byte[] BinaryToPixel(byte[] binary) {
			List<byte> pixels = new List<byte>();
			try {
				Stack<byte> stack = new Stack<byte>(DM.DataSet.EnvPov.ColumnCount);
				// Reads rows of ControlChipCount*3 bytes. Each chip is stored as center, right,
				// left code bytes, and each bit is one pixel, read from the most significant bit
				// down; with 2 chips a 6-byte row gives 16 pixels.
				for (int index_binary = 0; index_binary < binary.Length; ) {
					stack.Clear();
					// 水平1行分の処理
					for (int index_chip = 0; index_chip < DM.DataSet.EnvPov.ControlChipCount; index_chip++) {
						// A trailing partial row throws here; the catch keeps the complete rows
						// already added.
						byte center_code = binary[index_binary++];
						byte right_code = binary[index_binary++];
						byte left_code = binary[index_binary++];
						// コードをピクセルに変換
						for (byte bit = 128; bit > 0; bit >>= 1) {
							byte pixel = 0;
							if ((left_code & bit) > 0) {
								pixel |= PixelBrightness.Left;
							}
							if ((right_code & bit) > 0) {
								pixel |= PixelBrightness.Right;
							}
							if ((center_code & bit) > 0) {
								pixel |= PixelBrightness.Center;
							}
							stack.Push(pixel);
						}
					}
					// The stack yields the last pushed pixel first, reversing the row. This undoes
					// PixelToBinary's reversal, so pixel 0 of the row comes from bit value 1 of
					// the row's last chip triple.
					pixels.AddRange(stack);
				}
			}
			catch (Exception ex) {
				Descriptions.Add(ex.Message);
			}
			return pixels.ToArray();
		}

		// ピクセルからバイナリへの変換
		private byte[] PixelToBinary() {
			// Bytes per packed row, e.g. 2 chips give 6 bytes for 16 pixels.
			int row_bytes = DM.DataSet.EnvPov.ControlChipCount * 3;
			List<byte> list = new List<byte>(row_bytes * DM.DataSet.EnvPov.RowCount * DM.DataSet.EnvAnimation.ImageSequence.Length);
			// バイナリ書き込み用
			Stack<byte> stack_binary = new Stack<byte>(row_bytes);
			foreach (uint image_id in DM.DataSet.EnvAnimation.ImageSequence) {
				ImagePackage ip = DM.DataSet.ImageDatas[image_id];
				// ピクセルからコードに変換
				for (int index_pixel = 0; index_pixel < ip.PaintPixels.Count; ) {
					stack_binary.Clear();
					for (int index_chip = 0; index_chip < DM.DataSet.EnvPov.ControlChipCount; index_chip++) {
						byte center_code = 0;
						byte right_code = 0;
						byte left_code = 0;
						for (byte bit = 1; bit > 0; bit <<= 1) {
							// Each brightness value sets the code bytes named in its case; any
							// other value leaves all three bits clear.
							switch (ip.PaintPixels[index_pixel++]) {
							case PixelBrightness.Left:
								left_code |= bit;
								break;
							case PixelBrightness.Center:
								center_code |= bit;
								break;
							case PixelBrightness.Mix:
								center_code |= bit;
								left_code |= bit;
								break;
							case PixelBrightness.Right:
								right_code |= bit;
								break;
							case PixelBrightness.RightMix:
								right_code |= bit;
								left_code |= bit;
								break;
							case PixelBrightness.RightCenterMix:
								right_code |= bit;
								center_code |= bit;
								break;
							case PixelBrightness.White:
								right_code |= bit;
								center_code |= bit;
								left_code |= bit;
								break;
							default:
								break;
							}
						}
						// Pushed left, right, center, so the enumeration at the next step writes
						// the chips last first, each as center, right, left, which is the order
						// BinaryToPixel reads.
						stack_binary.Push(left_code);
						stack_binary.Push(right_code);
						stack_binary.Push(center_code);
					}
					list.AddRange(stack_binary);
				}
			}
			return list.ToArray();
		}
	}
}
