/*
 * Returns the enum descriptions from a new EnumHelper, which is created per call and not wrapped
 * in a using block.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Enums;
using ESPORT.Contracts;

 
namespace ESPORT.wscore
{
    public class EnumsCore
    {
        public IEnumerable<EnumDescription> GetEnums()
        {
            EnumHelper enumHelper = new EnumHelper();
            return enumHelper.GetAllEnums();
        }
    }
}
