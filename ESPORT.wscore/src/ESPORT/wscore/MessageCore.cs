/*
 * Sends an email for an individual through a message helper that is created and disposed on each
 * call. One method makes separate compose and send calls to the helper, and the other makes a
 * single combined helper call. Both start from false and return only the helper's result.
 */
using ESPORT.BLLv3.Messenger;
using eCom.DataContracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class MessageCore
    {
        /// <summary>
        /// The contact details filled in by composing are passed unchanged to the send call. When
        /// composing returns null nothing is sent and false is returned. mailTo,
        /// additionalReplacements and webAttachments are only forwarded, and null means they were
        /// not supplied.
        /// </summary>
        public bool SendEmailMessage(int modelId, Guid indId, Guid operId, string culturename, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            bool ret = false;
            using (MessageHelper _messageHelper = new MessageHelper())
            {
                MessageContact messageContact;
                ComWebMessage newMessage = _messageHelper.ComposeIndEmailMessage(modelId, indId, operId, culturename, out messageContact, mailTo, additionalReplacements, webAttachments);
                if (newMessage != null)
                {
                    ret = _messageHelper.SendEmailMessage(newMessage, culturename, messageContact);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Leaves both composing and sending to the helper in one call, and this is the only path
        /// here that forwards useQrCode.
        /// </summary>
        public bool ComposeSendIndEmailMessage(int modelId, Guid indId, Guid operId, string culturename, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null, bool useQrCode = false)
        {
            bool ret = false;
            using (MessageHelper _messageHelper = new MessageHelper())
            {
                ret = _messageHelper.ComposeSendIndEmailMessage(modelId, indId, operId, culturename, mailTo, additionalReplacements, webAttachments, useQrCode);
            }
            return ret;
        }
    }
}
