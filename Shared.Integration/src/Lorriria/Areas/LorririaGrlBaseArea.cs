/*
 * Declares an empty class with only a parameterless constructor; it holds no state and does no
 * work.
 */
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Data;
using Shared.Integration.Lorriria.Managers;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Areas
{
    public class LorririaGrlBaseArea
    {
        public LorririaGrlBaseArea()
        {            
        }
    }
}
