/*
 * Loads a section image by numeric id from one of three image tables, chosen by the request's
 * source, and caches what it finds. The cache is checked first, the database is queried only on a
 * miss, and only found images are stored.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using System;
using System.Linq;
using static Shared.Utils.Utilities.CacheHelper;

namespace ESPORT.BLLv3.Images
{
    public class ImageLoader : BaseManager
    {
        public SectionImage GetImage(string id, ImageInputParameters request)
        {
            SectionImage result = null;

            ICacheService cache = new InMemoryCache(1440);

            if (!string.IsNullOrWhiteSpace(id))
            {
                // The key joins id and source, so id "7" from "portalseccoes" becomes
                // "image-7-portalseccoes" and the same id under another source is cached apart.
                result = cache.Get<SectionImage>($"image-{id}-{request.Source}");
                if (result != null) return result;
            }

            // A non-numeric id, or a source matching none of the three names (compared ignoring
            // case), leaves result null.
            if (int.TryParse(id, out int imageId))
            {
                if ("portalseccoes".Equals(request.Source, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The returned Id is the row's PortalSeccoesId, not the image row's own Id.
                    result = db.portalseccoes_images.AsNoTracking().Where(e => e.Id == imageId).Select(e => new SectionImage { Id = e.PortalSeccoesId, Name = e.FileName, MimeType = e.MimeType, Bytes = e.Image }).FirstOrDefault();
                }
                else if ("portalseccoesapp".Equals(request.Source, StringComparison.CurrentCultureIgnoreCase))
                {
                    result = db.portalseccoesapp_imagens.AsNoTracking().Where(e => e.Id == imageId).Select(e => new SectionImage { Id = e.PortalSeccoesId, Name = e.FileName, MimeType = e.MimeType, Bytes = e.Image }).FirstOrDefault();
                }
                else if ("portalseccoessa".Equals(request.Source, StringComparison.CurrentCultureIgnoreCase))
                {
                    result = db.portalseccoessa_images.AsNoTracking().Where(e => e.Id == imageId).Select(e => new SectionImage { Id = e.PortalSeccoesId, Name = e.FileName, MimeType = e.MimeType, Bytes = e.Image }).FirstOrDefault();
                }
            }

            // Misses are not cached, so a missing image is queried again on every call.
            if (result != null) cache.Add($"image-{id}-{request.Source}", result);

            return result;
        }
    }
}
