using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using Newtonsoft.Json;
using Shared.Utils.Interfaces;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using ESPORT.Contracts;

namespace ESPORT.BLLv3.ServiceSchedule
{
    /// <summary>
    /// Hours are kept as plain strings, and no format or ordering between FromHour and ToHour is
    /// checked here.
    /// </summary>
    public class ScheduleSlot
    {
        public string FromHour { get; set; }
        public string ToHour { get; set; }
    }
}
