/*
 * Maps stored app-section rows, with their images and translations, into AppSection contracts.
 * GetAppSections serves from a process-wide snapshot that is reloaded at most once per 60 minutes
 * and filters it in memory, while GetAppSectionsAsync queries the database on every call. Both
 * pick rows by exact form view when input.Form is non-blank, otherwise by id, where a null or
 * empty id means every row. Both need a non-null input, default unset order and type to 1 and
 * unset publish state to true, and Base64-encode image bytes only when input.IncludeImages is set.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.PortalSections
{
    public class AppSectionsManager : BaseManager
    {
        /// <summary>
        /// Static, so one snapshot is shared by every instance in the process; it holds fully
        /// loaded rows so later filtering needs no query.
        /// </summary>
        private static IEnumerable<portalseccoesapp> _allPortalSectionsApp;
        /// <summary>
        /// Starts at DateTime.MinValue, but the null check on the cache forces the first load
        /// anyway.
        /// </summary>
        private static DateTime _timestamp;

        /// <summary>
        ///     Retorna informação das secções da app dos portais configuradas na Backoffice
        /// </summary>
        /// <param name="id">Id da secção</param>
        /// <param name="input">Opções para incluir agregações ao objeto das secções da app</param>
        /// <returns>Objeto da secção da app</returns>
        public IEnumerable<AppSection> GetAppSections(string id, AppSectionsInputParameters input)
        {
            // Reloads when nothing is cached yet or the snapshot is older than 60 minutes; for
            // example a snapshot taken at 09:00 is reused for a call at 09:59 and replaced by a
            // call at 10:01.
            if (_allPortalSectionsApp==null || _timestamp.AddMinutes(60)<DateTime.Now)
            {
                // The three Include calls load copies, images and translations with each row, and
                // ToArray runs the query immediately, so the mapping below reads only loaded data.
                _allPortalSectionsApp = db.portalseccoesapp
                    .AsNoTracking()
                    .Include(e => e.portalseccoesapp1)
                    .Include(e => e.portalseccoesapp_imagens)
                    .Include(e => e.portalseccoesapp_traducoes).ToArray();
                // Stamped after the load completes, so the 60-minute window counts from when the
                // data arrived.
                _timestamp = DateTime.Now;
            }
            
            IEnumerable<portalseccoesapp> sections = null;

            // A non-blank form takes precedence and the id argument is then ignored.
            if (string.IsNullOrWhiteSpace(input.Form))
            {
                // Only a null or empty id means all rows; a whitespace-only id is compared
                // literally and matches only an identical Id.
                sections = _allPortalSectionsApp.Where(p => (id == null || id == string.Empty || p.Id == id)).ToList();
            }
            else
            {
                sections = _allPortalSectionsApp.Where(c => c.FormView == input.Form).ToList();
            }
            
            // Builds new contract objects on each call rather than returning cached entities;
            // HasCopy is true only when the copy collection exists and has at least one entry.
            return sections.Select(p => new AppSection()
            {
                Id = p.Id,
                Title = p.Title,
                Subtitle = p.Subtitle,
                Text = p.Text,
                Footer = p.FooterText,
                Parameters = p.Parameters,
                Form = p.FormView,
                StepActivities = p.PaginaActividades,
                StepShopping = p.PaginaShoppingCart,
                RedirectButton = p.RedirectButton,
                ProjectId = p.ProId,
                Order = p.SectionOrder ?? 1,
                Type = p.SectionType ?? 1,
                Filter = p.SectionFilter,
                Published = p.Published ?? true,
                HasCopy = p.portalseccoesapp1 != null && p.portalseccoesapp1.Any(),
                Images = p.portalseccoesapp_imagens.Select(i => new PortalSectionImage()
                {
                    Id = i.Id,
                    Name = i.FileName,
                    Description = i.ImageDescription,
                    Image = input.IncludeImages ? FileUtilities.ToBase64(i.Image) : null,
                    MimeType = i.MimeType,
                    Title = i.ImageTitle,
                    ImageType = i.ImageType,
                    Order = i.ImageOrder ?? 1
                }).ToList(),
                Translations = p.portalseccoesapp_traducoes.Select(t=> new SectionTranslation
                {
                    LanguageCode = t.Country,
                    Title = t.Title,
                    Subtitle = t.Subtitle,
                    Text = t.Text,
                    Footer = t.FooterText,
                }).ToList()})
                .ToList();
        }

        /// <summary>
        ///     Retorna informação das secções da app dos portais configuradas na Backoffice
        /// </summary>
        /// <param name="id">Id da secção</param>
        /// <param name="input">Opções para incluir agregações ao objeto das secções da app</param>
        /// <returns>Objeto da secção da app</returns>
        public async Task<IEnumerable<AppSection>> GetAppSectionsAsync(string id, AppSectionsInputParameters input)
        {
            IEnumerable<portalseccoesapp> sections = null;

             if (string.IsNullOrWhiteSpace(input.Form))
             {
                 // Unlike the cached path, rows with no SectionOrder are excluded here, so a
                 // section returned by GetAppSections can be missing from this result.
                 sections = await db.portalseccoesapp
                     .AsNoTracking()
                     .Where(p => ((id == null || id == string.Empty || p.Id == id) &&  p.SectionOrder != null)).ToListAsync();
             }
             else
             {
                 sections = await db.portalseccoesapp
                     .AsNoTracking()
                     .Where(c => c.FormView == input.Form).ToListAsync();
             }

            // Mapping and defaults match GetAppSections, so both methods return the same shape for
            // the same row.
            return sections.Select(p => new AppSection()
            {
                Id = p.Id,
                Title = p.Title,
                Subtitle = p.Subtitle,
                Text = p.Text,
                Footer = p.FooterText,
                Parameters = p.Parameters,
                Form = p.FormView,
                StepActivities = p.PaginaActividades,
                StepShopping = p.PaginaShoppingCart,
                RedirectButton = p.RedirectButton,
                ProjectId = p.ProId,
                Order = p.SectionOrder ?? 1,
                Type = p.SectionType ?? 1,
                Filter = p.SectionFilter,
                Published = p.Published ?? true,
                HasCopy = null != p.portalseccoesapp1 && p.portalseccoesapp1.Any(),
                Images = p.portalseccoesapp_imagens.Select(i => new PortalSectionImage()
                {
                    Id = i.Id,
                    Name = i.FileName,
                    Description = i.ImageDescription,
                    Image = input.IncludeImages ? FileUtilities.ToBase64(i.Image) : null,
                    MimeType = i.MimeType,
                    Title = i.ImageTitle,
                    ImageType = i.ImageType,
                    Order = i.ImageOrder ?? 1
                }).ToList(),
                Translations = p.portalseccoesapp_traducoes.Select(t => new SectionTranslation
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
