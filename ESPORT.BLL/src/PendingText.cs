/*
 * Working state for grouping text into lines. PendingText pairs an unplaced fragment with the keys
 * that can still claim it. ScannedLine holds a key and its fragments, the first of which anchors
 * the geometry tests.
 */
using dbAutoTrack.PDFWriter;
using System.Collections.Generic;

public class PendingText
{
    public List<string> KeywordsToCheck;
    /// <summary>
    /// Must stay a field, because AddLine passes it by ref.
    /// </summary>
    public PageTextInfo TextFindInfo;

    public PendingText(List<string> keywordsToCheck, PageTextInfo txtFindInfo)
    {
        KeywordsToCheck = keywordsToCheck;
        TextFindInfo = txtFindInfo;
    }

}

public class ScannedLine
{
    public List<PageTextInfo> TextList; 

    public string Key { get; }

    public ScannedLine(string key)
    {
        Key = key;
        TextList = new List<PageTextInfo>();
    }

}
