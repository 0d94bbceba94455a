/*
 * Declares an empty public class in this namespace, with no members.
 */
using ESPORT.DataModel;


namespace ESPORT.wscore
{
    public class BaseCore
    {       
    }
}
