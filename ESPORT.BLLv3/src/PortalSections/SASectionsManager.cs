/*
 * Loads self-ordering sections, picked by form view or by id, and maps each row with its images
 * and translations into SASections contracts. A non-blank input.Form selects by exact FormView and
 * ignores id; otherwise a null or empty id returns every row. Unset card size, order and type
 * become 1 and image bytes are always Base64-encoded. Unlike the other section types, DeviceId is
 * carried over and no publish or copy flag is produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.PortalSections
{
    /// <summary>
    /// Queries through the inherited db context on every call; no result is cached.
    /// </summary>
    public class SASectionsManager : BaseManager
    {
        /// <summary>
        ///     Retorna informação das secções do portal self-ordering configuradas na Backoffice
        /// </summary>
        /// <param name="id">Id da secção</param>
        /// <param name="input">Opções para incluir agregações ao objeto das secções do self-ordering</param>
        /// <returns>Lista das secções do self-ordering</returns>
        public List<SASections> GetPortalSectionsSA(string id, SASectionsInputParameters input)
        {
            List<portalseccoessa> portalsSections = null;

            // input must be non-null; a blank Form falls back to the id filter.
            if (string.IsNullOrWhiteSpace(input.Form))
            {
                // A whitespace-only id is compared literally rather than treated as empty.
                portalsSections = db.portalseccoessa.Where(p => (id == null || id == string.Empty || p.Id == id)).ToList();
            }
            else
            {
                // Matches FormView exactly; the id argument plays no part in this branch.
                portalsSections = db.portalseccoessa.Where(c => c.FormView == input.Form).ToList();
            }

            // Images and translations come from each row's related collections and are mapped in
            // memory after the query has run.
            return portalsSections.Select(p => new SASections()
            {
                Id = p.Id,
                DeviceId = p.DeviceId,
                Title = p.Title,
                TitleStyle = p.TitleStyle,
                Subtitle = p.Subtitle,
                SubtitleStyle = p.SubtitleStyle,
                Text = p.Text,
                TextStyle = p.TextStyle,
                Footer = p.FooterText,
                FooterStyle = p.FooterStyle,
                ImageStyle = p.ImagesStyle,
                Parameters = p.Parameters,
                Form = p.FormView,
                StepActivities = p.PaginaActividades,
                StepShopping = p.PaginaShoppingCart,
                CardSize = p.CardSize ?? 1,
                ProjectId = p.ProId,
                Order = p.SectionOrder ?? 1,
                Layout = p.ItemLayout,
                Type = p.SectionType ?? 1,
                Filter = p.SectionFilter,
                Images = p.portalseccoessa_images.Select(i => new PortalSectionImage()
                {
                    Id = i.Id,
                    Name = i.FileName,
                    Description = i.ImageDescription,
                    Image = FileUtilities.ToBase64(i.Image),
                    MimeType = i.MimeType,
                    Title = i.ImageTitle,
                    ImageType = i.ImageType,
                    Order = i.ImageOrder ?? 1
                }).ToList(),
                Translations = p.portalseccoessa_traducoes.Select(t => new SectionTranslation
                {
                    LanguageCode = t.Country,
                    Title = t.Title,
                    Subtitle = t.Subtitle,
                    Text = t.Text,
                    Footer = t.FooterText,
                }).ToList() ?? new List<SectionTranslation>(),
            }).ToList();
        }
    }
}
