/*
 * Connects a Calculator to a view: setting Input recomputes Preview through CalculateNumber, and
 * four commands record the input, clear it or step through the calculator's history. The
 * calculator and its history browsing position are shared by all commands, so moving up or down
 * continues from wherever the last move or reset left it. Change notices go out for Input, Preview
 * and History, with History announced only after a recording because its text is read from the
 * calculator on each get.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Calc.Core.Model;

namespace Calc.Core.ViewModel
{
    public class CalcViewModel : INotifyPropertyChanged
    {
        private readonly Calculator _calculator;
        private readonly ICommand _recordHistoryCommand;
        private readonly ICommand _clearInputCommand;
        private readonly ICommand _moveUpHistoryCommand;
        private readonly ICommand _moveDownHistoryCommand;
        private string _input;
        private string _preview;

        public CalcViewModel(Calculator calculator)
        {
            _calculator = calculator;
            _recordHistoryCommand = new RelayCommand(RecordHistory);
            _clearInputCommand = new RelayCommand(ClearInput);
            // Browsing assigns through the Input property, so the preview follows the chosen
            // entry.
            _moveUpHistoryCommand = new RelayCommand(() => Input = _calculator.History.GetPreviousHistory());
            _moveDownHistoryCommand = new RelayCommand(() => Input = _calculator.History.GetNextHistory());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setting the input updates the preview, which CalculateNumber computes without moving
        /// the accumulator.
        /// </summary>
        public string Input
        {
            get { return _input; }
            set
            {
                _input = value;
                OnPropertyChanged(nameof(Input));
                UpdatePreview();
            }
        }

        public string Preview
        {
            get { return _preview; }
        }

        public string History
        {
            get { return _calculator.History.ToString(); }
        }

        public ICommand RecordHistoryCommand
        {
            get { return _recordHistoryCommand; }
        }

        public ICommand ClearInputCommand
        {
            get { return _clearInputCommand; }
        }

        public ICommand MoveUpHistoryCommand
        {
            get { return _moveUpHistoryCommand; }
        }

        public ICommand MoveDownHistoryCommand
        {
            get { return _moveDownHistoryCommand; }
        }

        private void RecordHistory()
        {
            // Recording comes before clearing; in the other order an empty input would be
            // recorded, which repeats the newest entry.
            _calculator.CalculateAndRecord(_input);
            Input = string.Empty;
            // History has no setter or field, so its change has to be raised by hand once the
            // calculator has recorded.
            OnPropertyChanged(nameof(History));
        }

        private void ClearInput()
        {
            // Resetting browsing makes the next move up start again from the newest input.
            _calculator.History.ResetTraversal();
            Input = string.Empty;
        }

        /// <summary>
        /// The preview stays empty while the input cannot be evaluated, for example while it is
        /// empty or unfinished.
        /// </summary>
        private void UpdatePreview()
        {
            try
            {
                // CalculateNumber throws on input it cannot evaluate, such as
                // InvalidSyntaxException for "2*(" or DivideByZeroException for "1/0", and each
                // such case leaves the preview empty.
                _preview = _calculator.CalculateNumber(_input).ToString();
            }
            catch (Exception)
            {
                _preview = string.Empty;
            }

            OnPropertyChanged(nameof(Preview));
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Reading the event into a local first means a handler removed between the null check
            // and the call cannot make the call null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
