/*
 * Turns operations into request messages and posts them on a request queue for another part of the
 * program to carry out. Each helper builds one request type from its arguments together with the
 * notice queue, then returns without a result. Any answer has to come back later through that
 * notice queue. Both queues are fixed in the constructor and can only be read by derived classes.
 */
namespace RenveBex.Operation
{
    /// <summary>
    /// 操作クラスの基底
    /// </summary>
    class OperationBase
    {
        // 受信キュー
        protected MessageManager<Request.RequestMessage> RequestQueue
        {
            get;
            private set;
        }

        // 送信キュー
        protected MessageManager<Notice.NoticeMessage> NoticeQueue
        {
            get;
            private set;
        }

        // コンストラクタ
        public OperationBase(MessageManager<Request.RequestMessage> request_queue, MessageManager<Notice.NoticeMessage> notice_queue)
        {
            // The queues are stored, not created, so every operation built on the same pair shares
            // the same channels.
            RequestQueue = request_queue;
            NoticeQueue = notice_queue;
        }

        /// <summary>
        /// リクエストメッセージをデータ表示系に発行
        /// </summary>
        /// <param name="request">リクエストメッセージ</param>
        public void PostRequest(Request.RequestMessage request)
        {
            // Every request helper below goes through this method, which only hands the request to
            // RequestQueue.Post.
            RequestQueue.Post(request);
        }

        //------------------------------------------------
        // データ管理関係
        //------------------------------------------------

        /// <summary>
        /// リクエスト発行
        /// 履歴を確定
        /// </summary>
        /// <param name="image_id">画像ID</param>
        public void DataDecide(uint image_id)
        {
            // The request carries NoticeQueue as its reply channel along with the image ID;
            // nothing is returned from here.
            Request.RMDataDecide request = new Request.RMDataDecide(NoticeQueue, image_id);
            PostRequest(request);
        }

        /// <summary>
        /// リクエスト発行
        /// 履歴を破棄し保存点に戻す
        /// </summary>
        /// <param name="image_id">画像ID</param>
        public void DataReject(uint image_id)
        {
            // Unlike CommandBase.Reject, this request names an image ID.
            Request.RMDataReject request = new Request.RMDataReject(NoticeQueue, image_id);
            PostRequest(request);
        }

        //------------------------------------------------
        // 描画関係
        //------------------------------------------------

        /// <summary>
        /// リクエスト発行
        /// 作画イメージを生成する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        public void ViewRefresh(uint image_id, int view_area_width, int view_area_height)
        {
            // ViewRefresh and ViewRedraw send the same image ID and view size under different
            // request types.
            Request.RMViewRefresh request = new Request.RMViewRefresh(NoticeQueue, image_id, view_area_width, view_area_height);
            PostRequest(request);
        }

        /// <summary>
        /// リクエスト発行
        /// 描き直しの要求
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        public void ViewRedraw(uint image_id, int view_area_width, int view_area_height)
        {
            Request.RMViewRedraw request = new Request.RMViewRedraw(NoticeQueue, image_id, view_area_width, view_area_height);
            PostRequest(request);
        }

        /// <summary>
        /// リクエスト発行
        /// 移動情報を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        /// <param name="x">移動する量X</param>
        /// <param name="y">移動する量Y</param>
        public void ViewMove(uint image_id, int view_area_width, int view_area_height, int x, int y)
        {
            // x and y are move amounts rather than positions, the same as in CmdView.Move; the
            // view size travels with them.
            Request.RMViewMove request = new Request.RMViewMove(NoticeQueue, image_id, view_area_width, view_area_height, x, y);
            PostRequest(request);
        }

        /// <summary>
        /// リクエスト発行
        /// 倍率情報をレベルで指定して拡大縮小を設定する
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        /// <param name="level">変更レベル</param>
        public void ViewZoom(uint image_id, int view_area_width, int view_area_height, int level)
        {
            // level is a count of steps on the zoom ladder in CmdView.Zoom; negative values step
            // toward smaller scales.
            Request.RMViewZoom request = new Request.RMViewZoom(NoticeQueue, image_id, view_area_width, view_area_height, level);
            PostRequest(request);
        }

        /// <summary>
        /// リクエスト発行
        /// 倍率と原点座標を適正値に補正
        /// </summary>
        /// <param name="image_id">画像ID</param>
        /// <param name="view_area_width">描画エリアのClientSize.Width</param>
        /// <param name="view_area_height">描画エリアのClientSize.Height</param>
        public void ViewFit(uint image_id, int view_area_width, int view_area_height)
        {
            Request.RMViewFit request = new Request.RMViewFit(NoticeQueue, image_id, view_area_width, view_area_height);
            PostRequest(request);
        }
    }
}
