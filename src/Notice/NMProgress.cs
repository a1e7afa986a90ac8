/*
 * Progress notice carrying a current value and maximum, both stored as given without range checks.
 */
namespace RenveBex.Notice {
  class NMProgress : NoticeMessage {
    public int Value { get; private set; }
    public int Maximum { get; private set; }
    public NMProgress(int value, int maximum) {
      Notice = NoticeCode.Progress;
      Value = value;
      Maximum = maximum;
    }
  }
}
