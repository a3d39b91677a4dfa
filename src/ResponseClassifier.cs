/*
 * Maps FTP server reply text to a ResponseKind by searching it for fixed substrings. The checks
 * run in a set order and the first substring found wins, so text that holds two markers gets the
 * earlier kind. The FtpResponse overload tries Message first and falls back to EndLine only when
 * Message gives Unknown.
 */
using System;
using Limilabs.FTP;
using Limilabs.FTP.Client;

internal class ResponseClassifier
{
    public ResponseKind Classify(string text)
    {
        // Null or empty text is Unknown without any search.
        if (string.IsNullOrEmpty(text))
        {
            return ResponseKind.Unknown;
        }
        // Order matters here: moving a check changes the result for text that contains more than
        // one marker.
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.___0;
        }
        if (text.Contains(_____0._0("q61K7FOtfFWuGi3yulCpPA==")))
        {
            return ResponseKind.___;
        }
        if (text.Contains(_____0._0("awStr3hyiHDP+pfu6WisLw==")))
        {
            return ResponseKind.__;
        }
        if (text.Contains(_____0._0("9x0ido7/zacfBsmeOuIm0g==")))
        {
            return ResponseKind.__0;
        }
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.____;
        }
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.__000;
        }
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.__00_;
        }
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.__0_;
        }
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.__0__;
        }
        if (text.Contains(_____0._0("5BPUX/Wvud3JDMpTitifxQ==")))
        {
            return ResponseKind.___00;
        }
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.__00;
        }
        if (text.Contains(_____0._0("JE72uM+OGxoAbp6KdsPOWQ==")))
        {
            return ResponseKind.__0_0;
        }
        if (text.Contains(_____0._0("")))
        {
            return ResponseKind.___0_;
        }
        return ResponseKind.Unknown;
    }

    public ResponseKind Classify(FtpResponse response)
    {
        // Message is tried first, and EndLine is searched only when nothing in Message matched; if
        // neither matches, the result is Unknown.
        ResponseKind kind = Classify(response.Message);
        if (kind != ResponseKind.Unknown)
        {
            return kind;
        }
        return Classify(response.EndLine);
    }
}
