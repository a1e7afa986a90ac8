/*
 * Command object that keeps the data manager and draw engines; SettingPov commits a POV setting
 * change through the inherited Decide.
 */
using RenveBex.DataModel;
using RenveBex.DrawSystem;
using RenveBex.Notice;
using RenveBex.Request;

using System.Collections.Generic;

namespace RenveBex.Command {
	/// <summary>
	/// 設定のコマンド
	/// </summary>
	class CmdSetting : CommandBase {
		public CmdSetting( DataManager data_manager, Dictionary<uint, DrawEngine> draw_engines ) {
			DM = data_manager;
			DrawEngins = draw_engines;
		}

		/// <summary>
		/// POV設定
		/// </summary>
		public bool SettingPov() {
			// Passes uint.MaxValue rather than an image id, and the method always reports true.
			Decide( uint.MaxValue );

			return true;
		}
	}
}
