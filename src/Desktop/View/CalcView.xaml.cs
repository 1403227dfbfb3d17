/*
 * Code-behind for a calculator window. It binds a new view model over a Calculator when the window
 * loads, sizes the window from the fonts, margins, borders and padding of its text boxes, and
 * sends key presses to view-model commands. Mouse handlers paste clipboard text into the input and
 * copy selected history text out. _vm is set only in the Loaded handler, and the key handler
 * relies on it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Calc.Core.Model;
using Calc.Core.ViewModel;

namespace Calc.Desktop.View
{
  public partial class CalcView
  {
    private CalcViewModel _vm;

    public CalcView()
    {
      InitializeComponent();
      // The first sizing fits 12 history lines; the Loaded handler later sets MinHeight to fit 2.
      Height = CalculateHeight(12);
    }

    private void CalcViewLoaded(object sender, RoutedEventArgs e)
    {
      _vm = new CalcViewModel(new Calculator(CalculatorType.ReverseHistory));
      DataContext = _vm;

      InputBox.Focus();

      InputBox.ContextMenu = null;
      HistoryBox.ContextMenu = null;
      MinHeight = CalculateHeight(2);
    }

    private double CalculateHeight(int lines)
    {
      // Window chrome is the caption, two resize borders and one extra unit.
      var chrome = 1 + SystemParameters.WindowCaptionHeight + SystemParameters.ResizeFrameHorizontalBorderHeight * 2;
      var historyBoxHeight = CalculateHeight(lines, HistoryBox);
      var previewBoxHeight = CalculateHeight(1, PreviewBox);
      var inputBoxHeight = CalculateHeight(1, InputBox);
      var result = Math.Round(chrome + historyBoxHeight + inputBoxHeight + previewBoxHeight);
      return result;
    }

    /// <summary>
    /// For example, 1 line at FontSize 14 with LineSpacing 1.2 and top and bottom margins of 2
    /// gives 16.8 + 4 = 20.8.
    /// </summary>
    private static double CalculateHeight(int lines, Control control)
    {
      var result =
        lines * control.FontSize * control.FontFamily.LineSpacing
        + control.Margin.Bottom + control.Margin.Top
        + control.BorderThickness.Bottom + control.BorderThickness.Top
        + control.Padding.Bottom + control.Padding.Top;
      return result;
    }

    private void CalcViewKeyDown(object sender, KeyEventArgs e)
    {
      // Keys typed anywhere are sent to the input, with the caret placed after its text.
      if (!InputBox.IsFocused)
      {
        InputBox.Focus();
        MoveToEnd();
      }

      switch (e.Key)
      {
        case Key.Return:
          _vm.RecordHistoryCommand.Execute(null);
          return;
        case Key.Tab:
          InputBox.SelectAll();
          return;
        case Key.Escape:
          _vm.ClearInputCommand.Execute(null);
          return;
        case Key.Up:
          _vm.MoveUpHistoryCommand.Execute(null);
          MoveToEnd();
          return;
        case Key.Down:
          _vm.MoveDownHistoryCommand.Execute(null);
          MoveToEnd();
          return;
      }

      // This holds when all the text is selected, and also when the input is empty (0 == 0).
      if (InputBox.Text.Length == InputBox.SelectionLength)
      {
        var operatorKeys = new List<Key>
        {
          Key.Add, Key.Subtract, Key.Multiply, Key.Divide
        };

        var isShiftKeyDown = e.KeyboardDevice.IsKeyDown(Key.LeftShift) || e.KeyboardDevice.IsKeyDown(Key.RightShift);

        // Shift with 6, 8 or OemPlus, or OemMinus and Oem2 alone, count as operator keys.
        if (isShiftKeyDown)
        {
          operatorKeys.Add(Key.D6); // shift + 6
          operatorKeys.Add(Key.D8);  // shift + 8
          operatorKeys.Add(Key.OemPlus);
        }
        else
        {
          operatorKeys.Add(Key.OemMinus);
          operatorKeys.Add(Key.Oem2);
        }

        if (operatorKeys.Contains(e.Key))
        {
          // An operator typed over fully selected input replaces it with the accumulator name.
          InputBox.Text = Constants.AccumulatorName;
          MoveToEnd();
        }
      }
    }

    private void CalcViewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      // A right-click replaces the selection with sanitized clipboard text and puts the caret
      // after it.
      var paste = Utilities.Sanatize(Clipboard.GetText());
      InputBox.SelectedText = paste;
      InputBox.SelectionStart = InputBox.SelectionStart + InputBox.SelectionLength;
      InputBox.SelectionLength = 0;
      InputBox.Focus();
      e.Handled = true;
    }

    private void CalcViewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
      e.Handled = true;
    }

    private void HistoryBoxMouseUp(object sender, MouseButtonEventArgs e)
    {
      // Only a non-blank selection is copied; the selection is cleared either way.
      var text = HistoryBox.SelectedText;
      if (!string.IsNullOrWhiteSpace(text))
        Clipboard.SetText(text);
      HistoryBox.SelectionLength = 0;

      InputBox.Focus();
    }

    private void HistoryBoxTextChanged(object sender, TextChangedEventArgs e)
    {
      HistoryBox.ScrollToHome();
    }

    private void MoveToEnd()
    {
      InputBox.SelectionStart = InputBox.Text.Length;
    }
  }
}
