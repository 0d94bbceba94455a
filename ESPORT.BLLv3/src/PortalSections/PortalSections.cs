/*
 * Loads portal sections, picked by form view or by id, and maps each row with its images and
 * translations into a PortalSection contract. A non-blank input.Form selects by exact FormView and
 * ignores id; otherwise a null or empty id returns every row. Unset card size, order and type
 * become 1, unset publish state becomes true, and image bytes are always Base64-encoded.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.PortalSections
{
    /// <summary>
    /// Each call queries the database through the inherited db context; nothing is cached between
    /// calls.
    /// </summary>
    public class PortalSections : BaseManager
    {
        /// <summary>
        ///     Retorna informação das secções configuradas na Backoffice
        /// </summary>
        /// <param name="id">Id da secção</param>
        /// <param name="input">Opções para incluir agregações ao objeto das secções</param>
        /// <returns>Lista das secções do portal</returns>
        public List<PortalSection> GetPortalSections(string id, PortalSectionsInputParameters input)
        {
            List<portalseccoes> portalsSections = null;

            // input must be non-null; its Form decides which filter runs.
            if (string.IsNullOrWhiteSpace(input.Form))
            {
                // A whitespace-only id is not treated as empty, so it only matches an identical
                // Id.
                portalsSections = db.portalseccoes.AsNoTracking().Where(p => (id == null || id == string.Empty || p.Id == id)).ToList();
            }
            else
            {
                // Matches FormView exactly and may return any number of rows, including none.
                portalsSections = db.portalseccoes.AsNoTracking().Where(c => c.FormView == input.Form).ToList();
            }

            // Images and translations are read from each row's navigation collections during this
            // in-memory mapping; HasCopy is true only when the copy collection is non-null and
            // non-empty.
            return portalsSections.Select(p => new PortalSection()
            {
                Id = p.Id,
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
                LoginFlow = p.LoginFlow,
                StepActivities = p.PaginaActividades,
                StepShopping = p.PaginaShoppingCart,
                RedirectButton = p.RedirectButton,
                ShowPaymentMethod = p.stepPaymentMethod,
                CardSize = p.CardSize ?? 1,
                ProjectId = p.ProId,
                Order = p.SectionOrder ?? 1,
                Layout = p.ItemLayout,
                Type = p.SectionType ?? 1,
                Filter = p.SectionFilter,
                Published = p.Published ?? true,
                HasCopy = p.portalseccoes1 != null && p.portalseccoes1.Any(),
                Images = p.portalseccoes_images.Select(i => new PortalSectionImage()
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
                Translations = p.portalseccoes_traducoes.Select(t => new SectionTranslation
                {
                    LanguageCode = t.Country,
                    Title = t.Title,
                    Subtitle = t.Subtitle,
                    Text = t.Text,
                    Footer = t.FooterText,
                }).ToList()
            }).ToList();
            
        }
    }
}
