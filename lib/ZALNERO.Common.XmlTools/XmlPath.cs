using System.Text;

namespace ZALNERO.Common.XmlTools
{
    /// <summary>
    /// Turns the plain element names of an XPath into tests on the local name, so that one path finds
    /// the elements of a document whether they stand in the suite's namespace or in none.
    /// </summary>
    internal static class XmlPath
    {
        /// <summary>
        /// The path with every unprefixed (or "ns:") element name test written as *[local-name()='Name'].
        /// Attribute names, functions, axes, literals, numbers and operators stay as they are.
        /// </summary>
        public static string Qualify(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            var result = new StringBuilder(path.Length * 2);
            bool operandEnded = false;
            bool attributeNext = false;
            int i = 0;

            while (i < path.Length)
            {
                char c = path[i];

                if (c == '\'' || c == '"')
                {
                    int end = path.IndexOf(c, i + 1);
                    // A quote that is never closed runs to the end of the path, and the rest of
                    // the path is copied unchanged.
                    end = end < 0 ? path.Length - 1 : end;
                    result.Append(path, i, end - i + 1);
                    i = end + 1;
                    operandEnded = true;
                    attributeNext = false;
                }
                else if (IsNameStart(c))
                {
                    int start = i;
                    while (i < path.Length && IsNameChar(path[i]))
                    {
                        i++;
                    }

                    string name = path.Substring(start, i - start);
                    string prefix = null;

                    // A single colon followed by a name or '*' makes the first name a prefix, so
                    // "ns:Item" becomes a local-name test on Item while "xsi:type" is kept. A "::"
                    // is left for the axis check.
                    if (i + 1 < path.Length && path[i] == ':' && path[i + 1] != ':' && (IsNameStart(path[i + 1]) || path[i + 1] == '*'))
                    {
                        prefix = name;
                        i++;
                        start = i;
                        if (path[i] == '*')
                        {
                            i++;
                        }
                        else
                        {
                            while (i < path.Length && IsNameChar(path[i]))
                            {
                                i++;
                            }
                        }

                        name = path.Substring(start, i - start);
                    }

                    int next = i;
                    while (next < path.Length && char.IsWhiteSpace(path[next]))
                    {
                        next++;
                    }

                    // Whitespace may stand between an axis name and its "::"; the axis is written
                    // without it, and the scan resumes after the colons.
                    bool isAxis = prefix == null && next + 1 < path.Length && path[next] == ':' && path[next + 1] == ':';
                    bool isFunction = next < path.Length && path[next] == '(';
                    // These words count as operators only after a complete operand, so in "a and
                    // b" the middle word is kept, while a path that starts with an element named
                    // and is still rewritten.
                    bool isOperator = prefix == null && operandEnded && (name == "and" || name == "or" || name == "div" || name == "mod");

                    if (isAxis)
                    {
                        result.Append(name).Append("::");
                        i = next + 2;
                        attributeNext = name == "attribute" || name == "namespace";
                        operandEnded = false;
                        continue;
                    }

                    if (isFunction || isOperator || attributeNext || (prefix != null && prefix != "ns") || name == "*")
                    {
                        result.Append(prefix == null ? name : prefix + ":" + name);
                        // A function name or an operator means an operand is still to come, while
                        // a name that is kept is itself an operand.
                        operandEnded = !isFunction && !isOperator;
                    }
                    else
                    {
                        result.Append("*[local-name()='").Append(name).Append("']");
                        operandEnded = true;
                    }

                    attributeNext = false;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < path.Length && char.IsDigit(path[i + 1])))
                {
                    // Digits and dots are copied as one number such as "1.5"; a name like "a.b"
                    // never reaches this branch because names take dots too.
                    while (i < path.Length && (char.IsDigit(path[i]) || path[i] == '.'))
                    {
                        result.Append(path[i]);
                        i++;
                    }

                    operandEnded = true;
                    attributeNext = false;
                }
                else if (c == '.')
                {
                    // A lone dot, and each dot of "..", stands for a node and so ends an operand.
                    result.Append(c);
                    i++;
                    operandEnded = true;
                    attributeNext = false;
                }
                else if (c == '*')
                {
                    result.Append(c);
                    i++;
                    // After an operand, '*' is multiplication and leaves an operand to come;
                    // otherwise it is a wildcard name test that ends one. In "price * 2" it is
                    // multiplication.
                    operandEnded = !operandEnded;
                    attributeNext = false;
                }
                else if (c == '@')
                {
                    result.Append(c);
                    i++;
                    attributeNext = true;
                    operandEnded = false;
                }
                else if (char.IsWhiteSpace(c))
                {
                    result.Append(c);
                    i++;
                }
                else
                {
                    result.Append(c);
                    i++;
                    // Only ')' and ']' close an operand; '/', '[', '=' and other punctuation open
                    // a new one.
                    operandEnded = c == ')' || c == ']';
                    attributeNext = false;
                }
            }

            return result.ToString();
        }

        private static bool IsNameStart(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.';
        }
    }
}
