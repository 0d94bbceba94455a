/*
 * Reads news items from sponoticias that are active, published on or before today, expiring on or
 * after today, and aimed at Centers or All. CheckNewsAsync only reports whether any such item
 * exists. GetNews returns the items, optionally narrowed to one id, with their translations and
 * the first attached image as base64. Both methods use the inherited db context and apply the same
 * filter.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace ESPORT.BLLv3.Financial
{
    public class News : BaseManager
    {
        public async Task<bool> CheckNewsAsync()
        {
            // Today is midnight of the local date, so both date bounds are compared against that
            // instant.
            DateTime today = DateTime.Today;

            return await db.sponoticias
                    .AsNoTracking()
                    .AnyAsync(p => p.not_status == true
                                && p.not_data <= today
                                && p.not_validade >= today
                                && (p.not_onde == ESPORT.Enums.NotOndeTypes.Centers.ToString() || p.not_onde == ESPORT.Enums.NotOndeTypes.All.ToString()));
        }

        public List<Contracts.News> GetNews(Guid? id, GeneralInputParameters input)
        {
            List<Contracts.News> news;

            // Only an AppType between the iOS and Android values, inclusive, picks the app body; a
            // null input always falls back to the web body.
            bool isApp = (input != null && input.AppType >= (short)ESPORT.Enums.AppTypes.iOS && input.AppType <= (short)ESPORT.Enums.AppTypes.Android);
            DateTime today = DateTime.Today;

            // A null id skips the id test and returns every matching item.
            news = (from p in db.sponoticias.AsNoTracking().Include("sponotimages")
                    where (id == null || p.not_id == id) && p.not_status == true && p.not_data <= today && p.not_validade >= today && (p.not_onde == ESPORT.Enums.NotOndeTypes.Centers.ToString() || p.not_onde == ESPORT.Enums.NotOndeTypes.All.ToString())
                    select new Contracts.News()
                    {
                        Id = p.not_id,
                        Title = p.not_titulo,
                        Summary = p.not_resumo,
                        Body = isApp ? p.not_corpoapp : p.not_corpo,
                        Date = p.not_data,
                        ExpirationDate = p.not_validade,
                        Parameters = p.not_objecto,
                        ByteImage = p.sponotimages.FirstOrDefault().noti_imagem,
                        Image = null,
                        Translations = p.sponoticias_traducoes.Select(c => new NewsTranslation()
                        {
                            LanguageCode = c.Country,
                            Title = c.Title,
                            Body = isApp ? c.TextApp : c.Text,
                            Summary = c.Summary,
                        }).ToList()
                    }).ToList();

            // The base64 conversion runs in memory after ToList, because the query provider cannot
            // translate the helper call inside the query.
            foreach (var item in news)
            {
                if (item.ByteImage != null)
                {
                    item.Image = Shared.Utils.Utilities.FileUtilities.ToBase64(item.ByteImage);
                }
            }

            return news;
        }
    }
}
