/*
 * Connects the access-control interface to an HTTP JSON service whose base address, credentials,
 * issuer, door and event code are read from configuration when the object is built.
 * GetAccessControlData posts a date/time window with the event code to the transactions endpoint
 * and turns each returned record into an access movement, using GetAccessStatus to map the
 * service's message codes. SetAccessControlData and DeleteAccessControlData build whitelist or
 * blacklist payloads by string concatenation and post them to the same ticket endpoint. Every
 * public call reports failures as movements with Status false and an error message rather than
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using RestSharp;
using Shared.AccessControl.Interfaces;
using Shared.Integration.Common;
using Shared.Integration.Interfaces;

namespace Shared.Integration.SkiData
{
    public class SkiData : IAccessControlIntegration, IDisposable, IServiceCredentials
    {
        public string System { get; set; }

        public string[] Additions { get; set; }

        public string EndPointString { get; set; }
        public Uri EndPointUri { get; set; }

        public int TokenType { get; set; }

        public string Identity { get; set; }

        public string Password { get; set; }

        public string Seed { get; set; }

        public string Token { get; set; }

        public string UserName { get; set; }

        public int TimeToExpire { get; set; }

        public string Issuer { get; set; }

        public string EventCode { get; set; }

        public string Door { get; set; }

        /// <summary>
        /// Each Additions entry is expected as "KEY=value"; the first entry whose upper-cased text
        /// contains ISSUER, DOOR or EVENT supplies that field, and Split('=')[1] keeps only the
        /// text between the first and second '='. For example "EventCode=ABC" gives EventCode
        /// "ABC". With no configuration, or no matching entry, the field stays null.
        /// </summary>
        public SkiData()
        {
            EndPointString = Configuration.AccessControlIntegrationConfig?.EndPointString;
            UserName = Configuration.AccessControlIntegrationConfig?.UserName;
            Password = Configuration.AccessControlIntegrationConfig?.Password;
            Issuer = Configuration.AccessControlIntegrationConfig?.Additions.FirstOrDefault(p => p.ToUpper().Contains("ISSUER"))?.Split('=')[1];
            Door = Configuration.AccessControlIntegrationConfig?.Additions.FirstOrDefault(p => p.ToUpper().Contains("DOOR"))?.Split('=')[1];
            EventCode = Configuration.AccessControlIntegrationConfig?.Additions.FirstOrDefault(p => p.ToUpper().Contains("EVENT"))?.Split('=')[1];
        }

        /// <summary>
        /// Returns one movement per record in the service reply, or a single failure movement whose
        /// message prefix (#0 to #4) names the stage that failed. Both dates must have values: a
        /// null date throws on .Value and ends up as the #4 entry.
        /// </summary>
        public List<IAccessMovement> GetAccessControlData(string identifier, DateTime? startDate, DateTime? endDate)
        {
            string response = string.Empty;
            string jsonRequest = string.Empty;
            var accessMovements = new List<IAccessMovement>();

            try
            {
                using (var client = new WebClient())
                {
                    var httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(EndPointString + "/transactionsdates"));
                    httpRequest.Accept = "application/json";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Method = "POST";

                    // The window is sent as separate date and time parts, so seconds are dropped:
                    // a start of 2020-01-05 08:30:45 is sent as "2020-01-05" and "08:30".
                    jsonRequest = @"{""startDate"": """ + startDate.Value.ToString("yyyy-MM-dd") + @""", ""endDate"": """ + endDate.Value.ToString("yyyy-MM-dd") + @""", ""startTimeTransac"": """ + startDate.Value.ToString("HH:mm") + @""", ""endTimeTransac"": """ + endDate.Value.ToString("HH:mm") + @""", ""event"": """ + EventCode + @"""}";
                    // ASCIIEncoding writes any non-ASCII character, for example in EventCode, as
                    // '?'.
                    var data = new ASCIIEncoding().GetBytes(jsonRequest);
                    var newStream = httpRequest.GetRequestStream();
                    newStream.Write(data, 0, data.Length);
                    newStream.Close();

                    var responseStream = new StreamReader(httpRequest.GetResponse().GetResponseStream());
                    response = responseStream.ReadToEnd();
                    // The pattern matches the literal four characters backslash, r, backslash, n
                    // as they appear inside an escaped JSON string, not real line breaks, and
                    // removes them before parsing.
                    response = global::System.Text.RegularExpressions.Regex.Replace(response, @"\\r\\n", "");

                    try
                    {
                        // The reply is parsed twice: the first parse yields a token whose text is
                        // itself JSON (a JSON string holding the array), and the second parse
                        // turns that text into the iterable records.
                        dynamic responseObject = JsonConvert.DeserializeObject(JsonConvert.DeserializeObject(response).ToString());

                        if (responseObject != null)
                        {
                            try
                            {
                                foreach (var item in responseObject)
                                {
                                    // A record that fails to convert adds its own failure entry
                                    // (#0) and the loop carries on, so one bad record does not
                                    // drop the others.
                                    try
                                    {
                                        // Date and time fields are joined with a space and parsed
                                        // by Convert.ToDateTime under the current culture, so the
                                        // date format the service sends must be one that culture
                                        // accepts.
                                        DateTime transactionDateTime = Convert.ToDateTime(item.dataTransac.ToString() + " " + item.horaTransac.ToString());
                                        // ExternalId is a fresh Guid on each call, so the same
                                        // transaction read twice gets two different ids. Way is
                                        // "E" only when isEntry reads "1"; any other value,
                                        // including a missing field, gives "S".
                                        accessMovements.Add(new AccessMovement
                                        {
                                            Tag = item.titulo != null ? item.titulo.ToString() : null,
                                            ScheduleID = item.id != null ? item.id.ToString() : null,
                                            AccessDate = transactionDateTime,
                                            AccessStatus = GetAccessStatus(item["gestacess_codigosmensagem.code"] == null ? null : item["gestacess_codigosmensagem.code"].Value.ToString()),
                                            Status = true,
                                            Way = (item.isEntry?.ToString() == "1" ? "E" : "S"),
                                            ExternalId = Guid.NewGuid().ToString()
                                        });
                                    }
                                    catch (Exception ex)
                                    {
                                        accessMovements.Add(new AccessMovement
                                        {
                                            Status = false,
                                            ErrorMessage = "#0 Content: " + response + " exception: " + ex.Message + " " + ex.InnerException?.Message
                                        });
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                accessMovements.Add(new AccessMovement
                                {
                                    Status = false,
                                    ErrorMessage = "#1 Content: " + response + " exception: " + ex.Message + " " + ex.InnerException?.Message
                                });
                            }
                        }
                        else
                        {
                            accessMovements.Add(new AccessMovement
                            {
                                Status = false,
                                ErrorMessage = $"#2 Response: ({response}){Environment.NewLine}Message: {responseObject[0].Message.Value}"
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        accessMovements.Add(new AccessMovement
                        {
                            Status = false,
                            ErrorMessage = "#3 Response: (" + response + ")" + Environment.NewLine + "Exception: " + (ex.Message + " " + ex.InnerException?.Message).Trim()
                        });
                    }
                }
            }
            catch (Exception e)
            {
                accessMovements.Add(new AccessMovement
                {
                    Status = false,
                    ErrorMessage = "#4 Response: (" + response + ")" + Environment.NewLine + "Exception: " + (e.Message + " " + e.InnerException?.Message).Trim()
                });
            }

            return accessMovements;
        }

        /// <summary>
        /// Maps the service's message code to the status codes used by movements. A null or
        /// unrecognised code falls through to the default and yields "NA", the same result as the
        /// explicit denial codes; only the listed codes give OK, LE, CI, PVE or EPB.
        /// </summary>
        private string GetAccessStatus(string status)
        {
            string returnStatus = string.Empty;
            switch (status)
            {
                case "PE":
                case "EE":
                case "TD":
                case "BL":
                case "MD":
                case "EA":
                case "TEV":
                    returnStatus = "NA";
                    break;
                case "WLC":
                case "ECS":
                case "PO":
                case "FE":
                case "FS":
                case "CC":
                case "RE":
                case "EX":
                case "RES":
                    returnStatus = "OK";
                    break;
                case "LE":
                    returnStatus = "LE";
                    break;
                case "EL":
                    returnStatus = "CI";
                    break;
                case "VAL":
                    returnStatus = "PVE";
                    break;
                case "PB":
                case "PBS":
                    returnStatus = "EPB";
                    break;
                default:
                    returnStatus = "NA";
                    break;
            }
            return returnStatus;
        }

        /// <summary>
        /// Posts all items in one request and returns a single movement for the whole batch:
        /// success if the service confirms, otherwise a failure carrying the URL, the sent payload
        /// and the service message.
        /// </summary>
        public List<IAccessMovement> SetAccessControlData(List<IAccessMasterData> lstData, string action)
        {
            var response = new List<IAccessMovement>();

            try
            {
                using (var client = new WebClient())
                {
                    var httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(EndPointString + "/addticket"));
                    httpRequest.Accept = "application/json";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Method = "POST";

                    var content = "{\"header\": {\"version\": 0,\"issuer\": \"" + $"{Issuer}" + "\",\"receiver\": 1},";
                    string ticketType = "";

                    foreach (var item in lstData)
                    {
                        // CompanionUser maps to PC002, FreeTransitUser to PC003, and any other
                        // TagType to PC001. A null TagType throws here and is reported through the
                        // outer catch.
                        ticketType = item.TagType.Equals("CompanionUser") ? "PC002" : item.TagType.Equals("FreeTransitUser") ? "PC003" : "PC001";
                        // Each item adds a "WhitelistRecord" key with Action "I". With several
                        // items, the same key name repeats inside the one top-level object.
                        content += "\"WhitelistRecord\": {\"Expire\": \"" + item.Date.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"UTID\": \"" + item.Tag + "\",\"Action\": \"I\"";

                        foreach (var itemDetail in item.Detail)
                        {
                            // One Permission is appended per detail entry, again under a repeated
                            // key name. Door is inserted without quotes, so it is sent as a bare
                            // JSON value and must already be valid JSON, such as a number.
                            content += ",\"Permission\": {\"EVENTO\": \"" + EventCode + "\", \"PORTA\": " + Door +",\"TICKETTYPE\": \"" + ticketType + "\", \"ID\": \"" + itemDetail.Id.ToString() + "\", \"VALIDADE\": {\"FROM\": \"" + itemDetail.FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"TO\": \"" + itemDetail.ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + "\"}}";
                        }

                        // Closes this item's record and leaves a comma for the next one.
                        content += "},";
                    }

                    // TrimEnd removes the comma left by the last record, or the header's own comma
                    // when the list is empty, so an empty list sends just the header object.
                    content = content.TrimEnd(',') + "}";
                    var data = new ASCIIEncoding().GetBytes(content);
                    var newStream = httpRequest.GetRequestStream();
                    newStream.Write(data, 0, data.Length);
                    newStream.Close();

                    var responseStream = new StreamReader(httpRequest.GetResponse().GetResponseStream());
                    dynamic responseObject = JsonConvert.DeserializeObject(responseStream.ReadToEnd());

                    // The reply is read as an array and success depends only on its first
                    // element's Message containing "DONE" in any letter case.
                    if (responseObject[0].Message.Value.ToUpper().Contains("DONE"))
                        response.Add(new AccessMovement { Status = true, ExternalId = Guid.NewGuid().ToString() });
                    else response.Add(new AccessMovement { Status = false, ErrorMessage = "Url:" + EndPointString + Environment.NewLine + "Content:" + content + Environment.NewLine + responseObject[0].Message.Value });
                }
            }
            catch (Exception e)
            {
                response.Add(new AccessMovement
                {
                    Status = false,
                    ErrorMessage = (e.Message + " " + e.InnerException?.Message).Trim()
                });
            }

            return response;
        }

        /// <summary>
        /// Posts one BlacklistRecord per item to the same ticket endpoint used for adding. A null
        /// or blank action becomes "U", the same value as the default.
        /// </summary>
        public List<IAccessMovement> DeleteAccessControlData(List<IAccessMasterData> lstData, string action = "U")
        {
            if (string.IsNullOrWhiteSpace(action)) action = "U";
            var response = new List<IAccessMovement>();

            try
            {
                using (var client = new WebClient())
                {
                    var httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(EndPointString + "/addticket"));
                    httpRequest.Accept = "application/json";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Method = "POST";

                    var content = "{\"header\": {\"version\": 0,\"issuer\": \"" + $"{Issuer}" + "\",\"receiver\": 1},";

                    foreach (var item in lstData)
                    {
                        // From and To come from the first detail entry only, so each item needs at
                        // least one detail; an empty Detail list throws and the whole call returns
                        // one failure movement. The display message is the same fixed text for
                        // every record.
                        content += "\"BlacklistRecord\": {\"Expire\": \"" + item.Date.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"UTID\": \"" + item.Tag + "\",\"Action\": \"" + action + "\",\"BlockingType\": 0,\"BlockingReason\": 0,\"From\": \"" + item.Detail[0].FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"To\": \"" + item.Detail[0].ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"DisplayMessage\": \"Pagamento em atraso\"";

                        foreach (var itemDetail in item.Detail)
                        {
                            // Each detail adds a WhiteListRecord carrying only the configured
                            // event code; the detail's own id and dates are not sent here.
                            content += ",\"WhiteListRecord\": {\"Permission\": {\"EVENTO\": \"" + EventCode + "\"}}";
                        }

                        content += "},";
                    }

                    // The trailing comma is trimmed as in SetAccessControlData, so an empty list
                    // sends only the header.
                    content = content.TrimEnd(',') + "}";
                    var data = new ASCIIEncoding().GetBytes(content);
                    var newStream = httpRequest.GetRequestStream();
                    newStream.Write(data, 0, data.Length);
                    newStream.Close();

                    var responseStream = new StreamReader(httpRequest.GetResponse().GetResponseStream());
                    dynamic responseObject = JsonConvert.DeserializeObject(responseStream.ReadToEnd());

                    // Unlike SetAccessControlData, a successful result puts the sent payload in
                    // ErrorMessage, so callers can see what was blocked even when Status is true.
                    if (responseObject[0].Message.Value.ToUpper().Contains("DONE"))
                        response.Add(new AccessMovement { Status = true, ErrorMessage = content, ExternalId = Guid.NewGuid().ToString() });
                    else response.Add(new AccessMovement { Status = false, ErrorMessage = "Url:" + EndPointString + Environment.NewLine + "Content:" + content + Environment.NewLine + responseObject[0].Message.Value });
                }
            }
            catch (Exception e)
            {
                response.Add(new AccessMovement
                {
                    Status = false,
                    ErrorMessage = (e.Message + " " + e.InnerException?.Message).Trim()
                });
            }

            return response;
        }

        /// <summary>
        /// Does nothing; the class keeps no disposable state between calls.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
