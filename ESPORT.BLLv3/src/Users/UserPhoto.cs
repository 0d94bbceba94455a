/*
 * Reads and updates an individual's single photo record (spoindfotos) and returns it with the
 * image as Base64. GetUserPhoto goes through the individual, while GetPhotoById looks up the photo
 * record directly and also returns its raw bytes. UpdateUserPhoto either clears or replaces the
 * image. It validates input with CheckPhotoInput and takes the bytes from ResolveImageBytes,
 * preferring raw bytes over Base64 text. Read methods return an object with null Id and Image when
 * no photo record exists, instead of throwing.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using System;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Users
{
    public class UserPhoto : BaseManager
    {
        public Contracts.UserPhoto GetUserPhoto(Guid? id, ESPORT.Contracts.GeneralInputParameters input)
        {
            if (!id.HasValue)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            var individual = db.spoindividuos.Find(id);

            if (individual == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);

            Contracts.UserPhoto model = null;
            // An individual without a photo record gets null Id and Image. This is not treated as
            // an error.
            if (individual?.spoindfotos != null)
            {
                string imageBase64 = null;
                // If the Base64 conversion throws, Image stays null while the record's Id is still
                // returned.
                try
                {
                    if (individual.spoindfotos.ifo_foto != null)
                        imageBase64 = FileUtilities.ToBase64(individual.spoindfotos.ifo_foto);
                }
                catch { }

                model = new Contracts.UserPhoto { Id = individual.spoindfotos.ifo_id, Image = imageBase64 };
            }
            else
                model = new Contracts.UserPhoto { Id = null, Image = null };

            return model;
        }

        public Contracts.UserPhoto GetPhotoById(Guid? id, ESPORT.Contracts.GeneralInputParameters input)
        {
            if (!id.HasValue)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            // The id here is the photo record's own id, not an individual's. When that id is
            // unknown, the method returns nulls instead of a not-found fault.
            var iIndividuaFotos = db.spoindfotos.Find(id);

            Contracts.UserPhoto model = null;
            if (iIndividuaFotos != null)
            {
                string imageBase64 = null;
                try
                {
                    if (iIndividuaFotos.ifo_foto != null)
                        imageBase64 = FileUtilities.ToBase64(iIndividuaFotos.ifo_foto);
                }
                catch { }

                model = new Contracts.UserPhoto { Id = iIndividuaFotos.ifo_id, Image = imageBase64, Bytes = iIndividuaFotos.ifo_foto };
            }
            else
                model = new Contracts.UserPhoto { Id = null, Image = null };

            return model;
        }

        public Contracts.UserPhoto UpdateUserPhoto(Guid? id, UserPhotoInputParameters input)
        {
            if (!id.HasValue)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            var user = db.spoindividuos.Find(id);

            if (user == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);

            // A Photo object is required even for a delete request.
            if (!CheckPhotoInput(input))
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.External), Resources.External.ParametroInvalido_0_1_, input.Language, new System.Collections.Generic.List<string> { "Photo", "null" }), HttpStatusCode.ExpectationFailed);

            if (input.Delete)
            {
                // A delete clears the bytes and the file name but keeps the record. The returned
                // Id is therefore still set, while Image comes back null.
                if (user.spoindfotos != null)
                {
                    user.spoindfotos.ifo_foto = null;
                    user.spoindfotos.ifo_nomeficheirocomextensao = null;
                    user.spoindfotos.ifo_dtmodified = DateTime.Now;
                    user.spoindfotos.ifo_opmodified = user.ind_id;
                }
            }
            else
            {
                if (user.spoindfotos == null)
                    user.spoindfotos = new spoindfotos { ifo_id = Guid.NewGuid(), ifo_dtinsert = DateTime.Now, ifo_opinsert = user.ind_id };

                // A missing file name falls back to the individual's name with ".png", for example
                // "Ana.png". The individual's own id is recorded as the operator for both insert
                // and modify.
                user.spoindfotos.ifo_nomeficheirocomextensao = input.Photo.FileName ?? $"{user.ind_nome}.png";
                user.spoindfotos.ifo_foto = ResolveImageBytes(input.Photo);

                user.spoindfotos.ifo_dtmodified = DateTime.Now;
                user.spoindfotos.ifo_opmodified = user.ind_id;
            }

            db.SaveChanges();

            return new Contracts.UserPhoto
            {
                Id = user.spoindfotos?.ifo_id,
                Image = user.spoindfotos?.ifo_foto != null ? FileUtilities.ToBase64(user.spoindfotos.ifo_foto) : null,
                FileName = user.spoindfotos?.ifo_nomeficheirocomextensao
            };
        }

        /// <summary>
        /// Non-delete requests must carry either Bytes or a non-blank Base64 Image. For delete
        /// requests, neither is needed.
        /// </summary>
        private bool CheckPhotoInput(UserPhotoInputParameters input)
        {
            if (input == null)
                return false;

            if (input.Photo == null)
                return false;

            if (input.Photo.Bytes == null && string.IsNullOrWhiteSpace(input.Photo.Image) && !input.Delete)
                return false;

            return true;
        }

        private byte[] ResolveImageBytes(Contracts.UserPhoto photo)
        {
            // Raw bytes win when both are given. Because CheckPhotoInput rejects non-delete
            // requests that have neither, the null return is not reached from UpdateUserPhoto.
            if (photo.Bytes != null)
                return photo.Bytes;

            if (!string.IsNullOrWhiteSpace(photo.Image))
                return FileUtilities.FromBase64(photo.Image);

            return null;
        }

    }

}
