/*
 * Reads every row of db.spoparentescos and turns each into a FamilyMemberRelationships that
 * carries its id and two relationship names, with no filtering by the method's parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ESPORT.Contracts;
using int32 = System.Int32;

namespace ESPORT.BLLv3.Devices
{
    /// <summary>
    /// dispositivos de valor domínio
    /// </summary>
    public class FamilyRelationships : BaseManager
    {
        /// <summary>
        /// Retorna os parentescos disponiveis
        /// </summary>
        /// <param name="id"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public IEnumerable<FamilyMemberRelationships> GetFamilyRelationships(string id, GeneralInputParameters input)
        {
            // ToList() loads the whole table when the method is called, while the projection below
            // runs lazily as the caller enumerates.
            return from c in db.spoparentescos.ToList()
                   select new FamilyMemberRelationships()
                   {
                       // The row's gpar_esq value becomes the head's name and gpar_dir becomes the
                       // member's name.
                       Id = c.gpar_id,
                       FamilyHeadRelationshipName = c.gpar_esq,
                       FamilyMemberRelationshipName = c.gpar_dir
                   };
        }
    }
}
