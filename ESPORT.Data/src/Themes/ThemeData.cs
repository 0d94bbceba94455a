/*
 * Request and response for the theme: an Id with theme parameters goes in, and a single
 * EsportTheme comes back.
 */
using ESPORT.Contracts;

namespace ESPORT.Data.Themes
{
    public class ThemeRequest
    {
        public string Id { get; set; }
        public ThemeInputParameters Parameters { get; set; }
    }
  
    public class ThemeResponse : BaseResponse
    {
        public EsportTheme EsportTheme { get; set; }
    }
}
