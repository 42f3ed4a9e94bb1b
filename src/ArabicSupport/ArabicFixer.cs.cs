/*
 * Shapes Arabic strings for display by passing each line to ArabicFixerTool.FixLine after writing
 * options into that tool's static fields. Those fields are shared, so a setting stays in force for
 * later calls until it is changed, and only the four-argument overload sets combineTashkeel.
 * Multi-line input is split on the newline and each line is fixed separately, so shaping never
 * runs across a line break.
 */
using System;

namespace ArabicSupport
{
    public class ArabicFixer
    {
        public static string Fix(string str)
        {
            return Fix(str, false, true);
        }

        public static string Fix(string str, bool rtl)
        {

            if (rtl)
                return Fix(str);

            string[] words = str.Split(new[] { ' ' });
            string newText = string.Empty;

            string tmp = string.Empty;
            foreach (var word in words)
            {

                // A word is left unshaped when its middle character, lowercased, is a lowercase
                // letter, which Arabic letters are not; e.g. Arabic, Arabic, Unity gives Fix of
                // the two Arabic words followed by Unity unchanged.
                if (word.Length > 0 && char.IsLower(word.ToLower()[word.Length / 2]))
                {
                    newText += Fix(tmp) + word + " ";
                    tmp = string.Empty;
                    continue;
                }
                tmp = tmp + word + " ";

            }

            if (tmp != string.Empty)
                newText += Fix(tmp);

            return newText;
        }
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            ArabicFixerTool.showTashkeel = showTashkeel;
            ArabicFixerTool.useHinduNumbers = useHinduNumbers;

            // Each \n, alone or after \r, becomes the platform newline so that the split below sees
            // a single separator.
            if (str.Contains("\n"))
                str = str.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

            if (str.Contains(Environment.NewLine))
            {
                string[] separtor = { Environment.NewLine };
                string[] lines = str.Split(separtor, StringSplitOptions.None);

                if (lines.Length == 0)
                    return ArabicFixerTool.FixLine(str);

                if (lines.Length == 1)
                    return ArabicFixerTool.FixLine(str);

                string total = ArabicFixerTool.FixLine(lines[0]);
                if (lines.Length > 1)
                {
                    for (int i = 1; i < lines.Length; i++)
                    {
                        total += Environment.NewLine + ArabicFixerTool.FixLine(lines[i]);
                    }
                }
                return total;
            }
            return ArabicFixerTool.FixLine(str);
        }

        public static string Fix(string str, bool showTashkeel, bool combineTashkeel, bool useHinduNumbers)
        {
            ArabicFixerTool.combineTashkeel = combineTashkeel;
            return Fix(str, showTashkeel, useHinduNumbers);
        }
    }
}
