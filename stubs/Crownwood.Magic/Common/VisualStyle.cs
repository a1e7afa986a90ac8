// A small stand-in for the Crownwood.Magic docking/tab library, written for this program.
namespace Crownwood.Magic.Common {
    /// <summary>
    /// Drawing style of the tab control and the docking windows. The stand-in draws every
    /// style the same way.
    /// </summary>
    public enum VisualStyle {
        IDE,
        Plain
    }
}
