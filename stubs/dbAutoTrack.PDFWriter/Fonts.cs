// Stands in for dbAutoTrack.PDFWriter (not served): the font handling behind PDFFont, resolved for PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace dbAutoTrack.PDFWriter
{
    /// <summary>
    /// PDFsharp's core build finds no system fonts by itself: every family (Gill Sans MT, Arial ...) is
    /// drawn with the sans-serif TrueType fonts installed on the machine (DejaVu Sans, else Liberation Sans).
    /// </summary>
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly string[] Folders = { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };
        private static readonly string[][] Faces =
        {
            new[] { "DejaVuSans.ttf", "LiberationSans-Regular.ttf", "arial.ttf" },
            new[] { "DejaVuSans-Bold.ttf", "LiberationSans-Bold.ttf", "arialbd.ttf" },
            new[] { "DejaVuSans-Oblique.ttf", "LiberationSans-Italic.ttf", "ariali.ttf" },
            new[] { "DejaVuSans-BoldOblique.ttf", "LiberationSans-BoldItalic.ttf", "arialbi.ttf" },
        };
        private static readonly Dictionary<string, byte[]> Cache = new Dictionary<string, byte[]>();
        private static readonly object Sync = new object();

        internal static void Register()
        {
            lock (Sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    try
                    {
                        GlobalFontSettings.FontResolver = new SystemFontResolver();
                    }
                    catch (InvalidOperationException)
                    {
                        // PDFsharp allows no new resolver once fonts were resolved (by another stand-in's
                        // fallback resolver): that one keeps serving.
                    }
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo("face" + ((bold ? 1 : 0) + (italic ? 2 : 0)));
        }

        public byte[] GetFont(string faceName)
        {
            lock (Sync)
            {
                if (!Cache.TryGetValue(faceName, out var data))
                {
                    var names = Faces[faceName[4] - '0'];
                    var files = Folders.Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d))
                        .SelectMany(d => Directory.EnumerateFiles(d, "*.ttf", SearchOption.AllDirectories)).ToList();
                    var file = names.Select(n => files.FirstOrDefault(f => string.Equals(Path.GetFileName(f), n, StringComparison.OrdinalIgnoreCase)))
                        .FirstOrDefault(f => f != null) ?? files.FirstOrDefault();
                    if (file == null)
                        throw new FileNotFoundException("No TrueType font found under " + string.Join(", ", Folders));
                    data = File.ReadAllBytes(file);
                    Cache[faceName] = data;
                }
                return data;
            }
        }
    }
}
