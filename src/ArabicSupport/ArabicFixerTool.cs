/*
 * Turns one line of Arabic in reading order into what a left-to-right renderer without shaping must
 * draw: each letter in its contextual form from Arabic Presentation Forms-B, lam-alef as one
 * ligature, and the line reversed, with each run of other text (a Latin word, a number) kept left to
 * right.
 */
using System.Collections.Generic;
using System.Linq;

namespace ArabicSupport
{
    public class ArabicFixerTool
    {
        public static bool showTashkeel;
        public static bool combineTashkeel = true;
        public static bool useHinduNumbers;

        const char Hamza = '\u0621';
        const char Lam = '\u0644';
        const char Tatweel = '\u0640';
        // Letters that join only to the letter before them.
        const string RightJoining = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";
        // Alef with madda, hamza above, hamza below, then plain alef, each with its lam-alef ligature.
        const string Alefs = "\u0622\u0623\u0625\u0627";
        const string LamAlefs = "\uFEF5\uFEF7\uFEF9\uFEFB";

        public static string FixLine(string line)
        {
            if (useHinduNumbers)
            {
                for (char d = '0'; d <= '9'; d++)
                {
                    line = line.Replace(d, (char)(d - '0' + 0x0660));
                }
            }
            if (!line.Any(IsLetter))
            {
                return line;
            }
            var units = new List<string>();
            bool inRun = false;
            int skip = -1;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                bool run = false;
                if (i == skip)
                {
                    continue;
                }
                if (c >= '\u064B' && c <= '\u0652')
                {
                    if (!showTashkeel)
                    {
                        continue;
                    }
                    if (combineTashkeel && units.Count > 0)
                    {
                        units[units.Count - 1] += c;
                        continue;
                    }
                    units.Add(((char)(0xFE70 + 2 * (c - 0x064B))).ToString());
                }
                else if (IsLetter(c) || c == Tatweel)
                {
                    int before = Neighbour(line, i, -1);
                    int after = Neighbour(line, i, 1);
                    bool joinBefore = before >= 0 && JoinsAfter(line[before]) && c != Hamza;
                    if (c == Lam && after >= 0 && Alefs.IndexOf(line[after]) >= 0)
                    {
                        units.Add(((char)(LamAlefs[Alefs.IndexOf(line[after])] + (joinBefore ? 1 : 0))).ToString());
                        skip = after;
                    }
                    else
                    {
                        bool joinAfter = after >= 0 && JoinsAfter(c) && line[after] != Hamza;
                        units.Add(Form(c, joinBefore, joinAfter).ToString());
                    }
                }
                else if (char.IsWhiteSpace(c) || !inRun)
                {
                    units.Add(c.ToString());
                    run = !char.IsWhiteSpace(c);
                }
                else
                {
                    units[units.Count - 1] += c;
                    run = true;
                }
                inRun = run;
            }
            units.Reverse();
            return string.Concat(units);
        }

        static bool IsLetter(char c)
        {
            return (c >= Hamza && c <= '\u063A') || (c >= '\u0641' && c <= '\u064A');
        }

        static bool JoinsAfter(char c)
        {
            return c == Tatweel || (IsLetter(c) && c != Hamza && RightJoining.IndexOf(c) < 0);
        }

        // The nearest letter or tatweel in that direction, over tashkeel; -1 when other text comes first.
        static int Neighbour(string line, int i, int step)
        {
            for (i += step; i >= 0 && i < line.Length; i += step)
            {
                if (IsLetter(line[i]) || line[i] == Tatweel)
                {
                    return i;
                }
                if (line[i] < '\u064B' || line[i] > '\u0652')
                {
                    return -1;
                }
            }
            return -1;
        }

        // Presentation Forms-B list the letters in order from U+FE80: hamza has one form, the
        // right-joining letters isolated and final, the others isolated, final, initial and medial.
        static char Form(char c, bool joinBefore, bool joinAfter)
        {
            if (c == Tatweel)
            {
                return c;
            }
            int form = 0xFE80;
            for (char l = Hamza; l < c; l++)
            {
                if (IsLetter(l))
                {
                    form += l == Hamza ? 1 : RightJoining.IndexOf(l) >= 0 ? 2 : 4;
                }
            }
            if (joinBefore)
            {
                form += joinAfter ? 3 : 1;
            }
            else if (joinAfter)
            {
                form += 2;
            }
            return (char)form;
        }
    }
}
