/*
 * Immutable record of one tagged range: the lower-cased tag name, its start and length in the
 * parsed plain text, and the tag's lower-cased attribute names with decoded values.
 */
using System.Collections.Generic;

namespace BrimeVo.Helpers.StringManipulation
{
    /// <summary>
    /// Ein ausgezeichneter Bereich eines <see cref="FormattedString"/>.
    /// </summary>
    public class Tag
    {
        public string Name { get; }
        public int StartIndex { get; }
        public int Length { get; }
        public IReadOnlyDictionary<string, string> Parameters { get; }

        public Tag(string name, int startIndex, int length, IReadOnlyDictionary<string, string> parameters)
        {
            Name = name;
            StartIndex = startIndex;
            Length = length;
            Parameters = parameters;
        }
    }
}
