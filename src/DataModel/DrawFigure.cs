using RenveBex.ExtendType;
using System.Collections.Generic;
using System.Drawing;

namespace RenveBex.DataModel
{
    /// <summary>
    /// 描画する図形の共通情報クラス
    /// </summary>
    abstract class DrawFigure : HistoryItem
    {
        /// <summary>
        /// 基準点を宣言
        /// </summary>
        private DrawCoordinate _base_point;
        /// <summary>
        /// 図形コードを取得するプロパティ
        /// </summary>
        public FigureCode FigureType { get; protected set; }
        /// <summary>
        /// 拡張型_基準点Xを宣言
        /// </summary>
        private XVDouble _base_point_x = new XVDouble(0.0d);
        /// <summary>
        /// 拡張型_基準点Yを宣言
        /// </summary>
        private XVDouble _base_point_y = new XVDouble(0.0d);
        /// <summary>
        /// 基準点を取得、設定するプロパティ
        /// </summary>
        public DrawCoordinate BasePoint
        {
            get { return _base_point; }
            // Copies the coordinates into the existing point rather than replacing the object,
            // because the point wraps the two base fields; a null value throws.
            set { _base_point.Set(value.X, value.Y); }
        }
        /// <summary>
        /// 拡張型_タグを宣言
        /// </summary>
        XVString _tag = new XVString("");
        /// <summary>
        /// タグを取得、設定するプロパティ
        /// </summary>
        public string Tag
        {
            get { return _tag.Get(); }
            set { _tag.Set(value); }
        }
        /// <summary>
        /// データの有効化設定を取得、設定するプロパティ
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// 表示状態を取得、設定するプロパティ
        /// </summary>
        public bool Visible { get; set; }
        /// <summary>
        /// 親データを取得、設定するプロパティ
        /// </summary>
        public DrawFigure Parent { get; set; }
        /// <summary>
        /// 親データかどうかを取得するプロパティ
        /// </summary>
        public bool IsParent { get { return (Parent == null); } }
        /// <summary>
        /// 子データのリストを取得するプロパティ
        /// </summary>
        public List<DrawFigure> Children { get { return _children; } }
        /// <summary>
        /// 線の色を取得、設定するプロパティ
        /// </summary>
        public Color LineColor { get; set; }
        /// <summary>
        /// 子データのリストを宣言
        /// </summary>
        private List<DrawFigure> _children = new List<DrawFigure>();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DrawFigure()
        {
            // FigureCode.None stays until a subclass sets its own code in its constructor.
            FigureType = FigureCode.None;
            Enabled = true;
            Visible = true;
            Parent = null;
            LineColor = Color.Black;
            // The point is built over the same two fields, so BasePoint and the fields always hold
            // the same values.
            _base_point = new DrawCoordinate(_base_point_x, _base_point_y);
        }

        /// <summary>
        /// 子データを追加する
        /// </summary>
        /// <param name="child">追加する子データ</param>
        public void AddChild(DrawFigure child)
        {
            // Adding does not check for duplicates or detach the child from an earlier parent, so
            // a child added twice appears twice in the list.
            _children.Add(child);
            child.Parent = this;
        }

        /// <summary>
        /// 子データを削除する
        /// </summary>
        /// <param name="child">削除する子データ</param>
        /// <returns>成否</returns>
        public bool RemoveChild(DrawFigure child)
        {
            bool ret = _children.Remove(child);
            // The parent is cleared only when the child was actually in the list; a failed removal
            // leaves the child as it was.
            if (ret) { child.Parent = null; }
            return ret;
        }

        /// <summary>
        /// 図形を作る
        /// </summary>
        /// <returns>成否</returns>
        public virtual bool Make() { return false; }

        /// <summary>
        /// 図形を移動する
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>成否</returns>
        public virtual bool Move(double x, double y) { return false; }

        /// <summary>
        /// 図形を回転する
        /// </summary>
        /// <param name="angle">角度</param>
        /// <returns>成否</returns>
        public virtual bool Rotate(double angle) { return false; }

        /// <summary>
        /// 描画型に指定した座標が含まれているか
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>指定した座標が描画型に含まれているか</returns>
        public virtual bool PointIn(double x, double y) { return false; }
        /// <summary>
        /// 角度を変換する
        /// </summary>
        /// <param name="angle">変換する角度</param>
        /// <returns>変換した角度</returns>
        protected double ConvertAngle(double angle)
        {
            // Reverses the direction of rotation, for example 90 becomes 270. An input of 0 gives
            // 360 and negative inputs give values above 360, since there is no wrap.
            return (360.0d - angle);
        }
    }
}
