using ESPORT.Contracts;
using System;

namespace ESPORT.wscore
{
    /// <summary>
    /// Every method treats an id that does not parse as a Guid as not found. It returns null
    /// without opening the business layer.
    /// </summary>
    public class UserPhotoCore
    {
        /// <summary>
        /// Retorna uma foto com dimensões de 120x120 do utilizador selecionado.
        /// </summary>
        public UserPhoto Read(string id, GeneralInputParameters request)
        {
            UserPhoto ret = null;
            if (Guid.TryParse(id, out Guid _id))
            {
                // The fully qualified name is needed because the return type,
                // ESPORT.Contracts.UserPhoto, has the same simple name.
                using(ESPORT.BLLv3.Users.UserPhoto bll = new ESPORT.BLLv3.Users.UserPhoto())
                {
                    ret = bll.GetUserPhoto(_id, request);
                }
            }

            return ret;
        }

        /// <summary>
        /// Retorna uma foto de perfil do dimensões de acordo com os paramentros enviados.
        /// </summary>
        public UserPhoto GetPhotoById(string id, GeneralInputParameters request)
        {
            UserPhoto ret = null;
            if (Guid.TryParse(id, out Guid _id))
            {
                using (ESPORT.BLLv3.Users.UserPhoto bll = new ESPORT.BLLv3.Users.UserPhoto())
                {
                    ret = bll.GetPhotoById(_id, request);
                }
            }

            return ret;
        }

        /// <summary>
        /// Atualiza a foto do utilizador.
        /// </summary>
        public UserPhoto UpdateUserPhoto(string id, UserPhotoInputParameters request)
        {
            UserPhoto ret = null;
            if (Guid.TryParse(id, out Guid _id))
            {
                using (ESPORT.BLLv3.Users.UserPhoto bll = new ESPORT.BLLv3.Users.UserPhoto())
                {
                    ret = bll.UpdateUserPhoto(_id, request);
                }
            }

            return ret;
        }
    }
}
