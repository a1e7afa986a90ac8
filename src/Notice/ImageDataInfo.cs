namespace RenveBex.Notice
{
    /// <summary>
    /// イメージデータ情報
    /// </summary>
    class ImageDataInfo
    {
        /// <summary>
        /// イメージデータのID取得用プロパティ
        /// </summary>
        public uint ImageID { get; private set; }
        /// <summary>
        /// イメージデータの名前取得用プロパティ
        /// </summary>
        public string ImageName { get; private set; }
        /// <summary>
        /// イメージバッファを描画するデリゲートメソッド取得用プロパティ
        /// </summary>
        public DrawImageBuffer DrawImageBufferFunction { get; private set; }
        /// <summary>
        /// UIを描画するデリゲートメソッド取得用プロパティ
        /// </summary>
        public DrawGuidFigure DrawGuidFigureFunction { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="image_id">イメ-ジデータのID</param>
        /// <param name="image_name">イメージデータの名前</param>
        /// <param name="draw_image_buffer_function">イメージバッファを描画するデリゲートメソッド</param>
        /// <param name="draw_guid_figure_function">UIを描画するデリゲートメソッド</param>
        public ImageDataInfo(uint image_id, string image_name,
            DrawImageBuffer draw_image_buffer_function,
            DrawGuidFigure draw_guid_figure_function)
        {
            // The two delegates let a view draw this image's buffer and its guide figures without
            // holding the image data itself.
            ImageID = image_id;
            ImageName = image_name;
            // Either delegate may be null here, since nothing is checked; callers should test
            // before invoking.
            DrawImageBufferFunction = draw_image_buffer_function;
            DrawGuidFigureFunction = draw_guid_figure_function;
        }
    }
}
