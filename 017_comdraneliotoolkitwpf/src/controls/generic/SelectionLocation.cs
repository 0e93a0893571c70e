/*
 * Where something lies relative to a selection: before, on, or after it.
 */
namespace com.dranelio.toolkit.wpf.controls.generic
{
    public enum SelectionLocation
    {
        Before,
        Selected,
        After
    }
}
