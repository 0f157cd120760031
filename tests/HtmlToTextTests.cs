/*
 * Checks HtmlToText: FromHtml turns markup into plain text, and FromClipboardFragment cuts the
 * fragment out of clipboard HTML by its header offsets.
 */
using System;
using allebex;
using Xunit;

public class HtmlToTextTests
{
    [Fact]
    public void HtmlBlocksListsAndEntitiesBecomePlainText()
    {
        string text = HtmlToText.FromHtml("<p>Tom &amp; Jerry</p><ul><li>one</li><li>two</li></ul><ol><li>a</li><li>b<br>c</li></ol>");
        string nl = Environment.NewLine;
        // A paragraph ends in a blank line, ul items get "- ", ol items get their number, br
        // breaks the line and &amp; becomes &.
        Assert.Equal("Tom & Jerry" + nl + nl + "- one" + nl + "- two" + nl + "1. a" + nl + "2. b" + nl + "c", text);
    }

    [Fact]
    public void ClipboardFragmentIsCutAtItsUtf8ByteOffsets()
    {
        string header = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
        // Non-ASCII text before the fragment and no fragment comments: only the header's byte offsets find it.
        string before = "<html><body><p>Größe</p>";
        string fragment = "<b>Zähne</b> prüfen";
        string after = "<p>Ende</p></body></html>";
        // The header's length can be measured with zero offsets because D10 pads every number to
        // ten digits. Offsets count UTF-8 bytes, so ö and ß in the text before the fragment push
        // them past the char positions.
        int head = string.Format(header, 0, 0, 0, 0).Length;
        int start = head + System.Text.Encoding.UTF8.GetByteCount(before);
        int end = start + System.Text.Encoding.UTF8.GetByteCount(fragment);
        string cf = string.Format(header, head, end + after.Length, start, end) + before + fragment + after;
        Assert.Equal("Zähne prüfen", HtmlToText.FromClipboardFragment(cf));
    }

    [Fact]
    public void WhitespaceCollapsesOutsidePreAndScriptIsDropped()
    {
        Assert.Equal("a b", HtmlToText.FromHtml("<div>a \n\t b<script>x()</script></div>"));
        // Inside pre, spaces and newlines stay as written.
        Assert.Equal("a  \n b", HtmlToText.FromHtml("<pre>a  \n b</pre>"));
    }
}
