/*
 * Loads mail settings from db and turns each row into a MailConfig, returned in Id order. The id
 * argument selects the rows: a blank or whitespace id gives the fixed three, a numeric id gives
 * that one row, and any other text gives every row. When a row's description contains ",Link" and
 * its text contains ";;", the text is split into display text and link. Each translation is split
 * the same way, but only when its own text also contains ";;".
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using static ESPORT.Interfaces.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace ESPORT.BLLv3.PoliticsAndTerms
{
    /// <summary>
    /// Reads mail settings through db, which comes from BaseManager.
    /// </summary>
    public class PoliticsAndTerms : BaseManager
    {
        /// <summary>
        /// Returns the settings sorted by Id, each with its link split out of the text when one is
        /// marked. A blank id selects the fixed set of three settings.
        /// </summary>
        public IEnumerable<MailConfig> GetPoliticsAndTerms(string id, GeneralInputParameters input)
        {

            // Both branches assign this, so null is never returned.
            List<MailConfig> politicsAndTerms = null;

            // An id made only of whitespace counts as blank here and takes the fixed-set branch,
            // not the all-rows path.
            if (!string.IsNullOrWhiteSpace(id))
            {

                // This stays 0 when parsing fails, but it is then ignored because the filter
                // checks id == null first.
                int idi = 0;

                // For example, "101" gives idi 101, so only row 101 matches, while "abc" clears id
                // and lets every row through. By default int.TryParse also accepts surrounding
                // spaces, so " 101 " matches row 101.
                if (!int.TryParse(id, out idi))
                    id = null;

                // When id is not a number it is set to null, so the filter returns every mail
                // setting rather than none.
                politicsAndTerms = db.mailconfig.Where(e => (id == null || e.mail_id == idi))
                    .ToList()
                    .Select(cpp =>
                    {

                        // ToList runs the query before this mapping, so the splitting happens in
                        // memory. Example: description "x,Link" with text "Read;;url" gives Text
                        // "Read", IsLink true and Link "url". With text "A;;B;;C" the Link is only
                        // "B", because index 1 of the split is taken. With no ";;", Text keeps the
                        // whole mail_text and Link is "". A translation whose text lacks ";;"
                        // keeps its full text and gets an empty Link, even when the parent row is
                        // split.
                        if (cpp != null)
                            return new MailConfig
                            {
                                Id = cpp.mail_id,
                                Text = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true ? cpp.mail_text.Split(new[] { ";;" }, StringSplitOptions.None)[0] : cpp.mail_text,
                                IsLink = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true ? true : false,
                                Link = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true ? cpp.mail_text.Split(new[] { ";;" }, StringSplitOptions.None)[1] : "",
                                Translations = cpp.mailconfigtranslations != null ? cpp.mailconfigtranslations.Select(mct => new MailConfigTranslation
                                {
                                    LanguageCode = mct.mcf_countryid,
                                    Link = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true && mct.mcf_text?.Contains(";;") == true ? mct.mcf_text.Split(new[] { ";;" }, StringSplitOptions.None)[1] : "",
                                    Text = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true && mct.mcf_text?.Contains(";;") == true ? mct.mcf_text.Split(new[] { ";;" }, StringSplitOptions.None)[0] : mct.mcf_text
                                }).ToList() : new List<MailConfigTranslation>()
                            };

                        // This fallback has Id 0, so after sorting it comes first.
                        return new MailConfig { Text = "", Link = "", Translations = new List<MailConfigTranslation>() };
                    })
                   .OrderBy(p => p.Id).ToList();

            }
            else
            {
                // Without a usable id, only settings 100, 101 and 102 are returned.
                politicsAndTerms = db.mailconfig.Where(e => e.mail_id == 100 || e.mail_id == 101 || e.mail_id == 102)
                    .ToList()
                    .Select(cpp =>
                    {

                        // This path has no null check on cpp, unlike the branch that filters by
                        // id.
                        return new MailConfig
                        {
                            Id = cpp.mail_id,
                            Text = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true ? cpp.mail_text.Split(new[] { ";;" }, StringSplitOptions.None)[0] : cpp.mail_text,
                            IsLink = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true ? true : false,
                            Link = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true ? cpp.mail_text.Split(new[] { ";;" }, StringSplitOptions.None)[1] : "",
                            Translations = cpp.mailconfigtranslations != null ? cpp.mailconfigtranslations.Select(mct => new MailConfigTranslation
                            {
                                LanguageCode = mct.mcf_countryid,
                                Link = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true && mct.mcf_text?.Contains(";;") == true ? mct.mcf_text.Split(new[] { ";;" }, StringSplitOptions.None)[1] : "",
                                Text = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && cpp.mail_text?.Contains(";;") == true && mct.mcf_text?.Contains(";;") == true ? mct.mcf_text.Split(new[] { ";;" }, StringSplitOptions.None)[0] : mct.mcf_text
                            }).ToList() : new List<MailConfigTranslation>()
                        };
                    })
                    .OrderBy(p => p.Id).ToList();
            }

            // The result is a materialized list, and it is empty rather than null when no rows
            // match.
            return politicsAndTerms;

        }

    }

}
