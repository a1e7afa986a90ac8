/*
 * Owns the editor's data package together with its undo history and keeps the two in step. The
 * constructor creates empty palette, pixel, image and setting containers. Initialize then builds
 * the palette, guide, base figures and pixel grids from the POV settings, starting from a cleared
 * history. Edits are recorded through AddHistory, and Decide or Reject ends the operation and
 * resets every update flag. Undo and Redo pass the whole DataSet to the history to restore. Pixel
 * figures are built on two thread-pool workers while the caller waits for both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

using RenveBex.DrawSystem;

namespace RenveBex.DataModel {
	/// <summary>
	/// データモデル
	/// </summary>
	class DataManager {
		/// <summary>
		/// 履歴を保持するオブジェクト
		/// </summary>
		private DataHistory History {
			get;
			set;
		}

		public DataPackage DataSet {
			get;
			private set;
		}

		/// <summary>
		/// オブジェクトが保持するデータが更新可能であることを示す値を取得します。
		/// </summary>
		/// <value>
		/// true は、<see cref="Undo"/>メソッドによって
		/// 以前の状態に操作が復元される可能性があることを示します。
		/// 元になる履歴がない場合は、false です。
		/// </value>
		public bool CanUndo {
			get {
				return History.CanUndo;
			}
		}

		/// <summary>
		/// オブジェクトが保持するデータが既に取り消された操作に戻すことができることを示す値を取得します
		/// </summary>
		/// <value>
		/// true は、<see cref="Undo"/>メソッドによって
		/// <see cref="Redo"/>メソッドを呼び出すことによって元に戻されるデータを判断することがあることを示します。
		/// </value>
		public bool CanRedo {
			get {
				return History.CanRedo;
			}
		}

		/// <summary>
		/// 操作履歴が保存時から変化したかのフラグの取得
		/// </summary>
		public bool IsUpdated {
			get {
				return History.IsUpdated;
			}
		}

		#region メソッド

		/// <summary>
		/// 初期化
		/// </summary>
		public DataManager() {
			History = new DataHistory();
			DataSet = new DataPackage();

			DataSet.PaintPalette = new PaintPalette();

			DataSet.DrawCirclePixels = new ItemManager<DrawPixel>( HistoryDataCode.CirclePixelList );
			DataSet.DrawRectPixels = new ItemManager<DrawPixel>( HistoryDataCode.RectPixelList );
			DataSet.ImageDatas = new ItemManager<ImagePackage>( HistoryDataCode.ImageDataList );

			DataSet.EnvDesigner = new SettingDesigner();
			DataSet.EnvPov = new SettingPov();
			DataSet.EnvAnimation = new SettingAnimation();

			// Overrides whatever SettingDesigner's constructor chose, so the sketch layer starts
			// hidden.
			DataSet.EnvDesigner.SketchVisible = false;
		}

		/// <summary>
		/// 管理データの初期化
		/// </summary>
		public void Clear() {
			// The data is emptied first, and then the history is dropped and this state becomes
			// the save point.
			DataSet.Clear();
			ClearHistory();
		}

		/// <summary>
		/// 履歴をクリアします。
		/// </summary>
		public void ClearHistory() {
			History.Clear();
			SetSavePoint();
		}

		/// <summary>
		/// 現在の履歴の位置を保存位置として設定します。
		/// </summary>
		public void SetSavePoint() {
			History.SetSavePoint();
		}

		/// <summary>
		/// 各クラスの初期化
		/// </summary>
		public void Initialize() {
			// The palette is sized from LedType and the guide from EnvPov, so POV settings must be
			// final before this call. The guide and rubber band colours come from the designer
			// settings.
			DataSet.PaintPalette.Initialize( DataSet.EnvPov.LedType );
			DataSet.PixelGuid = new DrawPixelGuid( DataSet.EnvPov );
			DataSet.PixelGuid.LineColor = DataSet.EnvDesigner.PixelGuidColor;
			DataSet.PixelGuid.Visible = false;

			DataSet.RubberBand = new DrawRubberBand();
			DataSet.RubberBand.LineColor = DataSet.EnvDesigner.RubberBandColor;
			DataSet.RubberBand.Visible = false;

			// Main colour is the last palette entry and sub colour the first; for example, a
			// palette of 8 entries gives MainColorIndex 7.
			DataSet.MainColorIndex = (byte)( DataSet.PaintPalette.Count - 1 );
			DataSet.SubColorIndex = 0;
			DataSet.EraserSize = 3;

			DataSet.ImageDatas.Initialize();
			DataSet.DrawCirclePixels.Initialize();
			DataSet.DrawRectPixels.Initialize();

			History.Clear();	//古い履歴があると不整合が発生する為、初期化する
			CreateBaseFigure();
		}

		/// <summary>
		/// 図形の追加を操作履歴に保存します。
		/// <see cref="AddFigure"/>を呼び出した場合は呼び出し不要です
		/// </summary>
		public void AddHistory( HistoryItem item ) {
			History.AddHistory( item );
		}

		/// <summary>
		/// 現在の操作を確定し、操作履歴に保存します。
		/// </summary>
		public void Decide( uint image_id )
		{
			// Commits under the given image id, then clears every update flag so that later
			// changes are detected afresh.
			History.Decide( image_id );
			ResetUpdateAllContents();
		}

		/// <summary>
		/// 現在の操作を破棄します。
		/// </summary>
		public void Reject()
		{
			History.Reject();
			ResetUpdateAllContents();
		}

		/// <summary>
		/// 操作を元に戻します。
		/// </summary>
		public uint Undo() {
			return History.Undo( DataSet );
		}

		/// <summary>
		/// 操作をやり直します。
		/// </summary>
		public uint Redo() {
			return History.Redo( DataSet );
		}

		/// <summary>
		/// このインスタンスが保持するデータを、全て更新されていないものとします
		/// </summary>
		private void ResetUpdateAllContents()
		{
			// Covers both pixel managers, the palette, all three setting objects and each image
			// package. A new updatable member must be added here or its flag survives Decide and
			// Reject.
			DataSet.DrawCirclePixels.ResetUpdate();
			DataSet.DrawRectPixels.ResetUpdate();

			DataSet.PaintPalette.ResetUpdate();

			DataSet.EnvDesigner.ResetUpdate();
			DataSet.EnvPov.ResetUpdate();

			DataSet.EnvAnimation.ResetUpdate();

			foreach (ImagePackage Image in DataSet.ImageDatas)
			{
				Image.ResetUpdateAllImage();
			}
		}

		/// <summary>
		/// Add runs first because the id comes from it; only then can the children take it as
		/// ParentID and the name be formed. For example, id 0 gives "Image(1)". The pixel buffer
		/// uses the current POV grid, which is 256 by 24 with the default settings.
		/// </summary>
		public uint AddImageData() {
			ImagePackage newData = new ImagePackage( DataSet );

			newData.DrawSketch = new ItemManager<DrawFigure>( HistoryDataCode.SketchList );
			newData.PaintPixels = new PaintPixels();
			newData.EnvDisplay = new SettingDisplay();

			uint newId = DataSet.ImageDatas.Add( newData );

			newData.DrawSketch.ParentID = newId;
			newData.PaintPixels.ParentID = newId;
			newData.EnvDisplay.ParentID = newId;

			newData.Name = String.Format( @"Image({0})", newId + 1 );

			newData.PaintPixels.Initialize( DataSet.EnvPov.RowCount, DataSet.EnvPov.ColumnCount );

			return newId;
		}
		public void RemoveImageData(uint id)
		{
			ImagePackage ImageData = DataSet.ImageDatas[id];
			// The package goes into history while it is still in ImageDatas.
			History.AddHistory( ImageData );
			DataSet.ImageDatas.Remove( ImageData );
		}

		/// <summary>
		/// 基本図形を作成します。
		/// </summary>
		private void CreateBaseFigure() {
			// Each base figure takes its colour from the designer settings, is built with Make,
			// stored on DataSet and registered with History.AddFigure.
			DrawBaseLine BaseLine = new DrawBaseLine();
			BaseLine.LineColor = DataSet.EnvDesigner.BaseLineColor;
			BaseLine.Make();
			DataSet.BaseLine = BaseLine;

			History.AddFigure( BaseLine );

			DrawGrid Grid = new DrawGrid();
			Grid.LineColor = DataSet.EnvDesigner.GridColor;
			Grid.Visible = DataSet.EnvDesigner.GridVisible;
			Grid.Make();
			DataSet.Grid = Grid;

			History.AddFigure( Grid );

			DrawPixelBack PixelBack = new DrawPixelBack();
			PixelBack.LineColor = Color.Empty;
			PixelBack.Make();
			DataSet.PixelBack = PixelBack;

			History.AddFigure( PixelBack );

			// The search range is built only after CreatePixels returns, and it does not return
			// until both pixel lists are filled.
			CreatePixels();
			DataSet.MakePixelSearchRange();
		}

		/// <summary>
		/// 基本図形を削除します。
		/// </summary>
		private void DeleteBaseFigure() {
			// Drops the base figures, hands the old pixel managers to history and rebuilds the
			// search range over the new empty lists.
			DataSet.BaseLine = null;
			DataSet.Grid = null;
			DataSet.PixelBack = null;

			DeletePixels();
			DataSet.MakePixelSearchRange();
		}

		private void CreatePixels() {
			// Circle and rectangle pixels are built in parallel. Each worker sets IsCompleted on
			// its own parameter, and this loop polls every 100 ms until both are set.
			ThreadParameter circle = new ThreadParameter();
			ThreadPool.QueueUserWorkItem( new WaitCallback( CreateCirclePixels ), circle );

			ThreadParameter rect = new ThreadParameter();
			ThreadPool.QueueUserWorkItem( new WaitCallback( CreateRectPixels ), rect );

			while( !circle.IsCompleted || !rect.IsCompleted ) {
				Thread.Sleep( 100 );
			}
		}

		private void CreateCirclePixels( object param ) {
			// One entry per LED, RowCount times ColumnCount; the defaults give 256 × 24 = 6144.
			List<DrawPixel> pixel = new List<DrawPixel>( DataSet.EnvPov.RowCount * DataSet.EnvPov.ColumnCount );
			List<DrawFigure> history = new List<DrawFigure>( DataSet.EnvPov.RowCount * DataSet.EnvPov.ColumnCount );

			for( int row = 0 ; row < DataSet.EnvPov.RowCount ; row++ ) {
				for( int column = 0 ; column < DataSet.EnvPov.ColumnCount ; column++ ) {
					DrawCirclePixel item = new DrawCirclePixel( DataSet.EnvPov, row, column );
					item.Make();

					pixel.Add( item );
					history.Add( item );
				}
			}

			// Each worker adds its whole batch in one call to the manager and one to the history.
			DataSet.DrawCirclePixels.AddRange( pixel );
			History.AddRangeFigure( history );

			if( param != null ) {
				( (ThreadParameter)param ).IsCompleted = true;
			}
		}

		private void CreateRectPixels( object param ) {
			List<DrawPixel> pixel = new List<DrawPixel>( DataSet.EnvPov.RowCount * DataSet.EnvPov.ColumnCount );
			List<DrawFigure> history = new List<DrawFigure>( DataSet.EnvPov.RowCount * DataSet.EnvPov.ColumnCount );

			for( int row = 0 ; row < DataSet.EnvPov.RowCount ; row++ ) {
				for( int column = 0 ; column < DataSet.EnvPov.ColumnCount ; column++ ) {
					DrawRectPixel item = new DrawRectPixel( DataSet.EnvPov, row, column );
					item.Make();

					pixel.Add( item );
					history.Add( item );
				}
			}

			DataSet.DrawRectPixels.AddRange( pixel );
			History.AddRangeFigure( history );

			if( param != null ) {
				( (ThreadParameter)param ).IsCompleted = true;
			}
		}

		private void DeletePixels() {
			// The old managers go to history before they are replaced by empty ones with the same
			// HistoryDataCode.
			History.AddHistory( DataSet.DrawCirclePixels );
			History.AddHistory( DataSet.DrawRectPixels );

			DataSet.DrawCirclePixels = new ItemManager<DrawPixel>( HistoryDataCode.CirclePixelList );
			DataSet.DrawRectPixels = new ItemManager<DrawPixel>( HistoryDataCode.RectPixelList );
		}
		#endregion
	}
}
