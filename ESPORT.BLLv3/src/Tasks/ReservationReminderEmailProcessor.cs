/*
 * Sends scheduled reminder emails for one stored scheduling record. SendAsync runs the record's
 * SQL query through GetDataSet and narrows the rows with FilterData and FilterRow. For each
 * remaining row it builds placeholder values and optional calendar attachments, then sends one
 * email through MessageHelper. Once the loop ends it updates the record's schedule flags and last
 * execution time and saves them. The record and connection string come from the two-argument
 * constructor, and every send and filter step reads that record.
 */
using ESPORT.DataModel;
using ESPORT.BLLv3.Messenger;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using SqlConnection = Npgsql.NpgsqlConnection; using SqlCommand = Npgsql.NpgsqlCommand; using SqlDataAdapter = Npgsql.NpgsqlDataAdapter;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Tasks
{
    using ESPORT.Enums;
    using Shared.Utils.Extensions;

    public class ReservationReminderEmailProcessor : IMailProcessor
    {
        #region Private Members

        private int _modelId;
        /// <summary>
        /// Scheduling record that drives the run: its query, filter, email template id, arguments
        /// and schedule flags. It is null after the parameterless constructor.
        /// </summary>
        private spoagendamentoprocessos model;

        private string ConnectionString;

        /// <summary>
        /// Initialize reports this list's count.
        /// </summary>
        LinkedList<spoindividuos> localCollection = new LinkedList<spoindividuos>();
        private readonly string filePath = "~/Log/schedulerlog.log";

        #endregion Private Members

        #region Public Methods

        public ReservationReminderEmailProcessor(spoagendamentoprocessos model, string cs) {
            this.model = model;
            ConnectionString = cs;
        }

        public ReservationReminderEmailProcessor() {
        }

        /// <summary>
        /// Stores modelId and sets count from localCollection. It returns true only when that count
        /// is above zero; the collection and filterPhrase arguments are not read.
        /// </summary>
        public bool Initialize<T>(IEnumerable<T> collection, int modelId,
            string filterPhrase, out int count) where T : class
        {
            _modelId = modelId;
            count = localCollection.Count;
            return count > 0;
        }

        public DataTable GetDataSet(string SQL, string ConnectionString)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand(SQL, conn))
            {
                // A timeout of zero lets Npgsql wait without limit, so long report queries are not
                // cut off.
                cmd.CommandTimeout = 0;
                conn.Open();

                var dt = new DataTable();
                try
                {
                    var sda = new SqlDataAdapter(cmd);
                    sda.Fill(dt);
                }
                catch (Exception ex)
                {
                    // A failed fill is logged, not rethrown, so the caller gets the possibly empty
                    // table and simply sends nothing.
                    LogUtilities.WriteLog(filePath, ex);
                }
                conn.Close();

                return dt;
            }
        }
        #endregion Public Methods

        public async Task<int> SendAsync()
        {
            int
                count = 0;
            List<Exception>
                errorList = new List<Exception>();

            using (ESDataModel db = EFLoader.LoadInstance())
            {
                // Attaching makes this context track the record, so the flag and timestamp changes
                // below are written by SaveChanges.
                db.spoagendamentoprocessos.Attach(model);

                spoconfmailsms
                    emailModel = db.spoconfmailsms
                    .Where(a => a.es_id == model.apr_emailid)
                    .FirstOrDefault();
                DataTable
                    dt = GetDataSet(model.apr_query, ConnectionString),
                    people = FilterData(dt, model.apr_filterphrase);

                MessageHelper messageHelper;

                Dictionary<string, string> fields;

                foreach (DataRow row in people.Rows)
                {
                    messageHelper = new MessageHelper();

                    fields = ComposeMessageFields(row, emailModel.es_mensagem);

                    var attachments = new List<eCom.DataContracts.ComWebAttachment>();

                    if (!string.IsNullOrEmpty(model.apr_args) && model.apr_args.Contains(SchedulingMailArgsTypes.ICSFILE.GetEnumDescription()))
                    {
                        // Takes the text after the first ICSFILE marker, cuts it at the first
                        // comma and splits it on semicolons. For example, "<marker>a;b,rest"
                        // yields a and b, attached as reserva0.ics and reserva1.ics. A single file
                        // is named reserva.ics.
                        var icsFiles = model.apr_args.Split(new string[] { SchedulingMailArgsTypes.ICSFILE.GetEnumDescription() }, StringSplitOptions.None)[1].Split(new[] { ','})[0].Split(new char[] { ';' });
                        var x = 0;
                        foreach (var icsFile in icsFiles)
                        {
                            var attachment = COM.ComClient.CreateEmailAttachment(icsFile, $"reserva{(icsFiles.Length > 1 ? x.ToString() : "")}.ics", "text/calendar");
                            attachments.Add(attachment);
                            x++;
                        }
                    }


                    try
                    {
                        // The sender is the individual on the sposaft row with saft_id 2. It is
                        // looked up inside the try, so a failure here is recorded for that row
                        // only.
                        Guid sender = db.sposaft.FirstOrDefault(s => s.saft_id == 2).saft_indid;
                        // The count rises only when the helper reports success; a false result is
                        // neither counted nor recorded as an error.
                        if ((await messageHelper.ComposeSendEmailMessageAsync(model.apr_emailid.Value, sender, row["ind_email"].ToString(), "", null, fields, attachments)))
                            count++;
                    }
                    catch (Exception ex)
                    {
                        // Errors are collected per row so one bad recipient does not stop the
                        // remaining sends.
                        errorList.Add(ex);
                    }
                }
                // Day type 1 turns the schedule off after this run. Any record whose apr_scheduled
                // is not true, including null, is then deactivated.
                if (model.apr_scheduledaytype == 1)
                    model.apr_scheduled = false;

                if (model.apr_scheduled != true)
                    model.apr_status = false;

                model.apr_lastexecution = DateTime.Now;

                db.SaveChanges();
            }
            return count;
        }

        #region Private Methods
        private DataTable FilterData(DataTable data, string filterPhrase)
        {
            DataTable aux = data.Clone();

            // The last character of apr_filtercolumns is dropped before splitting, so
            // "ind_nome;ind_email;" gives the columns ind_nome and ind_email.
            string[] columns = model.apr_filtercolumns.Remove(model.apr_filtercolumns.Length - 1).Split(';');

            // A blank phrase returns the original table itself. Otherwise matching rows are copied
            // into an empty table with the same schema.
            if (!String.IsNullOrWhiteSpace(filterPhrase))
            {
                foreach (DataRow row in data.Rows)
                    if (FilterRow(row, filterPhrase, columns))
                        aux.Rows.Add(row.ItemArray);
            }
            else
                aux = data;
            return aux;
        }

        private bool FilterRow(DataRow row, string filterPhrase, string[] columns)
        {
            bool valid = false;
            // Every space-separated word must appear, ignoring case, in at least one listed
            // column. For "ana porto", both words must be found. The loop stops at the first word
            // that no column contains.
            foreach (string word in filterPhrase.Split(' '))
            {
                valid = false;
                foreach (string column in columns)
                {
                    if (row[column].ToString().IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0)
                        valid = true;
                }
                if (!valid)
                    break;
            }
            return valid;
        }

        /// <summary>
        /// Método para colocar na mensagem valores da bd
        /// </summary>
        private string ComposeMessageFields(spoindividuos detail, string message)
        {
            // Uses each public property's name as a placeholder such as #ind_nome#. Only int,
            // DateTime and string values are substituted, and null values are skipped. The name is
            // used as a case-insensitive regex pattern.
            foreach (PropertyInfo prop in typeof(spoindividuos).GetProperties())
            {
                string propertyName = prop.Name;

                if (propertyName != null)
                {
                    try
                    {
                        object value = prop.GetValue(detail, null);

                        if (value is int || value is DateTime || value is string)
                        {
                            if (propertyName.Contains("<br />")) { propertyName = propertyName.Replace("<br />", " "); }
                            string strValue = value == null ? null : value.ToString();
                            if (message.Contains("#" + propertyName + "#"))
                                message = Regex.Replace(message, "#" + propertyName + "#",
                                strValue, RegexOptions.IgnoreCase);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one property is logged and the remaining properties are
                        // still processed.
                        LogUtilities.WriteLog(filePath, ex);
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// Returns only the placeholder-to-value pairs for the filter columns that the template
        /// mentions; the template text itself is left unchanged. A column listed twice would make
        /// Add throw.
        /// </summary>
        private Dictionary<string, string> ComposeMessageFields(DataRow people, string message)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();

            string[] columns = model.apr_filtercolumns.Remove(model.apr_filtercolumns.Length - 1).Split(';');

            foreach (string column in columns)
            {
                if (message.Contains("#" + column + "#"))
                {
                    replacements.Add("#" + column + "#", people[column].ToString());
                }
            }

            return replacements;
        }

        #endregion Private Methods
    }
}
