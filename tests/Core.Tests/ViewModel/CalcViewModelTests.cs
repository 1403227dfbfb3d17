/*
 * Drives CalcViewModel through Input and its commands over a real ReverseHistory calculator,
 * collecting every PropertyChanged name in order. A new instance per test gives each test an empty
 * history and an empty list of notices.
 */
using System;
using System.Collections.Generic;
using Calc.Core.Model;
using Calc.Core.ViewModel;
using Xunit;

namespace Calc.Core.Tests.ViewModel
{
    public class CalcViewModelTests
    {
        private readonly CalcViewModel _vm = new CalcViewModel(new Calculator(CalculatorType.ReverseHistory));
        private readonly List<string> _changed = new List<string>();

        public CalcViewModelTests()
        {
            _vm.PropertyChanged += (sender, e) => _changed.Add(e.PropertyName);
        }

        [Fact]
        public void Input_UpdatesPreviewOrLeavesItEmpty()
        {
            _vm.Input = "1+2";
            Assert.Equal("3", _vm.Preview);
            // Setting Input raises Input before Preview, since the preview is recomputed after the
            // input notice.
            Assert.Equal(new[] { "Input", "Preview" }, _changed);

            _vm.Input = "2*(";
            // An unfinished "2*(" throws inside the view model and leaves the preview empty rather
            // than showing error text.
            Assert.Equal("", _vm.Preview);
        }

        [Fact]
        public void Input_DoesNotMoveTheAccumulator()
        {
            _vm.Input = "5";
            _vm.Input = "ans";

            // The preview of "ans" is still 0 because previewing "5" did not store it in the
            // accumulator.
            Assert.Equal("0", _vm.Preview);
        }

        [Fact]
        public void RecordHistoryCommand_RecordsAndEmptiesInput()
        {
            _vm.Input = "1+2";
            _vm.RecordHistoryCommand.Execute(null);

            Assert.Equal("", _vm.Input);
            Assert.Equal("1+2" + Environment.NewLine + "    = 3", _vm.History);
            Assert.Contains("History", _changed);

            _vm.Input = "ans*2";
            _vm.RecordHistoryCommand.Execute(null);

            // The newest entry comes first, and ans from the first recording (3) doubles to 6.
            Assert.StartsWith("ans*2" + Environment.NewLine + "    = 6" + Environment.NewLine, _vm.History);
        }

        [Fact]
        public void MoveHistoryCommands_BrowseInputs()
        {
            Record("1+2", "ans*2");

            // Trace: the first move up gives the newest "ans*2", the second "1+2" with its preview
            // 3, and moving down returns to "ans*2".
            _vm.MoveUpHistoryCommand.Execute(null);
            Assert.Equal("ans*2", _vm.Input);
            _vm.MoveUpHistoryCommand.Execute(null);
            Assert.Equal("1+2", _vm.Input);
            Assert.Equal("3", _vm.Preview);
            _vm.MoveDownHistoryCommand.Execute(null);
            Assert.Equal("ans*2", _vm.Input);
        }

        [Fact]
        public void ClearInputCommand_EmptiesInputAndRestartsBrowsing()
        {
            Record("1", "2");
            _vm.MoveUpHistoryCommand.Execute(null);
            _vm.MoveUpHistoryCommand.Execute(null);

            // After two moves up browsing sits on "1"; clearing resets it, so the next move up
            // gives the newest "2" again.
            _vm.ClearInputCommand.Execute(null);
            Assert.Equal("", _vm.Input);

            _vm.MoveUpHistoryCommand.Execute(null);
            Assert.Equal("2", _vm.Input);
        }

        /// <summary>
        /// Sets and records each input in turn, just as typing and pressing the record command
        /// would.
        /// </summary>
        private void Record(params string[] inputs)
        {
            foreach (var input in inputs)
            {
                _vm.Input = input;
                _vm.RecordHistoryCommand.Execute(null);
            }
        }
    }
}
