/*
 * Groups text fragments of a PDF into lines keyed by search words. PdfTextFilter calls
 * ProcessPdfTextFilter once for each fragment on each page. A fragment on the same baseline as an
 * existing line joins that line. A fragment containing a key starts a new ScannedLine. Any other
 * fragment is parked as PendingText, together with the keys that could still claim it. When
 * AddLine later creates a line for one of those keys, pending fragments on that baseline are
 * attached. All state lives in the fields, which ProcessTextFilter resets; results are read from
 * scannedLines afterwards.
 */
using dbAutoTrack.PDFWriter;
using System.Collections.Generic;
using System.IO;

public class PdfTextFilterDemo
{

    private PdfTextFilter pdfTextFilter;

    private List<string> keys;

    private List<PendingText> PendingTextList;

    public List<ScannedLine> scannedLines;
    /// <summary>
    /// Pages are indexed from 1 and null pages are skipped. scannedLines is reset once per call,
    /// not per page.
    /// </summary>
    public void ProcessTextFilter(List<string> keys, string filePath)
    {
        this.keys = keys;
        PendingTextList = new List<PendingText>();
        scannedLines = new List<ScannedLine>();

        using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            fs.Position = 0;

            PDFEditor pdfEditor = new PDFEditor();
            pdfEditor.LicenseKey = "YOUR-PDFWRITER-LICENSE-KEY";
            pdfEditor.ReadPdf(fs);

            for (int currPageIndex = 1; currPageIndex <= pdfEditor.Pages.Count; currPageIndex++)
            {
                Page page = pdfEditor.GetPage(currPageIndex);
                if (page != null)
                {
                    pdfTextFilter = new PdfTextFilter(page, ProcessPdfTextFilter);
                    pdfTextFilter.Process();
                }
            }
        }
    }


    /// <summary>
    /// keywordLeft starts as every key; IsSameLine removes the key of each line the fragment is not
    /// on. Keys are tried in list order with case-sensitive Contains, so the first key found wins.
    /// </summary>
    private void ProcessPdfTextFilter(PageTextInfo txtFindInfo)
    {
        string curText = txtFindInfo.Text;

        List<string> keywordLeft = new List<string>(keys);

        if (!IsSameLine(ref txtFindInfo, ref keywordLeft))
        {
            bool bAdded = false;
            foreach (string selKey in keys)
            {
                if (curText.Contains(selKey))
                {
                    AddLine(selKey, ref txtFindInfo);
                    bAdded = true;
                    break;
                }
            }

            // A fragment is parked only if at least one key has not yet been ruled out for it.
            if (!bAdded && keywordLeft.Count > 0)
            {
                PendingText msg = new PendingText(keywordLeft, txtFindInfo);
                PendingTextList.Add(msg);
            }

        }

    }


    /// <summary>
    /// Walks the pending list backwards so RemoveAt never shifts entries not yet visited. The new
    /// key is removed from each pending entry that lists it; a matching fragment joins the new
    /// line. Entries with no keys left are dropped.
    /// </summary>
    private void AddLine(string key, ref PageTextInfo txtFindInfo)
    {
        ScannedLine rtObj = new ScannedLine(key);

        rtObj.TextList.Add(txtFindInfo);
        scannedLines.Add(rtObj);

        if (PendingTextList.Count > 0)
        {
            for (int i = PendingTextList.Count - 1; i >= 0; i--)
            {
                PendingText pt = PendingTextList[i];
                if (pt.KeywordsToCheck.Count > 0 && pt.KeywordsToCheck.Contains(key))
                {
                    pt.KeywordsToCheck.Remove(key);
                    if (IsSameLine(ref txtFindInfo, ref pt.TextFindInfo))
                    {
                        rtObj.TextList.Add(pt.TextFindInfo);
                        PendingTextList.RemoveAt(i);
                        continue;
                    }
                }

                if (pt.KeywordsToCheck.Count == 0)
                {
                    PendingTextList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Checks lines from newest to oldest against each line's first fragment and appends the
    /// fragment to the first line that matches. Every line it passes has its key removed from
    /// keywordsToCheck.
    /// </summary>
    bool IsSameLine(ref PageTextInfo curTextFindInfo, ref List<string> keywordsToCheck)
    {
        if (curTextFindInfo == null)
            return false;

        for (int i = scannedLines.Count - 1; i >= 0; i--)
        {
            ScannedLine rtObj = scannedLines[i];
            PageTextInfo curTextInfo = rtObj.TextList[0];

            if (IsSameLine(ref curTextInfo, ref curTextFindInfo))
            {
                rtObj.TextList.Add(curTextFindInfo);
                return true;
            }
            else
            {
                keywordsToCheck.Remove(rtObj.Key);
            }
        }

        return false;
    }

    /// <summary>
    /// Accepts curTextFindInfo only if it starts at or to the right of the end of memTextFindInfo
    /// (start X plus width). It then requires the squared perpendicular distance from cur's
    /// baseline start to the line through mem's baseline to be at most 1; the cross product divided
    /// by the direction's squared length gives that distance. Example: mem from (0,100) to (50,100)
    /// and cur at (60,100.5): the cross product is (0,0,-25), giving 625/2500 = 0.25, so they are
    /// on the same line.
    /// </summary>
    private bool IsSameLine(ref PageTextInfo memTextFindInfo, ref PageTextInfo curTextFindInfo)
    {
        if (memTextFindInfo == null || curTextFindInfo == null)
            return false;

        if (curTextFindInfo.BaselineStart.X < memTextFindInfo.BaselineStart.X + memTextFindInfo.TextWidth)
        {
            return false;
        }

        Vector l1p1 = new Vector(memTextFindInfo.BaselineStart.X, memTextFindInfo.BaselineStart.Y, 1);
        Vector l1p2 = new Vector(memTextFindInfo.BaselineEnd.X, memTextFindInfo.BaselineEnd.Y, 1);

        Vector curPoint = new Vector(curTextFindInfo.BaselineStart.X, curTextFindInfo.BaselineStart.Y, 1);

        Vector l1p2MinusL1p1 = l1p2.Subtract(l1p1);
        Vector denom = l1p2MinusL1p1.Cross(l1p1.Subtract(curPoint));

        float denomLenSquared = denom.LengthSquared;

        // A zero-length baseline gives 0/0 = NaN, the comparison is false, and the method returns
        // true.
        if (!((denomLenSquared / l1p2MinusL1p1.LengthSquared) > 1))
        {
            return true;
        }

        return false;
    }
}
