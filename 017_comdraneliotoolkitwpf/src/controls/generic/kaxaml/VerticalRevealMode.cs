/*
 * Vertical directions a reveal can run in, with None for no reveal.
 */
namespace com.dranelio.toolkit.wpf.controls.generic.kaxaml
{
    public enum VerticalRevealMode
    {
        None,
        FromTopToBottom,
        FromBottomToTop,
        FromCenterToEdge
    }
}
