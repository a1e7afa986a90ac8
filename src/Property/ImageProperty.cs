/*
 * Exposes one image's name, frame index and display count to a property grid. The name and count
 * setters validate the value and forward the change to the OperationManager before caching it.
 * Update refreshes all three cached values straight from the CommandManager without issuing any
 * operation.
 */
namespace RenveBex.Property {
    using RenveBex.Command;
    using RenveBex.Operation;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    internal class ImageProperty {

        private int _index = 0;
        [Category("(General)")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public uint ImageID { get; private set; }
        [Category("(General)")]
        [Description("Name of the image.")]
        public string Name {
            get {
                return _name;
            }
            set {
                // Empty names and unchanged names are ignored, so setting the current name issues
                // no rename.
                if (value.Length > 0 && _name != value) {
                    OM.ImageDataRename(ImageID, value);
                    _name = value;
                }
            }
        }
        [Category("Frame")]
        [Description("Display order of the image. (0~55)")]
        [ReadOnly(true)]
        public int Index {
            get {
                return _index;
            }
            set {
                // Negative values are clamped to 0; no upper bound is applied here, and the
                // ReadOnly attribute keeps the grid from editing the value.
                int order = value;
                if (order < 0) {
                    order = 0;
                }
                _index = order;
            }
        }
        [DefaultValue(1)]
        [Category("Frame")]
        [Description("Display number of the image. (1~127)")]
        public int Count {
            get {
                return _count;
            }
            set {
                // Only 1 to 127 is accepted; a value of 128 or 0 leaves the count as it was, and
                // an unchanged value issues no operation.
                if (value > 0 && value < 128 && _count != value) {
                    OM.ImageDataChangeDuplicateCount(ImageID, value);
                    _count = value;
                }
            }
        }
        private OperationManager OM { get; set; }
        private CommandManager CM { get; set; }
        private string _name = "";
        private int _count = 1;

        public ImageProperty(OperationManager operation_manager, CommandManager command_manager, uint image_id) {
            OM = operation_manager;
            CM = command_manager;
            ImageID = image_id;
        }

        /// <summary>
        /// プロパティを更新します。
        /// </summary>
        public void Update() {
            // Writes the backing fields directly and bypasses the setters, so refreshing never
            // triggers a rename or a count operation.
            _name = CM.GetImageName(ImageID);
            _index = CM.GetFrameIndex(ImageID);
            _count = CM.GetDuplicateCount(ImageID);
        }
    }
}
