/*
 * Records each evaluated input and builds a combined display text of inputs and results. Traversal
 * for recalling earlier inputs keeps a cursor into the input list. The cursor starts at the newest
 * item on the first GetPreviousHistory call and stays active until Add, Clear or ResetTraversal
 * ends it.
 */
using System;
using System.Collections.Generic;

namespace Calc.Core.Model
{
    public class History
    {
        private readonly List<string> _historyItems;
        private readonly bool _reverse;
        private int _historyIndex;
        /// <summary>
        /// This is null until the first Add or Clear, so ToString returns null before then.
        /// </summary>
        private string _text;
        private bool _traversing;
 
        public History(bool reverse)
        {
            _reverse = reverse;
            _historyItems = new List<string>();
        }
        
        public void Add(string input, string result)
        {
            _historyItems.Add(input);
            _traversing = false;

            // The first entry gets no separator. With reverse on, adding "1+1" then "2*3" gives
            // "2*3", "    = 6", "1+1", "    = 2" on separate lines.
            var separator = string.IsNullOrEmpty(_text) ? string.Empty : Environment.NewLine;
            var newValue = input + Environment.NewLine + Constants.AnswerPrefix + result;

            _text = _reverse ? newValue + separator + _text : _text + separator + newValue;
        }

        public void ResetTraversal()
        {
            _traversing = false;
        }

        public void Clear()
        {
            ResetTraversal();
            _historyItems.Clear();
            _text = string.Empty;
        }
 
        /// <summary>
        /// With inputs [a, b, c], successive calls return c, b, a, a. The index is clamped at the
        /// oldest item, and an empty list returns an empty string.
        /// </summary>
        public string GetPreviousHistory()
        {
            var result = string.Empty;

            if (!_traversing)
            {
                _traversing = true;
                _historyIndex = _historyItems.Count - 1;
            }
            else
            {
                _historyIndex--;
            }

            if (_historyIndex < 0)
                _historyIndex = 0;

            if (_historyIndex < _historyItems.Count)
                result = _historyItems[_historyIndex];

            return result;
        }
 
        /// <summary>
        /// This only moves while traversing. Going past the newest item leaves the index at Count
        /// and returns an empty string, so after prev c and prev b, the next calls give c and then
        /// "".
        /// </summary>
        public string GetNextHistory() 
        {
            var result = string.Empty;

            if (_traversing)
            {
                if (++_historyIndex > _historyItems.Count)
                    _historyIndex = _historyItems.Count;

                if (_historyIndex < _historyItems.Count)
                    result = _historyItems[_historyIndex];
            }

            return result;
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
