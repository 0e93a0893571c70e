/*
 * Four positions in a stack, where FirstAndLast marks an item at both ends.
 */
namespace com.dranelio.toolkit.wpf.controls.generic
{
    public enum StackLocation
    {
        First,
        Middle,
        Last,
        FirstAndLast
    }
}
