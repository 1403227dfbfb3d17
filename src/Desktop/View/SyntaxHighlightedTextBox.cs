/*
 * Paints a text box's content itself so that each character run can have its own colour. The box's
 * own foreground and background are made transparent, and OnRender draws a gradient background and
 * then the text coloured from TextFormatter runs at the first character's position. Text changes
 * and scrolling both request a new render, since the drawn text must follow the edited content and
 * the scroll offset.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Calc.Core.Model;
using Calc.Core.ViewModel;

namespace Calc.Desktop.View
{
  /// <summary>
  /// A TextBox whose own text and background are transparent: OnRender draws the background and
  /// the text in TextFormatter's colours beneath them, so the caret and selection still show.
  /// </summary>
  public class SyntaxHighlightedTextBox : TextBox
  {
    private readonly TextFormatter _formatter = new TextFormatter();

    public SyntaxHighlightedTextBox()
    {
      Foreground = Brushes.Transparent;
      Background = Brushes.Transparent;
      ClipToBounds = true;
      // Scrolling moves the first character's rectangle, so the painted text would lag behind the
      // caret without a redraw.
      AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler((sender, e) => InvalidateVisual()));
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
      base.OnTextChanged(e);
      // The visible text exists only in OnRender, so every edit needs a new render pass.
      InvalidateVisual();
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
      // An angle of 90 degrees runs the gradient from BackgroundColor1 at the top to
      // BackgroundColor2 at the bottom; it is drawn first so the text lands on top.
      var background = new LinearGradientBrush(ToColor(Constants.BackgroundColor1), ToColor(Constants.BackgroundColor2), 90);
      drawingContext.DrawRectangle(background, null, new Rect(RenderSize));

      if (string.IsNullOrEmpty(Text))
        return;

      var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
      // Black is only the base brush and shows wherever no format run sets a colour.
      var text = new FormattedText(Text, CultureInfo.CurrentCulture, FlowDirection, typeface, FontSize, Brushes.Black,
        VisualTreeHelper.GetDpi(this).PixelsPerDip);

      // Each run's StartIndex and Count map directly onto SetForegroundBrush, so for "12*" the
      // Number run 0,2 colours both digits with one brush.
      foreach (var format in _formatter.GetFormats(Text))
        text.SetForegroundBrush(new SolidColorBrush(ToColor(GetColor(format.FormatType))), format.StartIndex, format.Count);

      // The first character's place already takes the padding and the scroll offset into account.
      var origin = GetRectFromCharacterIndex(0);
      // An empty rectangle for the first character gives no position to draw at, so the text is
      // skipped for that pass.
      if (!origin.IsEmpty)
        drawingContext.DrawText(text, origin.TopLeft);
    }

    /// <summary>
    /// Invalid, None and any other unlisted type all fall to InvalidColor.
    /// </summary>
    private static byte[] GetColor(TextFormatter.FormatType formatType)
    {
      switch (formatType)
      {
        case TextFormatter.FormatType.Bracket:
          return Constants.BracketColor;
        case TextFormatter.FormatType.Operator:
          return Constants.OperatorColor;
        case TextFormatter.FormatType.Number:
          return Constants.NumberColor;
        case TextFormatter.FormatType.Variable:
          return Constants.VariableColor;
        default:
          return Constants.InvalidColor;
      }
    }

    private static Color ToColor(byte[] rgb)
    {
      // The array must hold at least three bytes, read as red, green and blue; any further bytes
      // are ignored.
      return Color.FromRgb(rgb[0], rgb[1], rgb[2]);
    }
  }
}
