/*
 * Reads a typology. The id is parsed as an int and becomes null when parsing fails, for example
 * for "x1". That value and the request go to a Typologies object that is disposed after the call.
 */
using ESPORT.BLLv3.Seats;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class TypologyCore
    {
        public string Read(string id, TypologyInputParameters request)
        {
            int? typologyId = null;

            if (int.TryParse(id, out int parsedId))
            {
                typologyId = parsedId;
            }

            using (Typologies bll = new Typologies())
            {
                return bll.GetTypology(typologyId, request);
            }
        }
    }
}
