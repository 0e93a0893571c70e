/*
 * Horizontal directions a reveal can run in, with None for no reveal.
 */
namespace com.dranelio.toolkit.wpf.controls.generic.kaxaml
{
    public enum HorizontalRevealMode
    {
        None,
        FromLeftToRight,
        FromRightToLeft,
        FromCenterToEdge
    }
}
