using System;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace ESPORT.BLLv3.Forms
{
    /// <summary>
    /// System.Web.Mvc's JsonResult with the MaxJsonLength that later MVC versions have (Mono ships
    /// MVC 3, without it): when set, the JSON written may be that long.
    /// </summary>
    public class JsonResult : System.Web.Mvc.JsonResult
    {
        public int? MaxJsonLength { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            if (MaxJsonLength == null || (JsonRequestBehavior == JsonRequestBehavior.DenyGet && string.Equals(context.HttpContext.Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase)))
            {
                base.ExecuteResult(context);
                return;
            }
            var response = context.HttpContext.Response;
            response.ContentType = string.IsNullOrEmpty(ContentType) ? "application/json" : ContentType;
            if (ContentEncoding != null)
                response.ContentEncoding = ContentEncoding;
            if (Data != null)
                response.Write(new JavaScriptSerializer { MaxJsonLength = MaxJsonLength.Value }.Serialize(Data));
        }
    }
}
