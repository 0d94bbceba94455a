/*
 * Fetches the theme from a ThemeManager, synchronously or asynchronously. In ReadAsync the await
 * sits inside the using, so the manager is disposed only after the task completes.
 */
using ESPORT.BLLv3.Themes;
using ESPORT.Contracts;
using System.Threading.Tasks;

namespace ESPORT.wscore
{
    public class ThemeCore
    {
        public EsportTheme Read()
        {
            using (ThemeManager manager = new ThemeManager())
            {
                return manager.GetEsportTheme();
            }
        }

        public async Task<EsportTheme> ReadAsync()
        {
            using (ThemeManager manager = new ThemeManager())
            {
                return await manager.GetEsportThemeAsync();
            }
        }
    }
}
