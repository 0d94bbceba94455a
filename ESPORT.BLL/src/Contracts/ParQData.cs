/*
 * Holds a list of named yes/no answers as string-bool pairs.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.BLL.Contracts
{
    public class ParQData
    {
        public List<Tuple<string, bool>> ParQ { get; set; }
    }
}
