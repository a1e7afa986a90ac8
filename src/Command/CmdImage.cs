/*
 * Applies image-level edits to the data model and renders bitmaps from per-image draw engines. The
 * edits are creating the first or another blank image, removing, renaming, changing the duplicate
 * count and changing the output order. The editing methods record a history snapshot of what they
 * are about to change, but only while that object's IsUpdated is false. They then make the change
 * and finish with Decide, or with Reject when the target is missing or creation fails. DrawEngins
 * maps each image ID to the engine built for it in AddBlankImage, and the bitmap methods look
 * engines up there by the same ID. CreateBitmapImages renders several images on pool threads and
 * polls them, reporting progress through a ref counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Threading;

namespace RenveBex.Command
{
    /// <summary>
    /// 画像パッケージの操作コマンドクラスです。
    /// </summary>
    class CmdImage : CommandBase
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="data_manager">データ管理オブジェクトです。</param>
        /// <param name="draw_engines">描画エンジンです。</param>
        public CmdImage(DataModel.DataManager data_manager, Dictionary<uint, DrawSystem.DrawEngine> draw_engines)
        {
            DM = data_manager;
            DrawEngins = draw_engines;
        }

        /// <summary>
        /// 指定のサイズの画像を作成します。
        /// </summary>
        /// <param name="draw_area_width">画像の横幅です。</param>
        /// <param name="draw_area_height">画像の高さです。</param>
        /// <param name="dpi_x">水平ズームの倍率を計算するためのdpi値です。</param>
        /// <param name="dpi_y">垂直ズームの倍率を計算するためのdpi値です。</param>
        /// <param name="image_info">ビューを作成するための必要な情報を返します。</param>
        /// <returns>処理結果を返します。</returns>
        public bool New(int draw_area_width, int draw_area_height, float dpi_x, float dpi_y, out Notice.ImageDataInfo[] image_info)
        {
            // 環境設定の初期化
            DM.DataSet.EnvAnimation.DefaultSetting();
            // The environment settings are reset and the data set is initialized before Add runs,
            // so the blank image is created against a fresh state rather than the previous
            // document's.
            DM.DataSet.EnvPov.DefaultSetting();

            // データセットの初期化
            DM.Initialize();
            ClearDrawEngins();

            // 新しく画像データを作成する
            bool retvalue = Add(draw_area_width, draw_area_height, dpi_x, dpi_y, out image_info);

            // Historyは初期化
            DM.ClearHistory();

            // ClearHistory is called after Add, so it also covers the snapshots Add just recorded.
            // The return value is Add's result, true only when a blank image was created.
            return retvalue;
        }

        /// <summary>
        /// 指定のサイズの画像を作成します。
        /// </summary>
        /// <param name="draw_area_width">画像の横幅です。</param>
        /// <param name="draw_area_height">画像の高さです。</param>
        /// <param name="dpi_x">水平ズームの倍率を計算するためのdpi値です。</param>
        /// <param name="dpi_y">垂直ズームの倍率を計算するためのdpi値です。</param>
        /// <param name="image_info">ビューを作成するための必要な情報を返します。</param>
        /// <returns>処理結果を返します。</returns>
        public bool Add(int draw_area_width, int draw_area_height, float dpi_x, float dpi_y, out Notice.ImageDataInfo[] image_info)
        {
            // 履歴情報の登録
            if (!(DM.DataSet.ImageDatas.IsUpdated))
            {
                // A copy of the image collection is taken before AddBlankImage changes it, and
                // only while IsUpdated is false. Repeated edits while it is true add no further
                // snapshots.
                DataModel.ItemManager<DataModel.ImagePackage> manager = new DataModel.ItemManager<DataModel.ImagePackage>(DM.DataSet.ImageDatas);
                DM.AddHistory(manager);
            }
            if (!(DM.DataSet.EnvAnimation.IsUpdated))
            {
                // The animation settings follow the same rule, because AddBlankImage changes them
                // by appending the new ID to the image list.
                DataModel.SettingAnimation set_ani = new DataModel.SettingAnimation(DM.DataSet.EnvAnimation);
                DM.AddHistory(set_ani);
            }

            // 新しく画像データを作成する
            image_info = AddBlankImage(draw_area_width, draw_area_height, dpi_x, dpi_y);

            // AddBlankImage returns at most one entry, and an empty array covers the entry limit,
            // a missing package and any exception alike. On success Decide gets the new ImageID,
            // whereas the other edits here pass uint.MaxValue.
            if (image_info.Length > 0)
            {
                // 正常終了(新しく作成したImageIDで確定)
                Decide(image_info[0].ImageID);
            }
            else
            {
                // エラー終了
                Reject();
            }

            return image_info.Length > 0;
        }

        /// <summary>
        /// 指定のImageIDの画像を削除します。
        /// </summary>
        /// <param name="image_id">指定のイメージIDを設定します。</param>
        /// <returns>処理結果を返します。</returns>
        public bool Remove(uint image_id)
        {
            // 画像パッケージ履歴の情報の登録
            if (!(DM.DataSet.ImageDatas.IsUpdated))
            {
                // Both the collection and the animation settings are snapshotted, because removal
                // changes both: the package's flag and the image sequence.
                DataModel.ItemManager<DataModel.ImagePackage> manager = new DataModel.ItemManager<DataModel.ImagePackage>(DM.DataSet.ImageDatas);
                DM.AddHistory(manager);
            }
            if (!(DM.DataSet.EnvAnimation.IsUpdated))
            {
                DataModel.SettingAnimation set_ani = new DataModel.SettingAnimation(DM.DataSet.EnvAnimation);
                DM.AddHistory(set_ani);
            }

            // 指定 ImageID の画像を削除する
            DataModel.ImagePackage image_package = DM.DataSet.ImageDatas[image_id];
            // The package is only flagged with IsRemoved and stays in ImageDatas, while its ID is
            // dropped from the animation settings so it leaves the output order. A null lookup
            // result leads to Reject and a false return.
            if (image_package != null)
            {
                // 画像パッケージの削除
                image_package.IsRemoved = true;

                // アニメーション設定から除外
                DM.DataSet.EnvAnimation.RemoveImage(image_id);

                // 正常終了
                Decide(uint.MaxValue);
            }
            else
            {
                // エラー終了
                Reject();
            }

            return image_package != null;
        }

        /// <summary>
        /// 指定の画像IDの画像名を変更します。
        /// </summary>
        /// <param name="image_id">指定の画像IDを設定します。</param>
        /// <param name="image_name">指定の画像名を設定します。</param>
        /// <returns>処理結果を返します。</returns>
        public bool Rename(uint image_id, string image_name)
        {
            DataModel.ImagePackage image_package = DM.DataSet.ImageDatas[image_id];
            if (image_package != null)
            {
                // 履歴情報の登録
                if (!(image_package.IsUpdated))
                {
                    // A rename snapshots only this one package, through its copy constructor,
                    // before Name changes, and only while that package's IsUpdated is false.
                    DataModel.ImagePackage package = new DataModel.ImagePackage(image_package);
                    DM.AddHistory(package);
                }

                // 情報の変更
                image_package.Name = image_name;

                // 正常終了
                Decide(uint.MaxValue);
            }
            else
            {
                // エラー終了
                Reject();
            }

            return image_package != null;
        }

        /// <summary>
        /// 指定の画像IDの画像のテキスト出力結果の重複描画回数を変更します。
        /// </summary>
        /// <param name="image_id">指定の画像IDを設定します。</param>
        /// <param name="duplicate_count">指定の重複描画回数を設定します。</param>
        /// <returns>処理結果を返します。</returns>
        public bool ChangeDuplicateCount(uint image_id, int duplicate_count)
        {
            DataModel.ImagePackage image_package = DM.DataSet.ImageDatas[image_id];
            if (image_package != null)
            {
                // 履歴情報の登録
                if (!(image_package.IsUpdated))
                {
                    // This follows the same pattern as Rename. The new duplicate_count is stored
                    // exactly as given, with no range check in this method.
                    DataModel.ImagePackage package = new DataModel.ImagePackage(image_package);
                    DM.AddHistory(package);
                }

                // 情報の変更
                image_package.DuplicateCount = duplicate_count;

                // 正常終了
                Decide(uint.MaxValue);
            }
            else
            {
                // エラー終了
                Reject();
            }

            return image_package != null;
        }

        /// <summary>
        /// 画像出力順を変更します。
        /// </summary>
        /// <param name="sequence">指定の出力順を設定します。</param>
        public void ChangeSequence(uint[] sequence)
        {
            // 履歴情報の登録
            if (!(DM.DataSet.EnvAnimation.IsUpdated))
            {
                // ChangeSequence has no failure path. The array is stored as given, is not checked
                // against existing image IDs here, and the change is always decided.
                DataModel.SettingAnimation setting_animation =
                    new RenveBex.DataModel.SettingAnimation(DM.DataSet.EnvAnimation);
                DM.AddHistory(setting_animation);
            }

            // 画像出力順の変更
            DM.DataSet.EnvAnimation.ImageSequence = sequence;

            // 変更の確定
            Decide(uint.MaxValue);
        }
        /// <summary>
        /// 指定の描画エンジンからビットマップ画像を作成します。
        /// </summary>
        /// <param name="image_id">描画エンジンのIDを指定します。</param>
        /// <returns>作成されたビットマップ画像を返します。</returns>
        public Image CreateBitmapImage(uint image_id, int width, int height, int margin)
        {
            // The engine is looked up in DrawEngins by image ID, so an ID without an engine throws
            // from the lookup. When this runs from the pool, CreateBitmapImageCallBack catches
            // that exception.
            return DrawEngins[image_id].MakePixelBitmap(width, height, margin);
        }

        /// <summary>
        /// Renders each requested image in its own thread-pool work item and blocks the caller
        /// until all finish, returning bitmaps in the same order as image_id. It polls every 100
        /// ms, and each pass recounts the completed items from scratch and writes the start value
        /// plus that count into progress_value. Because progress_value is a ref parameter, each
        /// write lands directly in the caller's variable while this method blocks. Example: with 10
        /// on entry and 4 ids, three finished give 13 and all four give 14. An empty array skips
        /// the loop and returns an empty array.
        /// </summary>
        public Image[] CreateBitmapImages(uint[] image_id, int width, int height, int margin, ref int progress_value)
        {
            // スレッドの作成とIDを割り当て
            TPCreateBitmapImage[] tp = new TPCreateBitmapImage[image_id.Length];
            for (int id = 0; id < image_id.Length; id++)
            {
                // Each work item gets its own TPCreateBitmapImage, which carries the inputs in and
                // the bitmap and completion flag back out.
                tp[id] = new TPCreateBitmapImage(image_id[id], width, height, margin);

                // ビットマップ画像作成
                ThreadPool.QueueUserWorkItem(new WaitCallback(CreateBitmapImageCallBack), tp[id]);
            }

            Image[] image = new Image[image_id.Length];

            // スレッドの終了を待つ
            int start_progress_value = progress_value;
            int wait_count = 0;
            while (wait_count < image_id.Length)
            {
                // The sleep comes before the check, so the method waits at least one 100 ms pass
                // even when every item finishes at once.
                Thread.Sleep(100);
                wait_count = 0;
                for (int id = 0; id < image_id.Length; id++)
                {
                    // Completed entries are read again on every pass, so wait_count is a fresh
                    // total each time rather than a running sum.
                    if (tp[id].IsCompleted)
                    {
                        // 作成された画像の取得
                        image[id] = tp[id].BitmapImage;
                        wait_count++;
                    }
                }
                // プログレスバーの値更新
                progress_value = start_progress_value + wait_count;
            }

            return image;
        }

        /// <summary>
        /// Runs on a pool thread. IsCompleted is set only after BitmapImage is assigned, so the
        /// poller never reads a completed entry without its image. An image that cannot be made
        /// stays null and still counts as completed, so the poller does not wait for it forever.
        /// </summary>
        private void CreateBitmapImageCallBack(object param)
        {
            TPCreateBitmapImage tp = (TPCreateBitmapImage)param;

            try
            {
                // This calls the same CreateBitmapImage used for single images, so different
                // engines render at the same time on separate pool threads.
                tp.BitmapImage = CreateBitmapImage(tp.ImageID, tp.Width, tp.Height, tp.Margin);
            }
            catch (Exception)
            {
            }
            tp.IsCompleted = true;
        }

        #region Private method
        /// <summary>
        /// 指定のサイズの画像を作成します。
        /// </summary>
        /// <param name="draw_area_width">画像の横幅です。</param>
        /// <param name="draw_area_height">画像の高さです。</param>
        /// <param name="dpi_x">水平ズームの倍率を計算するためのdpi値です。</param>
        /// <param name="dpi_y">垂直ズームの倍率を計算するためのdpi値です。</param>
        /// <returns>ビューを作成するための必要な情報を返します。</returns>
        private Notice.ImageDataInfo[] AddBlankImage(int draw_area_width, int draw_area_height, float dpi_x, float dpi_y)
        {
            List<Notice.ImageDataInfo> image_data_info = new List<Notice.ImageDataInfo>();
            try
            {
                // The count comes from the animation settings while the limit is
                // SettingPov.IMAGE_ENTRY_MAX. At the limit nothing is created and an empty array
                // is returned.
                if (DM.DataSet.EnvAnimation.ImageCount < DataModel.SettingPov.IMAGE_ENTRY_MAX)
                {
                    // IDの作成
                    uint image_id = DM.AddImageData();

                    // AddImageData returns the new ID, and the package is then fetched back by
                    // that ID.
                    DataModel.ImagePackage image_package = DM.DataSet.ImageDatas[image_id];
                    if (image_package != null)
                    {
                        // 描画の作成
                        DefaultSettingDisplay(image_id, draw_area_width, draw_area_height, dpi_x, dpi_y);
                        // Display settings for the new ID are set before the engine is built from
                        // the package. The engine is registered under the same ID that
                        // CreateBitmapImage later uses. A duplicate key makes Dictionary.Add
                        // throw, and the catch below turns that into an empty result.
                        DrawSystem.DrawEngine draw_engine = new DrawSystem.DrawEngine(image_package);
                        draw_engine.Initialize();
                        DrawEngins.Add(image_id, draw_engine);

                        // アニメーションの画像IDリストに登録
                        DM.DataSet.EnvAnimation.AddImage(image_id);

                        // 戻り値作成
                        image_data_info.Add(new Notice.ImageDataInfo(image_id, image_package.Name, new DrawImageBuffer(draw_engine.DrawImageBuffer),
                            new DrawGuidFigure(DrawGuidFigure)));
                    }
                }
            }
            catch (Exception)
            {
                // 失敗時は空白画像は作成しない
                image_data_info.Clear();
            }

            return image_data_info.ToArray();
        }
        #endregion
    }
}
