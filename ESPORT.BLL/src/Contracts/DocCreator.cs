/*
 * Turns an enrolment into a contract PDF. GenerateTXContract reads the linked contract model, the
 * stored-procedure contract row and the person's extra form values. CreateTXContractBytes then
 * reloads the model by id, wraps the data in a ContractProxy and renders the model's stored DOCX
 * template. RenderTXFile mail-merges into that template an object from GetMergingObject, a runtime
 * subclass of ContractProxy whose added properties carry the form values, and saves the result as
 * PDF.
 */
using System;
using System.Collections.Generic;

using ESPORT.DataModel;

using System.Linq;
using TXTextControl.DocumentServer;
using TXTextControl;
using System.Web;
using System.Web.UI;


namespace ESPORT.BLL.Contracts
{
    public class DocCreator
    {
        public byte[] GenerateTXContract(Guid indId, Guid insId)
        {
            byte[] bytesContract = null;

            spocontratosmodelos contratoModelo = null;
            spo_contrato_Result contratoGenerico = null;
            Dictionary<string, string> contratoAdditions = new Dictionary<string, string>();

            using (ESDataModel context = EFLoader.LoadInstance())
            {
                //compute contrato generico params
                contratoModelo = context.spoinscricoes.FirstOrDefault(e => e.ins_id == insId).spotaxas?.spotaxdocumentos?.spocontratosmodelos;

                contratoGenerico = context.spo_contrato(indId, insId)?.ToList().FirstOrDefault();

                // Keyed by form field name; ToDictionary throws if the same field name appears
                // twice for this person.
                contratoAdditions = context.spoindadicionais.Where(e => e.iad_indid == indId).Select(e => new { camp_desc = e.spoformularios_detalhe.frd_nomecampo, camp_value = e.iad_valor }).AsEnumerable().ToDictionary(e => e.camp_desc, e => e.camp_value);
            }

            if (contratoModelo != null && contratoGenerico != null)
            {
                bytesContract = this.CreateTXContractBytes(contratoModelo.con_id, contratoGenerico, contratoAdditions);
            }

            return bytesContract;
        }

        public byte[] CreateTXContractBytes(Guid conId, spo_contrato_Result dsContrato, Dictionary<string, string> additions)
        {
            ContractProxy contractProxy = null;
            spocontratosmodelos contratoModelo = null;

            byte[] result = null;
            try
            {
                using (ESDataModel context = EFLoader.LoadInstance())
                {  
                    // If no model matches conId, reading con_descricao below throws
                    // NullReferenceException, which the catch rethrows as is.
                    contratoModelo = context.spocontratosmodelos.FirstOrDefault(e => e.con_id == conId);
                    
                    //datos do socio para o contrato
                    contractProxy = new ContractProxy(
                            dsContrato,
                            contratoModelo.con_descricao,
                            contratoModelo.spocontratos_artigos?.ToList(),
                            contratoModelo.spocontratos_consentimentos?.ToList(),
                            additions
                            );

                }
            }
            catch (Exception)
            {
                throw;
            }

            if (contratoModelo != null)
            {
                byte[] docTemplate = null;

                if (contratoModelo.con_blob != null)
                {
                    docTemplate = contratoModelo.con_blob;
                    result = RenderTXFile(contractProxy, docTemplate);
                }
              
            }

            return result;

        }

        public static byte[] RenderTXFile(ContractProxy proxy, byte[] template)
        {

            byte[] bResult = null;
            using (ServerTextControl textControl = new ServerTextControl())
            {

                MailMerge mailMerge = new MailMerge();
                mailMerge.TextComponent = textControl;

                mailMerge.LoadTemplateFromMemory(template, FileFormat.DocX);

                // Create a merging object


                object oMergingObject = GetMergingObject(proxy);


                mailMerge.MergeObject(oMergingObject);


                mailMerge.SaveDocumentToMemory(out bResult, BinaryStreamType.AdobePDF, new SaveSettings());

            }
            return bResult;

        }

        /// <summary>
        /// Creates a TypeExtended and fills it with the additional props on the contractProxy's dictionary
        /// then it copies the other properties into it and thus we have a custom class for the mail merge 
        /// </summary>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public static object GetMergingObject(ContractProxy proxy)
        {
            // Each entry becomes one object-typed property, so every key must be usable as a
            // property name on the generated type.
            var additions = proxy.DymanicProperties;

            Extender.TypeExtender extendedClass = new Extender.TypeExtender("ContractProxyExtended", typeof(ContractProxy));

            foreach (var item in additions)
            {
                extendedClass.AddProperty(item.Key, typeof(object), false);
            }

            var t = extendedClass.FetchType();

            object res = Activator.CreateInstance(t);

            // The as-cast relies on the generated type deriving from ContractProxy, the base type
            // passed above; otherwise it yields null.
            CopyValues<ContractProxy>(res as ContractProxy, proxy);

            foreach (var item in additions)
            {
                // Looks the property up on the runtime type, because ContractProxy itself has none
                // of these names; the values stay strings though declared as object.
                res.GetType().GetProperty(item.Key).SetValue(res, item.Value);
            }

            return res;
        }

        public static void CopyValues<T>(T target, T source)
        {
            Type t = typeof(T);

            // Properties come from T, not the runtime type, so for a generated subclass only
            // ContractProxy's readable and writable properties are copied.
            var properties = t.GetProperties().Where(prop => prop.CanRead && prop.CanWrite);

            foreach (var prop in properties)
            {
                var value = prop.GetValue(source, null);
                // Null source values are skipped, so a null source field leaves whatever the
                // target already holds.
                if (value != null)
                    prop.SetValue(target, value, null);
            }
        }
    }
}
