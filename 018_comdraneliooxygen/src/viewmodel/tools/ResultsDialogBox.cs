/*
 * Which dialog button was pressed, numbered 0–7. The positional buttons (left, middle, right) come
 * first, then the named buttons.
 */
namespace com.dranelio.oxygen.viewmodel.tools
{
      public enum ResultsDialogBox
      {
            LeftButton = 0,
            MiddleButton = 1,
            RightButton = 2,
            YesButton = 3, 
            NoButton = 4,
            CancelButton = 5,
            OkButton = 6,
            CloseButton = 7
      }
}
