/*
 * Reads forms, their details and their questions, and saves form edits, each through a
 * FormsManager created and disposed within the call.
 */
using ESPORT.BLLv3.Forms;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class FormsCore
    {
        public FormModel GetForm(FormsInputParameters input, Guid? indId)
        {
            using (FormsManager fm = new FormsManager())
            {
                return fm.GetForm(input, indId);
            }
        }

        public List<FormDetails> GetFormDetails(FormsInputParameters input)
        {
            using (FormsManager fm = new FormsManager())
            {
                return fm.GetFormDetails(input);
            }
        }

        public List<FormQuestions> GetFormQuestions(string id, FormsInputParameters input)
        {
            using FormsManager fm = new FormsManager();

            // The manager from the using declaration lives until the method returns. An id that is
            // not an integer is passed as null, so "3" means form 3 and "abc" means none.
            int? formId = null;
            if (int.TryParse(id, out int intId))
            {
                formId = intId;
            }

            return fm.GetFormQuestions(formId, input);
        }

        public bool EditForm(FormModel form)
        {
            bool result = false;
            using (FormsManager fm = new FormsManager())
            {
                // Only a form whose Id equals 10 is sent to EditIndForm, and any other form
                // returns false without a call.
                if (form.Id == 10)
                {
                    result = fm.EditIndForm(form);
                }
                
                return result;
            }
        }

    }
}
