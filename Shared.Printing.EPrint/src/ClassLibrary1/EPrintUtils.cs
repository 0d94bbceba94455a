/*
 * Holds shared helpers for a printing library. They build document identifiers and copy labels
 * from numbers, render the first page of a PDF to an Image through Ghostscript, decode base64 text
 * into a Bitmap that does not depend on a stream, and read a currency code from the calling
 * thread's UI culture. The class also holds process-wide constants, tunable size fields, embedded
 * image text and sample JSON payloads. No method calls another and none keeps state between calls,
 * so they can be called in any order. The non-const fields are plain writable statics with no
 * locking, so a value assigned on one thread is what every later reader in the process gets.
 */
using Ghostscript.NET.Rasterizer;
using NReco.PdfGenerator;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Shared.Printing.ClassLibrary1
{
    /// <summary>
    /// Static, so every member is shared by the whole process; the class has no instance state, and
    /// the only state the methods read besides their arguments is the current thread's UI culture.
    /// </summary>
    public static class EPrintUtils
    {
        /// <summary>
        /// These widths are const, so each value is copied into every calling assembly when that
        /// assembly is compiled. Changing one here reaches other assemblies only after they are
        /// rebuilt, unlike the static fields further down, which are read at run time.
        /// </summary>
        public const float Talao80mm = 228f;
        public const float Talao75mm = 214f;
        public const float Talao60mm = 171f;
        /// <summary>
        /// Equals 72 divided by 2.54 (72 / 2.54 = 28.346457), so multiplying a length in
        /// centimetres by it gives PostScript points. For example, 8 cm × 28.346457 ≈ 226.77 and
        /// 2.54 cm × 28.346457 = 72.
        /// </summary>
        public const float PSPoint_CM = 28.346457f;

        /// <summary>
        /// Builds an identifier from a centre code, a company number cut to three digits, a
        /// document type and a number, joined by the given separator. Example: ("00", 1, "VD",
        /// 200000193, "/") gives "00.001/VD/200000193". The centre is always followed by a literal
        /// dot, whatever separator is passed. A null string argument adds nothing, because C#
        /// string concatenation treats null as empty.
        /// </summary>
        public static string GetDocID(string cmaCentro, int cmaEmpid, string cmaCodtd, int cmaNumero, string CaracterSplitter)
        {
            // Prepending four zeros guarantees at least three characters, so the Substring below
            // cannot start at a negative index. 7 becomes "00007" and then "007", while 12345
            // becomes "000012345" and then "345", silently dropping the leading digits. A negative
            // id keeps its sign inside the slice: -5 becomes "0000-5" and then "0-5".
            string paddedEmpid = "0000" + cmaEmpid.ToString();
            // The number is written in full with no padding, so 193 and 200000193 give identifiers
            // of different lengths.
            return cmaCentro + "." + paddedEmpid.Substring(paddedEmpid.Length - 3) + CaracterSplitter + cmaCodtd + CaracterSplitter + cmaNumero.ToString();
        }

        /// <summary>
        /// Returns the number followed by the Portuguese ordinal sign and the word "via". For
        /// example, 2 gives "2ª via". Zero and negative values are not rejected: 0 gives "0ª via"
        /// and -1 gives "-1ª via".
        /// </summary>
        public static string GetVia(int _via)
        {
            return _via.ToString() + "ª via";
        }

        /// <summary>
        /// Maps a copy number to its Portuguese label, with 1 giving "Original" and 2 to 7 giving
        /// the matching multiple word. Any other value falls to the default branch, including 0,
        /// negatives and 8 or more.
        /// </summary>
        public static string GetCopia(int _copia)
        {
            switch (_copia)
            {
                case 1:
                    return "Original";
                case 2:
                    return "Duplicado";
                case 3:
                    return "Triplicado";
                case 4:
                    return "Quadriplicado";
                case 5:
                    return "Quintuplicado";
                case 6:
                    return "Sextuplicado";
                case 7:
                    return "Setuplicado";
                // This fallback is returned as normal text rather than as an exception, so an
                // out-of-range copy count shows up printed on the output and does not stop the
                // call.
                default:
                    return "<Nº cópias ND>";
            }
        }

        /// <summary>
        /// Renders only the first page of the PDF at the given path into an Image at a fixed 100
        /// dpi; any further pages are ignored. Failures when opening or rendering, such as a
        /// missing file, reach the caller because there is no catch. The returned Image is
        /// IDisposable and belongs to the caller, who must dispose it.
        /// </summary>
        public static Image PdfToImage(string inputFile)
        {
            // The resolution fixes the pixel size of the result. An A4 page, about 8.27 × 11.69
            // inches, comes out near 827 × 1169 pixels at 100 dpi. Raising the value increases the
            // memory used in proportion to the square of the dpi.
            int dpiX = 100;
            int dpiY = 100;
            // Ghostscript.NET numbers pages from 1, so this selects the first page; 0 does not
            // mean the first page.
            int pageNumber = 1;
            // The using block disposes the rasterizer as soon as the return leaves the block, so
            // the rasterizer cannot be reused to fetch another page from the same document.
            using (GhostscriptRasterizer rasterizer = new GhostscriptRasterizer())
            {
                rasterizer.Open(inputFile);
                return rasterizer.GetPage(dpiX, dpiY, pageNumber);
            }
        }

        /// <summary>
        /// Stream overload with the same fixed settings as the path version. The dpi and page
        /// values are repeated rather than shared, so they must be changed in both overloads to
        /// keep path and stream output alike.
        /// </summary>
        public static Image PdfToImage(Stream inputStream)
        {
            int dpiX = 100;
            int dpiY = 100;
            int pageNumber = 1;
            using (GhostscriptRasterizer rasterizer = new GhostscriptRasterizer())
            {
                // This method never disposes inputStream. The caller keeps ownership and decides
                // when to close it, which should not be before this call returns.
                rasterizer.Open(inputStream);
                return rasterizer.GetPage(dpiX, dpiY, pageNumber);
            }
        }

        /// <summary>
        /// Turns base64 text into a Bitmap held in memory, or returns null when there is nothing to
        /// decode. Callers must check for null before drawing. Text that is not valid base64 throws
        /// FormatException from Convert.FromBase64String.
        /// </summary>
        public static Image GetImageFromBase64(string _base64)
        {
            // Null, empty and whitespace-only input all return null instead of throwing, so a
            // missing image field in the data leaves a blank rather than stopping the print.
            if (string.IsNullOrWhiteSpace(_base64))
            {
                return null;
            }
            // The decoded bytes are wrapped in a MemoryStream because Image.FromStream reads only
            // from streams.
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(_base64)) { Position = 0L };
            Image image;
            // GDI+ requires the source stream to stay open for as long as an image loaded from it
            // is used, so the loaded image is only kept long enough to be copied. The cast to
            // Bitmap throws InvalidCastException when the bytes decode to a non-bitmap image such
            // as a metafile.
            using (Image decoded = (Bitmap)Image.FromStream(stream))
            {
                // new Bitmap(decoded) copies the pixels into a new bitmap that does not reference
                // the stream. This copy lets the source image and the stream be released before
                // returning.
                image = new Bitmap(decoded);
            }
            // The stream can be closed here only because the returned image is the copy. Returning
            // the image loaded by FromStream and then closing its stream would break later drawing
            // of that image.
            stream.Close();
            stream.Dispose();
            return image;
        }

        /// <summary>
        /// Despite its name, this returns the ISO 4217 three-letter code, such as "EUR", and not a
        /// printed symbol such as "€". It is worked out again on every read from the calling
        /// thread's UI culture, not its formatting culture, so different threads can get different
        /// answers.
        /// </summary>
        public static string CurrencySymbol
        {
            get
            {
                string symbol = "";
                try
                {
                    // RegionInfo(int) needs a specific culture. With UI culture "pt-PT" this gives
                    // region PT and "EUR". A neutral culture such as "pt" has no region, so this
                    // throws ArgumentException and control moves to the fallback below.
                    symbol = new RegionInfo(Thread.CurrentThread.CurrentUICulture.LCID).ISOCurrencySymbol;
                }
                catch
                {
                    // The fallback reuses the two-letter language code as a region name. For "pt"
                    // this works because Portugal's region code is also "PT", giving "EUR". Where
                    // no region shares the language code, as with the invariant culture's "iv",
                    // this throws as well, and that exception reaches the caller because nothing
                    // catches it.
                    symbol = new RegionInfo(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName).ISOCurrencySymbol;
                }
                return symbol;
            }
        }

        /// <summary>
        /// These are writable statics rather than const, so they are read at run time. A caller can
        /// change them without rebuilding this assembly, and every later reader in the process sees
        /// the new value.
        /// </summary>
        public static float QRCodeSize = 115f;
        public static int PSPoint = 1800;
        public static int PSWidth = 217;

        public static string LicencaPDF = "TO_SET";

        public static string ImgLogoGALTALOR = "iVBORw0KGgoAAAANSUhEUgAAAG8AAAByCAIAAADS7xhyAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAABvnSURBVHja7V0HVFNJF3600LvSu2vBCoiigAUVCwgqIgJKUXfX1XXtveHaO+paEF3FLoIVFMQC2EBBULEhpJOEEEihhpLsf19IIrCUgEFhf975Tk5OMnkz882d22bmBfmn65LehXRR0MVmF5tdbHaEq7qAXk0mV1MpvOLiLjZbcfF5vGoCvvjCecbvv+f5+AAobu5kZyeygwN5+DCyiwtl6lT4MN/Xl7V1S3lSMr+0tIvNhhePw6lIT2ft3JHn4kLo14/QTQenrJiriMlVwsAbvKoyXk0Fr6qCU1HCwudKGKy8LF5dlWBqSrK3pwcFlFy9WoXH/cPn/7+zWU2hFEdE0Gf5Eywt8BpqKGtamkS9biQzE7KlOYBUH8IPLcyIxoYEXW2cpjpOXRWvrU22H8zc+mdFWhq/kvv/yGZNUVHxuXOUEU4giUAiobsuEEQyNyVZmgFZ6JvmAWUsBTA1Jhro4bU1cWqqxL7WBb/M475796Pk9MewWZGaSh3vitfUAHkkGuqDJAoJapHEppiFVxMjIgyMhhrBypK9a3cNjfbfZ5PHZrFPhuH1uoM2JBoZtJG+pkE0MwExx8rJwmhVvHr1X2YT5IU+b26unCxBR6vtktgMxDJuZoKVl8cbGxWfPvVPTc1/kE0wu9SpU7FycqhIgiWROpUNtaq5wA1QZu7aza+q+k+xWZWTkzd2bK6cDNHEqN2pFBNqZUHQ0capqjBDQvhc7n+EzSoCgTJ+PBYj//2oFMPKAkwTTlWVuW0bv7Ky07MJupI6ZQpWEQOuTLvoyhZhaU7U0wX/iXVgPwRbnZhNXkkxfc4cnIL8D6NSRCjYPby2RsmN652YTRAHHEglmJ1mqLQyJ1tZkKSCZtUIXlmRNHhwNZXaKdmsfJdFsDDHa2k0SSV03sQIInGIu7EK8t8GOay8HEREzUQBRDNjrIICPTi4/SKldmSTMnkyVlGhGZsLoSQ421Q3t/ygYJqvL83Xr+3w88sPCCAPH4a6X7VeZyM1mhL1u+O66ZZcj+5kbBafPYvX1UGjxqYFEw0r+/UDEZZWpcw9u0E8ic0oFgszvLpKnuPwKhyu07BZRSKRbW3wKkrNKTIhm325r19Lq96iLVsIWurNswkDDOaIfeJ4p2GTExYGNrQ5wRSyqU7sa12RliY1NkM2E7Q0iM0bPTBH6qpUd7dqIqETsAkOZr6XF15VuUn99WPZtDAjdNchGBuWREd3AjYrnjwh9exJAPPafNjz42QTzBFWUZ4eMFvqC03SZrOmhrV9GzrNW+ySmM30dOnpzRCJ2LSywKkokQcPrvzwoUOzyWMUUCdOxMnLob50S/GJ0AplSc2ms3Zsb8EKiRMixoZ4DQ3O6VMdmk1uZibZzhavptpydgOivW46xJ49WIcPld6LLb5ytTjyGxAVVXLzBj1wNrF2RaSlKJbcwzIHQRhr10rXk5cym8WnT+E11UkSJtXBTJkaE8xNCfBqbEQw+RYYE8xMINohASSoGmJZnBKG6ulRQ6d3XDaZ23fkIghZ8rQbUGCoDyEK0UCvVSDodyfodWsA4TqdZNlPYjcdGABuxusOyia/upqxfAVWBmlZaQonuxnRQD8Xg/mCUWgtwGcURvoWZl/RytxSrpxc2eNHHZRNmDW0ye54jLxEbILeBC/K2ho0JjhJrQVjxXJ00bhFg9P0nIDJ/gVBShMSOiibVVhs3rAhBA1ViRLsYNPV1Yj9+1V++tQW8x16AC+JM9SMyrYyz5GV4Vy+0lHZ/PSRPLA/QUtToh5+m/fO3LXzm9gU5FVzZWVZ+w90UDYr370l9exB0NXuJGxaYOVkizaHSHGJWKpsvn1L+smS0K3TsImTkyvauAGMZ4dk8+MHUn9rgs73mek7pCKbrJ27pOjAS1Vv5ubkDbEHjiS1QhqoFeK+fdsWK7R/H+EbrZAlaoWKI851VA+JQqW5jsMrYSTykCzMQIqJfXqVXIus/PCem57GTU+XCK/TK7PeFa5cCYEpSXJ3vVEPSUamND6+o3rvXG7BggVYWRlJvXcTI6KZSZ794Dyn4XkOQ1oBx2GkftZEU+MWUqgtTQ4I1csePuy4kWVhSAg0kSwhmwIZASecoKMFnkDrYKAnuIMJSqgYrdlXg+761NWqSHnRcdlkHz2KU1FC9yJI2CtTY7y2JrjxbYFGQxD0dFuxX0FNhTLSWbrrGVJmsyw5mdSrJ9iHlg0RSIeRPtHSguLpSfP3p/n5fSPy/f3znJ0IRvoSjWUPSyyCMBYvlu72OSmzWU2hUMeNxWMUJMoWq6uSBg6o/PxZajMj9CDqNjW/uieECQ6jwD58qENni/ncSsaypXh1lZYFpD3WhTZvwmtqSLSIoqlOsu5T8eJZR19lK4mKIujrofFlh11lszQHwaR6Tathsjo6m1U4HGXsGLAJP0A2JVsBJurr4XW0OMeP/cPjdXQ2oYmsAwfw2lpgZDri7gRBDEa2HVT5JlPqXW+XvR6VX7LJdrYETTUJ2OxbIcWdM39uaYFNwVYyvJqydJMd7csmmpXYuhUHk93EsKUV4H7CfUg1Nd8EmLN8PnPnjhZsOriZ0KqeP0lx89P3YBNGnjTcEaem2lzH9LqB31e0fh376BHWnt2svXvajv372IdCaVM9CfrdIWBtUjBNjbAaqszt29qp1+24f7Mk8hpWXo6g3625eQexkK42+CtSgLYGSmWz8SVWRZns5tZ+XW7fndqFy5ai5weaEhbR6TNpoTkqLdFdzvhuuhVPn3RWNnklpdSJE9CNnN+S7JHG2SHQKnhNTXbYiXbtb7ufcKl4/ozUqwcae/yoMxmoHTcADV64Zk17d/Y7nL7il0ZexaMHTDRJkmfqpHiizdQY1He+r28Ng/EfYBP45HPCjmOVFIXnM76bkEJFJkZYJQzV3b2dNrr/CDYFV/HfpwnddPGqKuj5wPYmFB0zU2J3XayiYv7P876DVH5vNuEqj4/Lc3TEqSoDre114FKwfAaveFUlvKZG4eZN/Iry79bB733avyo3lz53DhglnLKS4FESUuaUbGVB1O+OlZEh9bXmnAz75/s+keIHPImCx+FwwsPITk65CELQ1Sb3sPw68dvgSIl/YmVOtjQD9xanokwPDOSmv/7+XfthT0kBs4DmlQ0NcmVlQME1PNHXuiUzKG+MU1POQRCqh0fxxYvtkdHo0GwKNWlycuGmjURzM6yKElj8r0+ekcTImKFPmyHo6uA0VEEkKW5unDNnawroP7A7HeLpUtzMTFboQcqokUTr3uhZM1VlMP0EbU1Cdx1027GRgRAGekS9bugTfzTVcAL2YRhINjYFv/xSGhvbrod7OxObtVcNjVb5Pqs47Dhj0SK6vz9lpDPZZhCxhyXB0ADfXRev141oaky27k12GEJzm1jw87yijRtLbt+qJpF4JSUdpAsd76l8fD6/shIsVWV2dkVqallCQumtm6XRUaXXo8tiY8ufJHMzM4B3Ppf7o5Rjp2KzM19dbHax2cVmF5tdVxebnYtNblV1SUlZCaeEzSpmMTkslhBsFpvJZFWInjEGrg6TWcwqYosLSIBiJpPN5nD4or3oNTxeqaCuEk5pfZSUFJeWV7T8+K2S0rKiIibaVLg/E1rIhvY34pihJcs5aJlGGsYsYpWWlkuZTQI5/3L0A7cF2wxsvA3NxxlaTjSwmmRgicLQ0k3fdIxVr7E3bghPh3FKy+ycA/VNRorLtAhDK3c9E4eJ7t7sEmHTPxKpQ0YFG5iOgrrqwdzVsOdk+xkrQ0/dePMhl9/0SYDVG7bpGfU3tJosaKFL74ET7iSkNChDoRRsPHjOyNHf0GxMow3TMx66NuQIX1psVldVX7mVaO/xh4LBaMTaU97WR8neV8l+ptJgIZTtfZF+01T7TYu69bj2J8VlXKtJC5A+nnWLNQ/loX6IxQT70cGlIqHD5dH7evwONaI3qQ/M4JlIfy95wzFm9n57wq4RaYWNtnzhqgNIN2dlh1mCFk7VsZsRn1hvr87L9A8jJi+SNR4rM8hbePMGDbOfiZiNW7QjXDqyCVNqz5FLKn2mIL091IbP1nAM0HQKROH4FVpOQfJ2M3XsZt68kyicYmXc3lMWywya0aBkM9AaEYz08nQcN79MxCaeQredvkzO5t83EbTBMUDDKQAzyBuxmOgxLwSLz/t345esOYQYjtEaOQdaiLH1MRw260Hy16c1fCHR7MbOQ8wnqA0PqL2n1r/hHIj85L50zxkpsFlVXbN1f4S81UQ5G29NZ0E3HAO0nAIaVKntHCQ/uCGbfQRsajXaxMagPTIY6e3p6NoIm42VDxA1JlBl2CzEcqKr94pCBqsxNl20RgZDMYztDEMH/7pszvx9B2Lmqu4ovJWmcxDcShGVR18xFAf7Iiaui7dLQzYvnY/VNp+AsfHWcg7SFNWqMtQfeoj0n4b0nyp4nYYM8EJ6TFLp4RZ1XXjKgVNWYTgGHXbQAJJi4HREf/Rgh1ml5UJTlkum9R7/KzAlrEUEmYHeSkP8NIYHaIkIVXcKREzGec4NYXNKJWQTS6D2GjVXtr+XlkBKoIwMtKHnZEX7mfI23l9h640YjVmy/eS3svnqTbbZwOmyvTy0R86p5VFt2CzZgdMx/aZZuf46dl7I2HmbXeZsGjNn09i5m0bNWjNx9rrHTzOEuUsuN3B16NiAdRN+2SIp5m8d7bPy5yW7y7nC7eh5Bczg1QdH+q8eI6ilFuPmhQyculTTxhs6D6pWLKFqQKi287Gzt3h1jFIzbB65GKuISp8fDAkQiunlMW768siY5DtJ6bcev6zFzUcvbz5+eTnu6dvP+G9is7KmZsWW44juCO3R8zQFakXNYRZiPdXBb3Vk7JO3n3Dk/MK8/EIyjVELIrWAQC0At0WcDSpkcmgMJr2Q1SzY+QwWlV5EoRfBK5HGAAbFdFTX8KgFTAKlQFwLACr9jCO/SHs/f91hhYFeikP8NJ2EhIIOtbCZwSxiS8Lm5uNXYUqpDPXTEpgBEO01u/5uL38zMytHc4CXop2PlkDfqw+fDXWPDt74CZfXQbxlcHu3/3VJtqe7hkgFqTnOBoXzd3SCJGyeikpQHeoH81pLYH9krKcMnbbk4Ys3WV+IKW+zX7z9nPkJB04on8eXApv3H6QgWo6aojmOsffVGzzzC4Ei6SpFBXf+nyfcftvmtWzPtGW7G4XXir2uczauP3iuiNPGjG9JWcWcpXvBSoAFQ028Y4DMAK+JgRtqangtsvkJS7EAe91/mrbAJMBvlQbNMHGZ13fq4h5uC63cF/Z2/9152tKVW45L2Osm2azh87f+dRnUv9COD58t28dj1a5WPEAI/CpT118Qq0kyg6aj5qUxyNjOALMzeuZKcgGzzRIKo44xdFF3EvobsgO9HSYtqKysksSmBy/cjpiOUx02G/QmOAkw/xTtZsrbzkBhh77KDpgOst/TMeDq9YdVLZ1kR5qRrN83HwPfu9atU3ecjdEfnfE2uzVSw+3luQgZMF0DXNQmgLpyVm6uQRuojLazmY0j9/dYBC6BtqCpcoO8B7ktLGRxJGETTKXL+PmI6XiY7+AeaY2oA5HAwjjJWXvKGblEXLvPa/b4dZNslpVX/LrhiJhNNccARd0ROCy5VWz2mfJH8/6mDjiYP7mPn7ORymj7YRMskTp0+nLEeoq2YBrJD5rR320hTSTszbMJ1+t3Oe6z1sn18QTfCBqDoie8uiF9p2oIrBM66qOC5Xp79Brkjc0htYVNbmUVeFgQ/IhkM0DedPztRymtmOllXEs3iCyngAtS1xmuCwj4QC5cZ62lfMNMT32Trefgh7Hz0XasZdPb3m0h6FMJ2YSLSmPsCosa57dm1JTFLtOWAsZ5Lx8EYXFPD41aCR0+W3v0HFBKK7adFPvCrWCTz+efiYxHjMdqipx28HKnztnYKr1pNWE+jLO8zYymgIEQ2GjsCN/Ved/AZtStRETHWXOEsJ0yA7ztJi6srq6RnE2hb0tlEEg0EjkfkEctePcJN3f5fkwfT7HDIG/vazBsFpGc3xabnpSUhqg7aApsJUB5qL9y32mnr0n6AKGampon6e/vPX2d8OJNU3iQ8uZ24itwRyqr23h6lEzOtx33C6b/tNp4BqIjcOPmrDkkzipJzmYjGvkLAWPgojZ8togBP81B019n5bSFTQI5f5jnHzK9PLRqh90pEKSp+1C/s9cf8ng//o+m0BaSaI5Tl4C+EwumsoO/ouX4Nx+xEsbpzV94LBmsBfiwX9m083me8aktbAJh5y7fg1hNTZDjqDVwcv291PtO+3Xd4ZiEFyB3cc8y4p4KcTc5PS45nZJfJJJNXtKr93eT0uKfZcQ/hwKv7yan3X2S3jiSUdx78vr2w5TE55k1Il+krIKbmAY3SRfXAoh/nhmfmHbgVHQP0GU93YU5C4jZnYOQHu6OvivFSrNFNiH0yiFR8RQ6Pq8eIMz7kEOau+ogWCdxdkJxqL/OAK8vuaQ2xukkGsPVdzViPl4TdceEeTClIb6yvSYrW01QQhOCvkp2M1EM9sX0ndqt/7RrtxPFevMnt4WY3h5Kdj5oltB2BlreplnY+SiYjnMeFVgsoiOXTOvnuQiUl7AWu9qEo69yr8kKPdzAGdJwEiU+nIPA/qj09HiZ+VnyHNL8ZfvspiweEbRhRMD6uhgVvNHaY5GC9RR1kWCC+yU3wMt+8qJ8elHbc0gp6R+sYcyt3DTABRN5yOrDIWb3VxnipyyCylB/cC01B0y/cfuxOEqxQm361K9lWoIqmlib5DB6btnXbHH+QM8/wFlRrlMXeisHf3WROkOpHBGkaDsDYz5h57HI6hqe5GyOHPsrou+ChhL1c1QAORtvcRVawwM0wJnTdT5+PuZbs8WPEtPM7X0RiwnqTqgIaDkGirvxtT+gVe18dGx96mWLQe0O9P534aaATtVeHo7jfq2X3/RaCjLYeHk02REIXofsAC9ZE9c1O8LL/rVSJGRzRDA0G2PTkE0XzyXgBdZNNjbaNa2R4B65gOOFb9qgt2Il42FSmt2k3xDzCbIDp8NM14BQzAnthhjQXAV7X53Bvjdjkr5671OXyNj4aNUp1jy0Rs0B/9TR9be6bNp5L5e39WlYUmDB0TQrxKY93IwHzdh9PLK0ohFPcMnaw+DnaY2eCy1UHOxrOHz2wydfN8q6TFkKbj+amXcOrA80FkKzfMNmgScLHbcbGfTlY67UVtne55LW7DljPnquOnQApgYED70mI73cBa+TYYQh4FUyc70aLV5lqzAeEYQYjhEWkARwT12nwcNnFos85C8kqpXLPPBJ65cUVNpvmoKNt579TO+FO5JFSdV/Xwv+2IEo2CB90WUYxGSc5k9uMQ9Sxd86uQQh2k5Ib0/kp8n1AOEQ1AKf9/fStvPx+2XLB1zLcWCrV4DB27oSk7Rge7jngm0egRs8A9d7Bm0QYKOb3yrfwDUpL4QjD5ISuHyvu89Kz+ANojItIXjTRK8lS5ZuLxNJGYletHDVAfeZK+sVC1zvMW/z7HWH9p25mfLqfRG7ufzT8WOXXCfN95y7GX7o7rvKL3BDasZH8bcb1+2dOGWRZ8B6z9nr6mHW2slB6yf/tm3l/oi4xy9ZbIlSXG3cnVBaXsFgcgoYLEYd0BnMwkJWlegvpviCbDG9gMmoX6w5FLLyC5hFRWx+nWwxC27CaHiTgkI2u7iUJ8Ej4IqLS2n0Qrgz2kJBY8TpJbjYLA7YaAZ6//ooYELvCpicispWhBVdez26ds50sdnFZtfVxWYHZ5NIpYeev7PywLlt4VG1No7CYGXXiQouxCQ9e5kFhjgrl4SjFpSXlIEZranztKFKbtXR8zF/HrlcyGRX82qIVIb4W255xYkrcRsPnC8XxOb0InbtIgSBUsDilKa+zV6179z9pIb/6EvOLwy7EkfNFx5HvfUwZf2+CCK14B/B5hRo7dK9Z3eeug6e1pOMj2sPX9x+6jo0kl7Ifv8ZPQxcCJadW5lNpDFYqOuTX8QhipI1tx6mrj90gUDKr61l+f6I1aEXrj9Mrayqlg6bj5LTtx26ePnuk9tJr6oEWdizl++uCzkqrP7RyzWh5y/FJsP7uKT0mISUExdjIu89EbsvwMu+8OiwS3cvxyQ9zfj4AUuKuP24dlRyybS9Z26EXbt/Pe7Z8p2nKPSixLSshJQ38NXJyPsPXry5Fv/88IXYQxG3j1+Jq5vJXrkvYmd41BcCBWq5cf/58u0nz19/eDg8OgebV86tnLV8X8SdxNjkdKAgm0AJj7q/YMORu0lpnJKy6ITnD55lHDh2NSHxVehZ6BD6nydHTl4L//tGbabm4Pk760MvXLuTRGMwz91JCo9OiEp4kf4B2yD8bzub8Q9TIy7dpVGFgpBLoO47dnXx2oO37z9HU9/3X6w7cOF5OvrvMkxO6eJtYQs2H627avYs7f36vWdEAVJ5ZjbuWOS9yqoawZrMl0NnbpYJNjTEPHoZfjE2Jjk97jka2Bw8HwPjFPc0I7+IjSPT/9h8rG6qcMnuM2FX7nG5la+yctwXbKMLqtt96vqVe8+Ast83Hy0qYtV1OcMjbjKZqMgnvcyCb8Mv3Vu5PfyvczG5RAo4oT8v27v3yCUiOb+0nHsyOuHczUdX7ySBYB6PjM/Iyqmq4EpzpscmvFi46uC+0PMwQXg8XmrGp637I4IW79p7IpJbWVVaVpGS/nHe0t21k/f+04xLtxOr6syLF2nvdx25VF7BLS/n1tTwQDaPRcazOCUgOK/eZB+/EANcwE0Sn2WejYyPf5F541FKCchIxO3YpLQ7SWkfcsk4Im3Z1rC6TaLkFx49c/NO3LMn6R/8Vh+AZsD9/7oYGx3/nFVcOmrGilNnb2XnEIUBFYW+/9gVskAPvPuMnxi86cKdpMA1oYfP3QExv/f45byle//Y+NfjF2+geaDQhvmtPnLuNkjGiaj7G3afvn7zMTW/iC8tNuMepKwIOX4qMv5W/HNGETs8Mh4mS3FJ2c4Tkc8zPmV/IR45Gf3zOuHiQdrb7MjYJ6VlX3fiFrKKD565uTfs2unL9568AtVKW777dPiVuEfP31DpzL8i7uw/GfVXxK3dxyILWSUQmK8LvXAwPHpPeDRotbCr8fD5hv0R1+/Xex7hhci4VdtO3nyYCsNw5vpD0MigfHYfj/yCp8CYLQ85wShki5eGgM3QY1fzBGyCHggJvXgs4nb41bjjF2N4PP6CP0+QqAWZH3KPXohhMNkwu+8kvjpzNS4Xl3cy+sHuk9cu3nwMU71KWnqziMmB8DwtKyfzIxZaQ8ijw2yCz3PwFLogXEt9/TFLlJHmFJfRBSJc9w60giKY7zBrYGJVVlWlv89Jyfz0AV1N5YNlePkmO/XNZ7gtaq+qqrO+EEFvQMlarfIy8/PzjI8NgsiMt9mpmZ8ZLPSvwIo4JVD+9dvPOBLtH/Q5dnwckdpg/TUP6hXFiGxOST6dySkuBZMIEvDmM56HPuqyCn4FbcsvZIFOB6EBcaEWMF9kfISOE/LyeTxel4fU5W92sdl1dbHZxWYXm/8n1/8AmOQ/2Ua7sSoAAAAASUVORK5CYII=";
        public static string ImgMB = "iVBORw0KGgoAAAANSUhEUgAAAOEAAADhCAMAAAAJbSJIAAAAh1BMVEX///9CQEEqa64SYqovLC0laa09Ozy7y+E3NTYyMDEoJSZIfLZFQ0RDebXd3d3z8/Nsa2zGxsazsrNWVFW+vr6mpaVgX1/s7OzU1NSFhIXNzc0AXaitra1OTE2RkJCLiop5eHiamZo2c7JRgrmuwdvX4e0aFhjk6/PD0uWZstNtksF9nsiQq8/NlCzxAAAMhUlEQVR4nO1da3ujLBOOjWHBJxtNTDXNUdPDdrv7/3/fy0kYBRPTCun1LveX3SoBbg4zAzjDZBIQEBAQEBAQEBAQEBAQEBAQEBAQEBAQ8C/g1/sP93hP70Uv/X3eTX1g9/zjLgRfptPZgx/Mdj9/+Sf4Z+eLn+D47p3g1CM/Bt8UX3aeCdJe9CpwUu8EKcVnnwy9j1EGr+P0HgQfZh/+CL7fheHD1B/Dvy2GM4doMdy9emP4AUqe7n46xBS25dSfafOsGe5e3Bb1A1CcOi4LQDOc/nZdFqB4F4Y794Wd78vw7L4wPenvwXAWGI6AwNAJNMP/3Bf25x4MVaGzP+4L+63UhUeb5r1ZPE09mPu/1Ept5r4whf9m3gYpnYiyE3c+96PS85SaxdOzn2X3825Gzfudc/OpjZeP84e3if/+cT7/8TcJAwICAgICAv4ppDfabLemvzPWGY5jXDwOrHVZ5ySOUbV2W6vxsMQERRQIJ49D0h8TLNKT+ab7rjwWeR+K7LhajF/9IRWOFEh2PX2OVXKU7NvvlpT8BWCczIcOlPFQxxEArq6lzxFMn7RGaplEV4GTozMuViw6lYpXl9PXpJ0+KcHLJxQNAMZLp5Q6KLqVwheTp91eQhV4exjEkDaLx27sdiGdihcl5CM2agvm1XwYQVpI5ZjXpRqj4lJ6S2VBiwxm6JFiZY6r5IJE38ZGclzr18MZRvEgxTQCjGlIq3xhklgaBE5EzZAqBgOoLYU9qUZbq/fLGkPORO1RrXJDx0cTpzwGHFHugR6FOeouyZq9MWtZVfV7xTC2d1D5BJoo9mL0lTaGqNewsWqDRL+/xrA1kdFhZDJWLGwM21ocYGNNHevU1xnCEmPDqnWAJbHVGYpHCLvJAtgMYDhZKYqXRNpoWNkmVp+sSa1dGBFtgw1hCAzb+dh0LKjtDGOr4djXHNqSHcRwrbJJPCwzoH6D/7XKmoM9MRjTgxhqleNjIma6pgjOMpusgVIJneAPVZJBDLWGumwCjwM4MqE6xxabCrZADNQM6PBhDHUpV1ZqYwCQmsMOjSIzLRC7tNsI/GWDG/sQu+/DtNUTa1DreNtN23q7mRxAh6s0gxjq7ifuV8JgarHZBGRla2HLAXYvmDUCOjxWIvFGWepB0mx1vzCJeAQUu5IcLpXxvjUrNZ0b9WHsXlsADcdmfZcFBGTPagY0KVEjepBNo1rVh2EKq8nmBNxH6xQPVUU1MRpHYADDjW7FPuNwTHSHWkeaABhSaEksNb3OcAla6qLAHQlAXIh51+0phaKrSaCQOjWprjFcVLAAH0tgIPJj/uAEtTqQA6VhDaQ2lW9huK0VThFc4/cYvyMDSA+htqFlBi2O2pSyepRqiWEwLPMY7NNEEJf39EYC7AdZXkfrNYCaUvYYqKxS+QZD1L9F3LfMHhUdhc8AV0h6qC0t1k7RncMWhj2LM/4bDzapofA5wITTiwZosTYbT5VF5XcZ9vLzoikm0H7Sk661gpDPWnKmqZpN5XcZWvdIRDsVPjZp4Ja+MoLhbhNZGWT09AE7i2qd12V44aAGJZUHhiebbQlW8o3Gsq7+ocpvVpNdhk/985D+CrnX+HB9oCQb3PUVO+/wsEIveEBnq02zLkPbHjnsRmOJNjaAaiDqIdxRE1WHckavBW2rfENbLDDpnnRDjonryQjHkH5adWRNapMzEyh1lf1lsWn2VdZCHpMeu8kFQB2BgdEalOv2ESNU01Bz9jM0scxNQ8MR4DirwHPQs6wGnT8VLCp/2D4N2PZW4toNNkAawg32dqdtOl2qUJlyaiDD1iJxdFoAYM3XWtG3J57NBOAAq34iJcZQhmCZ6LQTbQqfA8oaeITaPkqxqPzBDHURTleJlk4QsJzWc7QPpi1DYDhDbfS7XGNYJpKE3drqNLdlGg9nqBffLrf2gcJP2m/sq57OlLGI4hsYqunt8hQRLvrab+zfp3USWVT+DQxVI5p7z+PBYpQ0yCzjFJwxCZiLxhsYKjHX/9XAl9Gn8Blsp99GrcEol937mVHqkKFtcaBgTkRzh9qUVJ+RNA5HqW2Bp2DKGvOwD2gbuX38GW3hUNLYFukKpqwxlwGmxfAJje/ymLQ2ugCi+8GbZTCZKv8TVpvL79v6FT7DuiNrLI0AJ7JYNw5luGidPTuDbcMToG252U7CFoYwHrp6uvLFwFgA9bctYY4tWdM9TmQwt8yHrYALODxcrvLBwYPNvm9/H239uMc49tBfX2Z9OLR2MSLisAvt34sAQFljV1qHrsoHX9D2Arab22Ng6wEgxOVPMxiM3cgbvoIWcHo8c1Hhc0BZY01g7CjfyjBxeoQID+LtS7STStHTBIbKv5Fh4vaLoZXlZKUNbdf0CLzVlxgi+9AfD0Bf980GqbfQW09VFt0sbIuuPsSF8yNS3Zi927LbKMY4PvQqtzlqZ7Ed4Nkl0hPk4btEVZ1LluFmdcll0MiiTq73IsIkKfw4Z66YpyTCX/m6bC2y0IdI2yy5ApQd195cEMvjAeX1l4obIYuAgICAgICAgK/g148X7wH8u3h9eXEWuS195tdZ3OeuCYlXdqXG7uyI4wMPljjzGr6wg187WQcn1100QZlnPkNQdtBEa3UTVVQFLfV7DUML54ahk9i3z9+IoZso2w/fiqGLiaiD3X4DhlMH0lRfS/ItGDrQy/8UwzvcvSQx88PQ/X0IfdB3ozgJQg1uYbhXJ5518HIXdtuDxn1s09czuDjEhSwAV6/MptOf//lG65o3Jxr/t7frc67fquPmdqvXO9zT1QdHws7bZYDX4Uhh/b3PPVYWuLqC7R7Xydnh7AY2/1cC2jF1dwHbx7cYp7MHZwQZxftLG8d3Trzs7sxxunN98Uv6+6efK3Lt9+Y+/PVhE6evPu45tl19/BrOxgMCAgICAgICAgICAr4D6nmunQxWh8OaP1NOLI/RajLJcuExkM0BDhv+fCn/LMA30JtTPs+Ul9tKXylT5sK1avOU8x9VIkF1OFTOXEgfE4TeGo+HJftjOynfUBNrKE1QMlnFmHuor1q+iKhYx/g4aULoIUyar/krmk2ECBafxmcxUSH3nzC/3YUn4N/2L5lfFY8/RFzdycI805RHF/M7xyfmzqYZRvFkhYUP/uItpsDMzYUiqenzE3PNI+Ixku6LBf0vIVj6JrAIKcop7gkxd9+MJYh5HiltYlqmSO6mG7lfl/Qq5O4ztDZ9DCfpgmKPUcb+XUz2giHZsr/WWLpF1SQi1XbzSCIUSYYRqQHDNc2+2vAsUhaiBqH9ZvNIx4IbV+CEBWaRHlsVig4sJGsvQ44labpEMpTewzQVfx5Lx/MF4RE0eB823mmcYYFAdjmSfp3pATkJOkDJYBZyT7IhrCc+yVA+X5LGaZl2SyEYZkgm4gwT4FFd6j8WsZPw85uYNiERMURrTP9PS0w/xTDNEe+7GjeBwGg2sWg3mkh4iTKG9AGGmSlvq4OToNBrgqrJkTc2m1HrCXOS/ATDDMWynyqk3Bj5K57DIhG3gEmGOiocL1+iQD3ugV/CI6YNT4cKneRrwtqWFXM7wzV37eLPc1bP+ul0Oh15zCKew2RP+3NvY4hdMzwh5n+esblPR1kt6nA7w5KJfhQxtUmHfMmULHdmpoNCMJxUmEXWuwPDDDGvzy2ltBQTnU2jNFZRdvh/h8xDKvpPmOVAxwPzhhPhdKmQlgyZwzdmDdqeh+5H6VzMblZ8E5+b/qMF3JZJxmGylA/QJe3/hFZ8T7GqEH3fMKQvUNbIUpUZU8HN/4mTuNeyfjxAOle4WybctMYqELVxqAIA/vL9DCtE1guQlqdsGDI3TDpwKUMEg6YR5T59xD2u4l+CGo+4iajAfHpZyBHCLLmU2leUNxtX2lXfZCi12IJ1gn4r81IMxYWClCEdzTpkaU1/z7XLkZZpCUnxVdA6zJuCRHCalI8yygyTomAa4CjqhkUAiKOFoQwNURCm9PgzCT5iNUPuAE0Zsjgacc5/U4sJQouihil2ER5SKdySygbxCHN/7CxmER8ilIjRmhEZACJZtxnyKzyaOBCI9vcRA6d9KnXKNNEx0pj5tmHhEpH8TbKllgLPgTl1OyBIVwuJNEDWlbQnqoTL8tU8ISTJmwlTk5gwvC3o2qr5zebtjVqZ4gVhqenYW729acMkS2izzRNV9bJAnH6ZJTI7NoX3iBU1d7RALE35vGym1XYLPeU3S4ay9ZsFI7NsIObWBspDlldqW/elW5WdWVRAQEBAQEBAQEBAQEBAQEBAQEBAQEBAwP8R/gcbj+njWFrvMgAAAABJRU5ErkJggg==";

        /// <summary>
        /// Sample payload in the form of a JSON array holding one document object. The object has
        /// header fields plus nested arrays for client, company, detail lines, tax summaries and
        /// footer, an object for open totals, and fields left null such as the QR code and open
        /// documents. Its due date is the text form of DateTime.MinValue. In the tax summary, the
        /// 23% entry has a base of 16.26 and a tax of 3.74 (16.26 × 0.23 ≈ 3.74), which add up to
        /// 20.0. Together with the exempt entry's 20.0, that gives the footer's total of 40.0.
        /// </summary>
        public static string Modelo = "[{\"empresaDocumento\":1,\"codigoDocumento\":\"VD\",\"centroDocumento\":\"00\",\"numeroDocumento\":200000193,\"descricaoDocumento\":\"Fatura/Recibo\",\"dataDeEmissaoDocumento\":\"2020-09-16T09:56:00.24\",\"dataDeVencimentoDocumento\":\"0001-01-01T00:00:00\",\"operadorDocumento\":\"ASSISTENCIA GALTALOR\",\"criptaDocumento\":\"iTf21kpdevJcybwrTJ1MnQx9+d4HGE/wxRyd9H/J0fltQnzBVaf09sFqt6X8Dv0EMQDTEuUNGFxuAj0lC84O78tnPig0x90DZnI1B7yOu7VnOXd0nFkdUDNYla3iVWxt1tOzGlv7LYSJIZtTq2yS9DKitn3JALaU4MHO1kf+bQI=\",\"certificacaoDocumento\":\"1567\",\"entidadeMBDocumento\":383472,\"dataLimiteDePagamentoMBDocumento\":\"2020-09-16T09:56:00.24\",\"observacoesDocumento\":\"Observações com bastante informação, de modo a verificar se a informação das mesmas é bem transmitida no documento, efetuando as devidas quebras de linha\",\"meiosPagamento\":\"Mais Vantagens, Numerário\",\"viaDocumento\":4,\"copiasDocumento\":1,\"impressaoDocumento\":\"00/VD/200000193\",\"SAFTDocumento\":\"VD 00001/200000193\",\"anuladoDocumento\":false,\"documentoAImprir\":null,\"codigoSerieAT\":\"JFKDS3478\",\"ATCUD\":\"JFKDS3478-200000193\",\"QRCode\":null,\"DocumentClient\":[{\"nomeCliente\":\"JOÃO EXEMPLO (ADMINISTRADOR)\",\"moradaCliente\":\"RUA EXEMPLO, N 1 \\r\\n1000-000 LISBOA\",\"telefone1Cliente\":\"\",\"telefone2Cliente\":null,\"eMailCliente\":\"\",\"nifCliente\":\"PT100000000\",\"nifPais\":\"PT\",\"nifNumero\":\"100000000\",\"codigoPostalCliente\":null,\"referenciaMBCliente\":\"123456789\",\"referenciaMBUtilizacaoLivreCliente\":null,\"referenciaMBValor\":0.0,\"numeroCliente\":null,\"escolaCliente\":\"\",\"turmaCliente\":\"\",\"anoCliente\":0}],\"DocumentCompany\":[{\"siglaEmpresa\":\"GALTALOR - Empresa Exemplo, Lda.\",\"nomeEmpresa\":\"GALTALOR\",\"moradaEmpresa\":\"Rua Exemplo, Parque Empresarial – Armazem 1\",\"telefone1Empresa\":\"351210000000\",\"faxEmpresa\":\"351210000001\",\"localidadeEmpresa\":\"\",\"codigoPostalEmpresa\":\"1000-000\",\"eMailEmpresa\":\"info@empresa.example\",\"webSiteEmpresa\":\"www.empresa.example\",\"nifEmpresa\":\"PT500000000\",\"nifPais\":\"PT\",\"nifNumero\":\"500000000\",\"moedaEmpresa\":\"EUR\",\"cidadeEmpresa\":\"Cidade Exemplo\",\"paisEmpresa\":\"PT\",\"cidadeConservatoriaEmpresa\":\"Cidade Exemplo\",\"numeroConservatoriaEmpresa\":\"00000\",\"capitalSocialEmpresa\":5000.0}],\"DocumentDetail\":[{\"descricao\":\"1-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"2-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"3-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"4-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"5-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"6-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"7-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"8-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"9-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"10-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"11-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"12-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"13-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"14-Utilização Livre N/Sócio 16/set/2020\",\"unidade\":\"\",\"iva\":23.0,\"ivaDescricao\":\"IVA (23%)\",\"preco\":20.0,\"descontoValor\":0.0,\"quantidade\":1.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null},{\"descricao\":\"Aikido de 01/nov a 31/dez/2020\",\"unidade\":\"\",\"iva\":0.0,\"ivaDescricao\":\"IVA Isento (Artº9º Al.2)\",\"preco\":10.0,\"descontoValor\":0.0,\"quantidade\":2.0,\"valor\":20.0,\"descontoPercentagem\":0.0,\"descontoQuantidade\":0.0,\"multa\":0.0,\"observacoes\":null}],\"DocumentIva\":[{\"incidenciaIva\":20.0,\"percentagemIva\":0.0,\"descricaoIva\":\"IVA {0:.2f}0,00\",\"valorIva\":0.0,\"tipoIva\":\"ISE\",\"regiaoIVA\":\"PT\"},{\"incidenciaIva\":16.26,\"percentagemIva\":23.0,\"descricaoIva\":\"IVA {0:.2f}23,00\",\"valorIva\":3.74,\"tipoIva\":\"NOR\",\"regiaoIVA\":\"PT\"}],\"DocumentFooter\":[{\"iliquidoDocumento\":40.0,\"descontoDocumento\":0.0,\"totalDocumento\":40.0,\"ivaISentoDocumento\":0.0,\"ivaReduzidoDocumento\":0.0,\"ivaIntermedioDocumento\":0.0,\"ivaNormalDocumento\":3.74,\"ivaOutrosDocumento\":0.0,\"ivaTotalDocumento\":3.74}],\"OpenDocumentsTotal\":{\"totalEmDivida\":0.0},\"OpenDocuments\":null}]";

        /// <summary>
        /// Sample payload in the form of a JSON array with one evaluation record. It holds text
        /// fields for project, evaluation number, card, names, schedule and a date in
        /// day/month/year order, plus a nested list of competence entries, each with a title, a
        /// range, a question and an answer. All values, including the numbers, are stored as JSON
        /// strings.
        /// </summary>
        public static string ModeloTX = "[{\"Nome_Projecto\":\"C0\",\"Numero_Avaliacao\":\"1\",\"Numero_Cartao\":\"69161\",\"Nome_Utente\":\"ANA EXEMPLO\",\"Nome_Professor\":\"RUI EXEMPLO\",\"Horario\":\"G71230C0 - TARTARUGAS\",\"Data\":\"22/07/2021\",\"CompetenciasTESTE\":[{\"Titulo\":\"RESPIRAÇÃO\",\"Valor_Minimo_Maximo\":\"\",\"Pergunta\":\"\",\"Resposta\":\"\"}]}]";


        /// <summary>
        /// Like the other template fields, this is a writable static, so assigning a new value
        /// anywhere replaces it for every reader in the process.
        /// </summary>
        public static string txModelo = "CAcBAA4AAAAAAAAAAAAtAAIAqwBDAG8AbQBwAGUAdABlAG4AYwBpAGEAcwAuAFQAaQB0AHUAbABvALsACQCrAEMAbwBtAHAAZQB0AGUAbgBjAGkAYQBzAC4AUgBlAHMAcABvAHMAdABhALsAAADpAgAAAwABAAEAAQAAAAAAAAAEAJ+XAQABABUAAAAAAABAAQCSBwAAAFABABYAAQAAAAAAAEAAAAAAAAAAUAEAFwAXAAAAAAAAQAIAkgcAAABQOP8AAAAAAACQAQAAAAAAAAIiQXJpYWwAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABAAEALgAAAAAAAAAAAAAAAABkACACDwAAAAFuBAHcCAFKDQG4EQEmFgGUGgECHwFwIwHeJwFMLAG6MAEoNQGWOQEEPgEAAAAAAAAAAAAOAAAAVABpAHQAdQBsAG8AAAACAAAAAAAAAAAAEgAAAFIAZQBzAHAAbwBzAHQAYQAAAAEABwAAAAAAAABEAAAATQBFAFIARwBFAEYASQBFAEwARAAAAFQAaQB0AHUAbABvAAAAXAAqACAATQBFAFIARwBFAEYATwBSAE0AQQBUAAAAAAACAAcAAAAAAAAASAAAAE0ARQBSAEcARQBGAEkARQBMAEQAAABSAGUAcwBwAG8AcwB0AGEAAABcACoAIABNAEUAUgBHAEUARgBPAFIATQBBAFQAAAAAAAAAAAAAAAAAAAAAAAAAAABBAHIAaQBhAGwAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAOQEAAABAAEACQYAAQAAAC4AAP//AAAAALcAAQAAAABAAAAAUAEAAgEWCAAAAAA8AAAAAAAAAAEAAAAWCAAAAAAAAAAAAAAAAAEAAgIWCAAAAAA8AAAAAAAAAAEAAAAAAAAAAAAAAAAAAAAAAAEAAQABAC4AAAAAAAAAAAAAAAAAAAAAAAIAUwB5AG0AYgBvAGwAAAB0AHgAbQBiAF8AQwBvAG0AcABlAHQAZQBuAGMAaQBhAHMAAAABAAAAAAAWAAAAAQD/AAAAPAAAAAACAAEAAAAAAAAAAAAAAAAAAAAAAAAAAABiAQAAMAAAANAvAADgPQAAoAWgBaAFoAUAAABAAAAAAAAAAAABAAAAAQAOAAAAAAAAAAAAJAEAAAEAAAAAABD/AAAAAAAAkAEAAAAAAAACIkFyaWFsAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAEEAcgBpAGEAbAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAABQAAAAAAAAAAAAAAAAZAAgAg8AAAABbgQB3AgBSg0BuBEBJhYBlBoBAh8BcCMB3icBTCwBujABKDUBljkBBD4BAAEACQYAAQAAAC4AAP//AAAAALcAAQAAAABAAAAAUAAAEgAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAFsATgBvAHIAbQBhAGwAXQAAAFMAeQBtAGIAbwBsAAAAAQAUCwAAMgAAAAVAAAAAADcCNwI3AjcC0C8AAOA9AACgBaAFoAWgBSAKOoAAAAAAAAAAAKEAAgBBAHYAYQBsAGkAYQDnAOMAbwAgAKsAbgBvAG0AZQBfAHAAcgBvAGoAZQBjAHQAbwC7AAkACQAJAEQAYQB0AGEAIACrAEQAYQB0AGEAuwAKAAoASABvAHIA4QByAGkAbwAgAKsASABvAHIAYQByAGkAbwC7AAoACgBOAHUAbQBlAHIAbwAgAGQAZQAgAEMAYQByAHQA4wBvACAAqwBOAHUAbQBlAHIAbwBfAEMAYQByAHQAYQBvALsACQBOAG8AbQBlACAAqwBOAG8AbQBlAF8AVQB0AGUAbgB0AGUAuwAKAAoAUAByAG8AZgBlAHMAcwBvAHIAIACrAE4AbwBtAGUAXwBQAHIAbwBmAGUAcwBzAG8AcgC7AAoACgBhACAAqwBjAG8AZABpAGcAbwBEAG8AYwB1AG0AZQBuAHQAbwC7AAoAAADQBwAADwABAAoAAQAAAAAAAAAOAB+HAQABAAoAAAAAAABAAAAAAAAAAFABAAsADwAAAAAAAEABAJIHAAAAUAEAGgAIAAAAAAAAQAAAAAAAAABQAQAiAAYAAAAAAABAAwCSBwAAAFABACgACgAAAAAAAEAAAAAAAAAAUAEAMgAJAAAAAAAAQAIAkgcAAABQAQA7ABMAAAAAAABAAAAAAAAAAFABAE4ADwAAAAAAAEAEAJIHAAAAUAEAXQAGAAAAAAAAQAAAAAAAAABQAQBjAA0AAAAAAABABQCSBwAAAFABAHAADAAAAAAAAEAAAAAAAAAAUAEAfAAQAAAAAAAAQAYAkgcAAABQAQCMAAQAAAAAAABAAAAAAAAAAFABAJAAEQAAAAAAAEAHAJIHAAAAUAEAoQABAAAAAAAAQAAAAAAAAABQOP8AAAAAAACQAQAAAAAAAAIiQXJpYWwAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABAAEAKAABACkAKQABACoAOwABADwAPAABAD0AcAABAHEAcQABAHIAjAABAI0AjQABAI4AoQABAKIAogAAAAAAAAAAAAAAAABkACACDwAAAAFuBAHcCAFKDQG4EQEmFgGUGgECHwFwIwHeJwFMLAG6MAEoNQGWOQEEPgEAAAAAAAAAAAAcAAAAbgBvAG0AZQBfAHAAcgBvAGoAZQBjAHQAbwAAAAMAAAAAAAAAAAAKAAAARABhAHQAYQAAAAIAAAAAAAAAAAAQAAAASABvAHIAYQByAGkAbwAAAAQAAAAAAAAAAAAcAAAATgB1AG0AZQByAG8AXwBDAGEAcgB0AGEAbwAAAAUAAAAAAAAAAAAYAAAATgBvAG0AZQBfAFUAdABlAG4AdABlAAAABgAAAAAAAAAAAB4AAABOAG8AbQBlAF8AUAByAG8AZgBlAHMAcwBvAHIAAAAHAAAAAAAAAAAAIAAAAGMAbwBkAGkAZwBvAEQAbwBjAHUAbQBlAG4AdABvAAAAAQAHAAAAAAAAAFIAAABNAEUAUgBHAEUARgBJAEUATABEAAAAbgBvAG0AZQBfAHAAcgBvAGoAZQBjAHQAbwAAAFwAKgAgAE0ARQBSAEcARQBGAE8AUgBNAEEAVAAAAAAAAwAHAAAAAAAAAEAAAABNAEUAUgBHAEUARgBJAEUATABEAAAARABhAHQAYQAAAFwAKgAgAE0ARQBSAEcARQBGAE8AUgBNAEEAVAAAAAAAAgAHAAAAAAAAAEYAAABNAEUAUgBHAEUARgBJAEUATABEAAAASABvAHIAYQByAGkAbwAAAFwAKgAgAE0ARQBSAEcARQBGAE8AUgBNAEEAVAAAAAAABAAHAAAAAAAAAFIAAABNAEUAUgBHAEUARgBJAEUATABEAAAATgB1AG0AZQByAG8AXwBDAGEAcgB0AGEAbwAAAFwAKgAgAE0ARQBSAEcARQBGAE8AUgBNAEEAVAAAAAAABQAHAAAAAAAAAE4AAABNAEUAUgBHAEUARgBJAEUATABEAAAATgBvAG0AZQBfAFUAdABlAG4AdABlAAAAXAAqACAATQBFAFIARwBFAEYATwBSAE0AQQBUAAAAAAAGAAcAAAAAAAAAVAAAAE0ARQBSAEcARQBGAEkARQBMAEQAAABOAG8AbQBlAF8AUAByAG8AZgBlAHMAcwBvAHIAAABcACoAIABNAEUAUgBHAEUARgBPAFIATQBBAFQAAAAAAAcABwAAAAAAAABWAAAATQBFAFIARwBFAEYASQBFAEwARAAAAGMAbwBkAGkAZwBvAEQAbwBjAHUAbQBlAG4AdABvAAAAXAAqACAATQBFAFIARwBFAEYATwBSAE0AQQBUAAAAAAAAAAAAAAAAAAAAAAAAAAAAQQByAGkAYQBsAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAADkBAAAAQABAAkGAAEAAAAuAAD//wAAAAC3AAEAAAAAQAAAAFABAAAAFggAAAAAAAAAAAAAAAABAAIAFggAAAAAPAAAAAAAAAABAAAAFggAAAAAAAAAAAAAAAABAAIAFggAAAAAPAAAAAAAAAABAAAAFggAAAAAAAAAAAAAAAABAAIAFggAAAAAPAAAAAAAAAABAAAAFggAAAAAAAAAAAAAAAABAAIAFggAAAAAPAAAAAAAAAABAAAAFggAAAAAAAAAAAAAAAABAAIAFggAAAAAPAAAAAAAAAABAAAAFggAAAAAAAAAAAAAAAABAAIAFggAAAAAPAAAAAAAAAABAAAAFggAAAAAAAAAAAAAAAABAAIAFggAAAAAPAAAAAAAAAABAAAAFggAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAAAAAAAAAAAAAAAAAAAAAAABAFMAeQBtAGIAbwBsAAAAAAAPAAIAVABlAHMAdABlACAAZABlACAAZgBvAG8AdABlAHIAAABWAQAAAQABAAEAAQAAAAAAAAAAAB+HAQABAA8AAAAAAABAAAAAAAAAAFA4/wAAAAAAAJABAAAAAAAAAiJBcmlhbAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAEAAQAQAAAAAAAAAAAAAAAAAGQAIAIPAAAAAW4EAdwIAUoNAbgRASYWAZQaAQIfAXAjAd4nAUwsAbowASg1AZY5AQQ+AAAAAAAAAAAAAAAAAAAAAEEAcgBpAGEAbAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA5AQAAAEAAQAJBgABAAAALgAA//8AAAAAtwABAAAAAEAAAABQAQAA/xYIAAAAAAAAAAAAAAAAAQAAAAAAAAAAAAAAAAAAAAAAAQBTAHkAbQBiAG8AbAAAAAAAAQAAAAAAAAAbAQAAAAAAAAAAAAAAAAAAAAAAACwAAAAAAAAAAADGAcYBxgHGAQAAAEAAAABAAAAAQAAAAEAAAAAAAAAAAAAA";
    }
}
