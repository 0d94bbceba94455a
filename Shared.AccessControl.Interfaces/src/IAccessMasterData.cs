/*
 * A tag with its type and date, carrying a list of IAccessDetailData ranges.
 */
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Interfaces
{
    public interface IAccessMasterData
    {
        string Tag { get; set; }
        string TagType { get; set; }
        DateTime Date { get; set; }
        List<IAccessDetailData> Detail { get; set; }
    }

}
