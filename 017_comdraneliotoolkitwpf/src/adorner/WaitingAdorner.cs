using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace com.dranelio.toolkit.wpf.adorner
{
    /// <summary>
    /// Veil drawn over an element while it waits (saving, loading): a translucent cover with a
    /// text in its middle. It takes the mouse, so the element below cannot be clicked meanwhile.
    /// </summary>
    public class WaitingAdorner : Adorner
    {
        private static readonly Brush VeilBrush = new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF));
        private readonly string _text;

        static WaitingAdorner()
        {
            VeilBrush.Freeze();
        }

        public WaitingAdorner(UIElement adornedElement, string text)
            : base(adornedElement)
        {
            _text = text;
            IsHitTestVisible = true;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect bounds = new Rect(AdornedElement.RenderSize);
            drawingContext.DrawRectangle(VeilBrush, null, bounds);

            if (string.IsNullOrEmpty(_text))
                return;

            FormattedText formatted = new FormattedText(_text, CultureInfo.CurrentUICulture, FlowDirection,
                new Typeface(SystemFonts.MessageFontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal),
                16, Brushes.Black);
            Point origin = new Point((bounds.Width - formatted.Width) / 2, (bounds.Height - formatted.Height) / 2);
            drawingContext.DrawText(formatted, origin);
        }
    }
}
