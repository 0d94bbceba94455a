using System.Collections.Generic;
using RALNENOR.BLLv3.Enums;
using RALNENOR.Contracts;

 
namespace RALNENOR.wscore
{
    public class EnumsCore
    {
        /// <summary>
        /// EnumHelper is not disposed, unlike the managers used elsewhere.
        /// </summary>
        public IEnumerable<EnumDescription> GetEnums()
        {
            EnumHelper er = new EnumHelper();
            return er.GetAllEnums();
        }
    }
}
