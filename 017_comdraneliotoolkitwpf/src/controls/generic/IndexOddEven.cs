/*
 * Two values that mark an index as odd or even.
 */
namespace com.dranelio.toolkit.wpf.controls.generic
{
    public enum IndexOddEven
    {
        Odd,
        Even
    }
}
