/*
 * Looks up the locality text for a postal code through a postal manager that exists only for that
 * one call.
 */
namespace ESPORT.wscore
{
    public class PostalCore
    {
        public string GetLocality(string code)
        {
            string ret = null;
            using (ESPORT.BLLv3.Postal.Postal _postalManager = new ESPORT.BLLv3.Postal.Postal())
            {
                ret = _postalManager.GetPostalLocal(code);
            }
            return ret;
        }
    }
}
