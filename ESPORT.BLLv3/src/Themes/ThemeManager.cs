/*
 * Builds an EsportTheme by reading a pipe-delimited key=value string stored on the portal section
 * whose Id is "Special", or the built-in default string when that row or its Parameters is null.
 * The string is split into entries, and the parse helpers fill colors, a TTL and a gradient flag
 * on the theme passed to them. The logo, a UTC timestamp, the portal link and an app id are then
 * read from other tables. The async version follows the same steps, reads without change tracking,
 * and also adds a base64 background image.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace ESPORT.BLLv3.Themes
{
    public class ThemeManager : BaseManager
    {
        /// <summary>
        /// Fallback parameters, used only when the stored Parameters value is null. It holds no
        /// ApplyGradient entry, so UseGradient keeps its default.
        /// </summary>
        private string parameters = $"AccentColor=#FFF8036C|ComplementColor=#FF5D30F3|BaseTextColor=#FF666666|ListViewSelectedItemBackgroundColor=#11000000|InverseTextColor=#FFFFFFFF|TTL=24";

        public EsportTheme GetEsportTheme()
        {
            EsportTheme theme = new EsportTheme();
            // AppName comes from this row's Title even when the parameters fall back to the
            // default, so a missing row leaves AppName null.
            var special = db.portalseccoesapp.FirstOrDefault(e => e.Id == "Special");
            var pars = special?.Parameters;

            theme.AppName = special?.Title;

            if (pars == null)
                pars = parameters;

            // RemoveEmptyEntries drops blank segments, so a trailing or doubled '|' is harmless.
            var pairs = pars.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            ParseColors(theme, pairs);
            ParseTTL(theme, pairs);
            ParseGradientUse(theme, pairs);

            // The logo is read only from the company row with emp_id 1. LogoB64 is set only when
            // that row and its logo bytes both exist.
            var logo = db.empresa.FirstOrDefault(e => e.emp_id == 1)?.emp_logoapp;
            if (logo != null)
            {
                theme.LogoB64 = Convert.ToBase64String(logo);
            }

            theme.Timestamp = DateTime.UtcNow;

            theme.PortalUrl = db.licenciamento.FirstOrDefault(e => e.lic_nomeproduto == "ESPORT PORTAL V2.5")?.lic_link;

            theme.MicrosoftAuthAppId = db.spoconf.FirstOrDefault(e => e.spo_id == 2028)?.spo_valor;

            return theme;
        }

        public async Task<EsportTheme> GetEsportThemeAsync()
        {
            EsportTheme theme = new EsportTheme();
            var special = await db.portalseccoesapp.AsNoTracking().FirstOrDefaultAsync(e => e.Id == "Special");
            var pars = special?.Parameters;

            theme.AppName = special?.Title;

            if (pars == null)
                pars = parameters;

            var pairs = pars.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            ParseColors(theme, pairs);
            ParseTTL(theme, pairs);
            ParseGradientUse(theme, pairs);

            var logo = (await db.empresa.AsNoTracking().FirstOrDefaultAsync(e => e.emp_id == 1))?.emp_logoapp;
            if (logo != null)
            {
                theme.LogoB64 = Convert.ToBase64String(logo);
            }

            // Background image bytes are looked up by a section path. When none are found,
            // BackgroundImageMainB64 stays unset.
            var backgroundMain = (await db.portalseccoesapp_imagens.AsNoTracking().FirstOrDefaultAsync(e => e.PortalSeccoesId == "/Special/BackgroundMain"))?.Image;
            if (backgroundMain != null)
            {
                theme.BackgroundImageMainB64 = Convert.ToBase64String(backgroundMain);
            }

            theme.Timestamp = DateTime.UtcNow;

            var license = await db.licenciamento.FirstOrDefaultAsync(e => e.lic_nomeproduto == "ESPORT PORTAL V2.5");
            theme.PortalUrl = license?.lic_link;

            var appidspoconf = await db.spoconf.FirstOrDefaultAsync(e => e.spo_id == 2028);
            theme.MicrosoftAuthAppId = appidspoconf?.spo_valor;


            return theme;
        }

        /// <summary>
        /// Each key is matched by a case-insensitive prefix, and the first matching entry wins. A
        /// key with no entry sets its color to null, while an empty array leaves every color
        /// untouched.
        /// </summary>
        public void ParseColors(EsportTheme theme, string[] pairs)
        {
            if (pairs != null && pairs.Any())
            {
                theme.AccentColor = ParseColor(pairs.FirstOrDefault(e => e.StartsWith("AccentColor", StringComparison.InvariantCultureIgnoreCase)));
                theme.ComplementColor = ParseColor(pairs.FirstOrDefault(e => e.StartsWith("ComplementColor", StringComparison.InvariantCultureIgnoreCase)));
                theme.BaseTextColor = ParseColor(pairs.FirstOrDefault(e => e.StartsWith("BaseTextColor", StringComparison.InvariantCultureIgnoreCase)));
                theme.InverseTextColor = ParseColor(pairs.FirstOrDefault(e => e.StartsWith("InverseTextColor", StringComparison.InvariantCultureIgnoreCase)));
                theme.ListViewSelectedItemBackgroundColor = ParseColor(pairs.FirstOrDefault(e => e.StartsWith("ListViewSelectedItemBackgroundColor", StringComparison.InvariantCultureIgnoreCase)));
            }
        }

        private string ParseColor(string parms)
        {
            string color = null;
            if (parms != null)
            {
                // Takes the text after the last '='. For example, "AccentColor=#FFF8036C" gives
                // "#FFF8036C".
                color = parms.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries)?.LastOrDefault();
                // Adds a missing '#', so "BaseTextColor=FF666666" gives "#FF666666".
                if (!string.IsNullOrWhiteSpace(color) && !color.StartsWith("#"))
                    color = "#" + color;
            }

            return color;
        }

        private void ParseTTL(EsportTheme theme, string[] pairs)
        {
            // Defaults to 1 hour when the TTL entry is missing or its value isn't an integer. For
            // example, "TTL=24" gives 24.
            theme.TTLHours = 1;
            if (pairs != null && pairs.Any())
            {
                var ttlparm = pairs.FirstOrDefault(e => e.StartsWith("TTL", StringComparison.InvariantCultureIgnoreCase))?.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (ttlparm != null)
                {
                    if (int.TryParse(ttlparm?.LastOrDefault(), out var h))
                    {
                        theme.TTLHours = h;
                    }
                }
            }
        }

        private void ParseGradientUse(EsportTheme theme, string[] pairs)
        {
            if (pairs != null && pairs.Any())
            {
                // UseGradient is set only when the value parses as an integer, and it is true only
                // for 1. For example, "ApplyGradient=1" gives true and "ApplyGradient=0" gives
                // false, while a non-numeric value leaves the flag as it was.
                var ttlparm = pairs.FirstOrDefault(e => e.StartsWith("ApplyGradient", StringComparison.InvariantCultureIgnoreCase))?.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (ttlparm != null)
                {
                    if (int.TryParse(ttlparm?.LastOrDefault(), out var val))
                    {
                        theme.UseGradient = val == 1;
                    }
                }
            }
        }
    }
}
