/*
 * Lists the parent menus (families) of active activity packages and maps them to Activity
 * contracts. GetActivityFamilies filters packages by the request's date window and optional
 * filters. It takes each match's parent package, removes duplicates by id and converts the first
 * image of each to base64. GetShowDate derives an opening date for a rate priced per season.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using System.Data.Entity;
using System.Linq;
using System.Collections.Generic;
using Shared.Utils.Extensions;
using ESPORT.Interfaces;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;

namespace ESPORT.BLLv3.Activities
{
    public partial class Activities: BaseManager
    {
        #region Private Get Methods

        /// <summary>
        /// Returns null unless the rate is season-based and a matching season defines a days-before
        /// value.
        /// </summary>
        private DateTime? GetShowDate(spotaxas rate)
        {
            DateTime? showDate = null;
            // Any other unit, or a mismatched spelling, skips the lookup and leaves the result
            // null.
            if (rate.tax_unidmed == "Epoca")
            {
                // Get Epoch
                var epoch = db.spoepocas.FirstOrDefault(epo => epo.epo_inicio <= rate.tax_inicio && epo.epo_termino >= rate.tax_termino && epo.epo_especial == rate.tax_epoespecial);
                // The first season that spans the rate's whole period and has the same special
                // flag is used. With start day 10 and diasantinsc 5, the result is day 5.
                if (epoch != null && epoch.epo_diasantinsc != null)
                    showDate = epoch.epo_inicio.AddDays(-Convert.ToDouble(epoch.epo_diasantinsc));
            }
            return showDate;
        }

        #endregion

        #region Public Methods

        #region Month Menus/Families

        public List<Contracts.Activity> GetActivityFamilies(int? id, ActivityInputParameters input)
        {
            // A null or unparseable Date falls back to today. The window runs from that day to the
            // next, so a package must overlap it.
            var inputDate = DateTime.TryParse(input.Date, out DateTime date) ? date : DateTime.Today;
            var startDate = inputDate;
            var endDate = inputDate.AddDays(1);
            // A null filter parameter disables its condition, and OnlyFavorites narrows only when
            // true. With FilterBySegment, a package passes if its own segment matches or every one
            // of its rates lists SegId. Packages without a parent are excluded, and a family
            // shared by several packages appears once.
            List<Contracts.Activity> sortable = db.portalpacotes.AsNoTracking()
                .Where(p => (id == null || p.pac_id == id) &&
                            p.portalpacotes_taxas.Any(c => c.spotaxas.tax_status == true && (c.spotaxas.tax_termino >= startDate)) &&
                            (input.OnlyFavorites == null || input.OnlyFavorites == false || p.pac_favorito == input.OnlyFavorites) &&
                            (input.FamilyId == null || p.pac_familiapacid == input.FamilyId) &&
                            (input.Filter == null || p.pac_filtro.Contains(input.Filter)) &&
                            (input.CenterId == null || p.portalpacotes_taxas.Any(c => c.spotaxas.spocenproj.cpr_cenid == input.CenterId)) &&
                            (!input.FilterBySegment || (input.FilterBySegment && ((p.sposegmentos!=null && p.sposegmentos.seg_id == input.SegId) || 
                                                                                  (p.portalpacotes_taxas.All(c=> c.spotaxas.spotaxsegmentos.Any(s => s.txs_segid == input.SegId)))))) &&
                            p.pac_status == true &&
                            (p.pac_inicio <= endDate && p.pac_termino >= startDate) &&
                            p.portalpacotes2 != null)
                .Select(e => e.portalpacotes2) // menu
                .DistinctBy(e => e.pac_id) // Ensure family is not repeated
                .ToList()
                .Select(e => new Contracts.Activity() 
                { 
                    Id = e.pac_id, 
                    Title = e.pac_titulo, 
                    Subtitle = e.pac_subtitulo, 
                    Text = e.pac_texto, 
                    Footer = e.pac_rodape,
                    Mobile = e.pac_mobile,
                    Popup = e.pac_popup,
                    StartDate = e.pac_inicio,
                    EndDate = e.pac_termino,
                    Favorite = e.pac_favorito ?? false,
                    Order = e.pac_ordem ?? 1,
                    CardSizePortal = e.pac_tamanhoportal ?? 1,
                    CardSizeSA = e.pac_tamanhosa ?? 1,
                    Filter = e.pac_filtro,
                    Translations = e.portalpacotes_traducoes.Select(c => new Contracts.ActivityTranslation() { LanguageCode = c.tpac_paisid, Title = c.tpac_titulo, Subtitle = c.tpac_subtitulo, Text = c.tpac_texto, Footer = c.tpac_rodape, Mobile = c.tpac_mobile, Popup = c.tpac_popup }).ToList(),
                    Images = e.portalpacotes_images.Take(1).Select(c => new Contracts.ActivityImage(){ Id = c.Id, Name = c.FileName, Description = c.ImageDescription, Title = c.ImageTitle, ImageBlob = c.Image, MimeType = c.MimeType}).ToList()
                }).ToList();
            // Runs in memory after the list is built, filling Image from each stored blob.
            sortable.ForEach(e => e.Images.ForEach(c => c.Image = FileUtilities.ToBase64Img(c.ImageBlob)));
            return sortable;
        }
        

        #endregion
        #endregion
    }
}
