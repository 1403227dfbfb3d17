/*
 * Classifies the characters of expression text for coloring. GetFormats splits text into runs of
 * brackets, operators, names and numbers, and marks every other character as invalid.
 * GetFormattedString builds one layer per category by keeping that category's characters and
 * blanking the rest, so layers of equal length line up position by position.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace Calc.Core.ViewModel
{
    public class TextFormatter
    {
        public enum FormatType
        {
            None,
            Bracket,
            Operator,
            Number,
            Variable,
            Invalid,
        }

        public class Format
        {
            public Format(int startIndex, int count, FormatType formatType)
            {
                StartIndex = startIndex;
                Count = count;
                FormatType = formatType;
            }

            public int StartIndex { get; private set; }
            public int Count { get; private set; } 
            public FormatType FormatType { get; private set; }
        }

        /// <summary>
        /// The four character sets share no characters, so the order in which they are tried never
        /// changes which category a character gets.
        /// </summary>
        private readonly IDictionary<string, FormatType> _matches;
        private readonly IDictionary<FormatType, string> _reverse;

        public TextFormatter()
        {
            _matches = new Dictionary<string, FormatType>
            {
                { "()", FormatType.Bracket },
                { "+-*/^", FormatType.Operator },
                { "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZπτφ", FormatType.Variable },
                { "1234567890.", FormatType.Number },
            };

            // The inverse map lets GetFormattedString find a category's character set; None and
            // Invalid have no entry.
            _reverse = new Dictionary<FormatType, string>();
            foreach (var item in _matches)
                _reverse.Add(item.Value, item.Key);
        }

        /// <summary>
        /// Whitespace is always kept, and other characters outside the category become spaces. For
        /// "2+x" with Number the result is "2  ". A null or empty text gives an empty string.
        /// </summary>
        public string GetFormattedString(string text, FormatType type)
        {
            var result = string.Empty;

            if (!string.IsNullOrEmpty(text))
            {
                var sb = new StringBuilder(text.Length);

                foreach (var c in text)
                {
                    var valid = true;

                    if (!char.IsWhiteSpace(c))
                    {
                        switch (type)
                        {
                            // None keeps no characters, so its layer is the original text with
                            // every non-whitespace character blanked.
                            case FormatType.None:
                                valid = false;
                                break;

                            case FormatType.Invalid:
                                // For Invalid, only characters that belong to none of the four
                                // sets are kept.
                                foreach (var match in _matches.Keys)
                                {
                                    if (match.Contains(c.ToString()))
                                    {
                                        valid = false;
                                        break;
                                    }
                                }
                                break;

                            default:
                                valid = _reverse[type].Contains(c.ToString());
                                break;
                        }
                    }

                    sb.Append(valid ? c : ' ');
                }

                result = sb.ToString();
            }

            return result;
        }

        public IEnumerable<Format> GetFormats(string text)
        {
            var formats = new Collection<Format>();

            for (var i = 0; i < text.Length; i++)
            {
                var found = false;

                foreach (var match in _matches.Keys)
                {
                    var start = i;
                    var count = 0;

                    // This takes the longest run from the current set. For "12+ab" the runs are
                    // Number (0, 2), Operator (2, 1) and Variable (3, 2).
                    while ((i < text.Length) && match.Contains(text[i].ToString()))
                    {
                        i++;
                        count++;
                    }

                    if (count > 0)
                    {
                        // The loop's own increment follows, so stepping back one leaves i on the
                        // first character after the run.
                        i--;
                        formats.Add(new Format(start, count, _matches[match]));
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // Each unmatched character, whitespace included, becomes its own one-character
                    // Invalid entry.
                    formats.Add(new Format(i, 1, FormatType.Invalid));
                }
            }

            return formats;
        }
    }
}
