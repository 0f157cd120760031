/*
 * Turns HTML into readable plain text, taking either plain markup or clipboard text in the CF_HTML
 * format, which has a numeric offset header. The public entry points reject whitespace-only input
 * and, for clipboard text, cut out the fragment first. They then parse with HtmlAgilityPack and
 * walk the node tree recursively into one StringBuilder. The walk imitates a browser's innerText:
 * script and style are skipped, block elements and br add line breaks, list items get "- " or
 * running numbers, and whitespace outside pre and textarea collapses to single spaces. All state
 * lives in the builder passed down the recursion, so separate calls share nothing.
 */
using HtmlAgilityPack;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace allebex
{
    public static class HtmlToText
    {
        public static string FromClipboardFragment(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return string.Empty;

            string html;
            // Both header keys only need to appear somewhere in the text, in any case. A match
            // just picks the header route, and ExtractCfHtmlFragment still falls back when the
            // offsets are unusable.
            if (input.IndexOf("Version:", StringComparison.OrdinalIgnoreCase) >= 0 &&
                input.IndexOf("StartHTML:", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                html = ExtractCfHtmlFragment(input) ?? input;
            }
            else
            {
                html = input;
            }

            return HtmlToPlainText(html);
        }

        /// <summary>
        /// Same conversion as above, but without looking for a CF_HTML header.
        /// </summary>
        public static string FromHtml(string html)
        {
            if (string.IsNullOrWhiteSpace(html))
                return string.Empty;

            return HtmlToPlainText(html);
        }

        private static string ExtractCfHtmlFragment(string cfHtmlText)
        {
            if (cfHtmlText == null)
                throw new ArgumentNullException(nameof(cfHtmlText));

            // StartFragment and EndFragment are byte offsets into the UTF-8 form of the text, so
            // they are checked against bytes.Length and sliced from bytes. The header values and
            // comment markers are searched in the decoded string.
            byte[] bytes = Encoding.UTF8.GetBytes(cfHtmlText);
            string decor = Encoding.UTF8.GetString(bytes);

            string startHtmlRaw = ExtractHeaderValue(decor, "StartHTML");
            string endHtmlRaw = ExtractHeaderValue(decor, "EndHTML");
            string startFragmentRaw = ExtractHeaderValue(decor, "StartFragment");
            string endFragmentRaw = ExtractHeaderValue(decor, "EndFragment");

            // ✅ Nur Fragment ist NÖTIG
            if (!int.TryParse(startFragmentRaw, out int start) ||
                !int.TryParse(endFragmentRaw, out int end) ||
                start < 0 ||
                end <= start ||
                end > bytes.Length)
            {
                // Wenn Fragment-Header fehlt/ungültig, fallback auf Comment-Marker (wie bei Browser-HTML oft vorkommt)
                int sIdx = decor.IndexOf("<!--StartFragment", StringComparison.OrdinalIgnoreCase);
                int eIdx = decor.IndexOf("<!--EndFragment", StringComparison.OrdinalIgnoreCase);
                if (sIdx >= 0 && eIdx > sIdx)
                {
                    // Example: with "<!--StartFragment-->Hi<!--EndFragment-->", sEnd finds the
                    // "-->" of the start marker and moves 3 past it, so the substring up to eIdx
                    // is "Hi".
                    int sEnd = decor.IndexOf("-->", sIdx, StringComparison.OrdinalIgnoreCase);
                    if (sEnd >= 0)
                    {
                        sEnd += 3; // skip '-->'
                        return decor.Substring(sEnd, eIdx - sEnd);
                    }
                }

                // Letzter fallback: ganze Zwischenablage als HTML interpretieren
                return cfHtmlText;
            }

            // Byte-basiertes Slicing ist hier am besten
            return ExtractUtf8Slice(bytes, start, end);
        }

        /// <summary>
        /// start is inclusive and end exclusive, so start 10 and end 25 decode the 15 bytes 10 to
        /// 24, and equal values give an empty string.
        /// </summary>
        private static string ExtractUtf8Slice(byte[] bytes, int start, int end)
        {
            if (bytes == null) throw new ArgumentNullException(nameof(bytes));
            if (start < 0 || end < 0 || end > bytes.Length || start > end) throw new ArgumentOutOfRangeException();

            int len = end - start;
            return Encoding.UTF8.GetString(bytes, start, len);
        }

        private static string ExtractHeaderValue(string text, string key)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (key == null) throw new ArgumentNullException(nameof(key));

            // Multiline lets ^ and $ match on each line, so only a key at a line start counts and
            // the first such line wins. With CRLF line ends the capture keeps the '\r', which Trim
            // removes: "StartFragment:0000000105\r" yields "0000000105". A missing key gives null,
            // which fails the caller's TryParse.
            string pattern = "^" + Regex.Escape(key) + ":(.*)$";
            Match m = Regex.Match(
                text,
                pattern,
                RegexOptions.CultureInvariant | RegexOptions.Multiline);

            if (!m.Success)
                return null;

            return m.Groups[1].Value.Trim();
        }
        /// <summary>
        /// The final Trim drops the leading and trailing breaks and spaces that block elements and
        /// text edges add at the ends of the output.
        /// </summary>
        private static string HtmlToPlainText(string html)
        {
            if (string.IsNullOrWhiteSpace(html))
                return string.Empty;

            var doc = new HtmlDocument();
            doc.LoadHtml(html);

            var sb = new StringBuilder();
            ExtractText(doc.DocumentNode, sb);

            return sb.ToString().Trim();
        }

        /// <summary>
        /// Appends the node's text to sb depth-first. listPrefix is the bullet inherited from the
        /// nearest ul ("- "), or null inside an ol or outside any list, in which case li elements
        /// are numbered. listIndex counts the li already seen in the enclosing ol.
        /// </summary>
        private static void ExtractText(HtmlNode node, StringBuilder sb, string listPrefix = null, int listIndex = 0)
        {
            if (node == null)
                return;

            // 🧱 Text-Node ausgeben (entspricht ohnehin innerText)
            if (node.NodeType == HtmlNodeType.Text)
            {
                // Entities such as "&amp;" are decoded to "&" before whitespace is collapsed.
                string decoded = System.Web.HttpUtility.HtmlDecode(node.InnerText);

                // Ignoriere reine Whitespace-Knoten direkt unter dem Dokumentknoten
                if (node.ParentNode != null &&
                    node.ParentNode.NodeType == HtmlNodeType.Document &&
                    string.IsNullOrWhiteSpace(decoded))
                {
                    return;
                }

                // Inside pre or textarea the decoded text is kept as it is; elsewhere its
                // whitespace is collapsed.
                AppendBrowserLikeText(sb, decoded, IsPreLikeContext(node));

                return;
            }

            // 🔥 innerText ignoriert **nur script & style**
            if (node.Name.Equals("script", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("style", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Block-Level-Elemente
            bool isBlock =
                node.Name.Equals("p", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("div", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("br", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("li", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("ul", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("ol", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("h1", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("h2", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("h3", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("h4", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("h5", StringComparison.OrdinalIgnoreCase) ||
                node.Name.Equals("h6", StringComparison.OrdinalIgnoreCase);

            // br is in the block list but returns here after exactly one line break, so the block
            // spacing below never applies to it.
            if (node.Name.Equals("br", StringComparison.OrdinalIgnoreCase))
            {
                sb.Append(Environment.NewLine);
                return;
            }

            bool isListItem = node.Name.Equals("li", StringComparison.OrdinalIgnoreCase);

            // A break is added before a block only if there is output that doesn't already end in
            // a newline. li gets one newline and other blocks get two, which leaves a blank line
            // between paragraphs.
            if (isBlock && sb.Length > 0 && !sb.ToString().EndsWith(Environment.NewLine, StringComparison.Ordinal))
            {
                sb.Append(Environment.NewLine);
                if (!isListItem)
                    sb.Append(Environment.NewLine);
            }

            // Listenlogik
            string prefix = listPrefix;
            int index = listIndex;

            // ul and ol restart numbering for their subtree. ul hands down "- ", while ol hands
            // down null so its li are numbered.
            if (node.Name.Equals("ul", StringComparison.OrdinalIgnoreCase))
            {
                prefix = "- ";
                index = 0;
            }
            else if (node.Name.Equals("ol", StringComparison.OrdinalIgnoreCase))
            {
                prefix = null;
                index = 0;
            }

            if (node.Name.Equals("li", StringComparison.OrdinalIgnoreCase))
            {
                if (listPrefix != null)
                    sb.Append(listPrefix);
                else
                {
                    // Example: in an ol the first li receives listIndex 0 and prints "1. "; the
                    // loop in the ol then raises index to 1, so the next li prints "2. ". An li
                    // outside any list is numbered from listIndex + 1 as well.
                    index = listIndex + 1;
                    sb.Append(index);
                    sb.Append(". ");
                }
            }

            // Kinder durchgehen
            foreach (HtmlNode child in node.ChildNodes)
            {
                ExtractText(child, sb, prefix, index);

                // Only li children advance the counter, so whitespace text nodes between list
                // items don't skip numbers.
                if (node.Name.Equals("ol", StringComparison.OrdinalIgnoreCase) &&
                    child.Name.Equals("li", StringComparison.OrdinalIgnoreCase))
                {
                    index++;
                }
            }

            // Closes the block by the same rule, except that sb need not be non-empty here.
            if (isBlock && !sb.ToString().EndsWith(Environment.NewLine, StringComparison.Ordinal))
            {
                sb.Append(Environment.NewLine);
                if (!isListItem)
                    sb.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// In .NET, \s+ also matches tabs, line breaks and Unicode space separators such as the
        /// non-breaking space, so each run becomes one ' '.
        /// </summary>
        private static readonly Regex BrowserWhitespaceRegex =
    new Regex(@"\s+", RegexOptions.CultureInvariant | RegexOptions.Compiled);

        /// <summary>
        /// Walks from the node up through its ancestors. A text node's own name never matches, so
        /// the answer comes from its enclosing elements.
        /// </summary>
        private static bool IsPreLikeContext(HtmlNode node)
        {
            for (HtmlNode current = node; current != null; current = current.ParentNode)
            {
                if (current.Name.Equals("pre", StringComparison.OrdinalIgnoreCase) ||
                    current.Name.Equals("textarea", StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        private static void AppendBrowserLikeText(StringBuilder sb, string text, bool preserveWhitespace)
        {
            if (string.IsNullOrEmpty(text))
                return;

            if (preserveWhitespace)
            {
                sb.Append(text);
                return;
            }

            string collapsed = BrowserWhitespaceRegex.Replace(text, " ");
            if (collapsed.Length == 0)
                return;

            // The outer spaces are noted before trimming so a word boundary at a text node's edge
            // survives. For example, "  Hello\n world " collapses to " Hello world ", which
            // appends "Hello world" and then one space, with a space before it only if sb ends in
            // a non-whitespace character.
            bool hasLeadingSpace = collapsed[0] == ' ';
            bool hasTrailingSpace = collapsed[collapsed.Length - 1] == ' ';

            string normalized = collapsed.Trim(' ');
            if (normalized.Length == 0)
            {
                // Whitespace-only text becomes at most one separating space, never at the start of
                // the output or after existing whitespace.
                if (sb.Length > 0 && !char.IsWhiteSpace(sb[sb.Length - 1]))
                    sb.Append(' ');
                return;
            }

            if (hasLeadingSpace && sb.Length > 0 && !char.IsWhiteSpace(sb[sb.Length - 1]))
                sb.Append(' ');

            sb.Append(normalized);

            // The trailing space is added without checking sb; HtmlToPlainText's final Trim
            // removes one left at the very end.
            if (hasTrailingSpace)
                sb.Append(' ');
        }
    }
}
