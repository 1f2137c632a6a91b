using System.Collections.Generic;
using System.Text;

namespace PocketEngine.Text
{
    public class pTokenizer
    {
        /// <summary>
        /// Splits text such as "Path(Block(0))\nWidth(96)" into names and the contents of their
        /// outermost parentheses: Path, Block(0), Width, 96. Line breaks end a piece, and empty
        /// pieces are dropped.
        /// </summary>
        public static string[] Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            StringBuilder piece = new StringBuilder();
            int depth = 0;

            foreach (char c in text)
            {
                bool ends = false;
                if (c == '(')
                {
                    ends = depth == 0;
                    depth++;
                }
                else if (c == ')' && depth > 0)
                {
                    depth--;
                    ends = depth == 0;
                }
                else if ((c == '\n' || c == '\r') && depth == 0)
                    ends = true;

                if (ends)
                {
                    if (piece.Length > 0)
                        tokens.Add(piece.ToString());
                    piece.Length = 0;
                }
                else
                    piece.Append(c);
            }
            if (piece.Length > 0)
                tokens.Add(piece.ToString());

            return tokens.ToArray();
        }
    }
}
