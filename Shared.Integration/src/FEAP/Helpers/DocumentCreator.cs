/*
 * Builds OASIS UBL Invoice and CreditNote XML trees with LINQ to XML from an IDocument and its
 * lines, tax lines, parties and allowances. CreateInvoiceXML and CreateCreditNoteXML each start
 * from an empty root that already holds the CustomizationID. They then call the static Add*
 * helpers one after another, and each helper appends to the end of the root. The order of calls
 * therefore fixes the element order in the output. The credit-note path writes absolute values for
 * its totals, tax subtotals, line amounts and prices. The only state the methods share is the set
 * of static namespace and customization fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Interfaces;

namespace Shared.Integration.FEAP.Helpers
{
    /// <summary>
    /// Instances carry no state. The two virtual entry points and AddBillingReferences need an
    /// instance; every other helper is static and works only on the XDocument passed in.
    /// </summary>
    public class DocumentCreator
    {
        /// <summary>
        /// XNamespace for the Invoice root element. No prefix attribute is declared for it, so it
        /// is written as the default namespace.
        /// </summary>
        static XNamespace invoice2 = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";
        /// <summary>
        /// XNamespace for the CreditNote root element. Like invoice2, it becomes the default
        /// namespace of the credit-note document.
        /// </summary>
        static XNamespace creditNote2 = "urn:oasis:names:specification:ubl:schema:xsd:CreditNote-2";
        /// <summary>
        /// Namespace of the basic leaf elements (IDs, dates, amounts). The empty documents bind it
        /// to the "cbc" prefix so child elements serialize as cbc:Name rather than with generated
        /// prefixes.
        /// </summary>
        static XNamespace cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
        /// <summary>
        /// Namespace of the aggregate elements (parties, totals, lines). It is bound to the "cac"
        /// prefix in both empty documents.
        /// </summary>
        static XNamespace cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";

        /// <summary>
        /// Written as the first child of both document roots by CreateEmptyInvoice and
        /// CreateEmptyCreditNote.
        /// </summary>
        static string customizationId = "urn:cen.eu:en16931:2017#compliant#urn:feap.gov.pt:CIUS-PT:1.2.0";

        /// <summary>
        /// Steps run in a fixed order: header, notes, currency, PDF attachment, parties, delivery,
        /// payment terms, tax total, monetary total, then one InvoiceLine per detail. Reordering
        /// these calls reorders the XML elements. Invoice amounts are written with their sign as
        /// stored.
        /// </summary>
        public virtual XDocument CreateInvoiceXML(IDocument doc)
        {
            var invoice = CreateEmptyInvoice();
            // A missing issue date falls back to the current local time. The due date is passed
            // through as nullable, so DueDate appears only when mas_dataven has a value.
            AddInvoiceHeader(invoice, doc.mas_codtd, doc.documento, doc.mas_dataemi ?? DateTime.Now, doc.mas_dataven);

            var notes = new List<string>()
            {
                "Os bens transmitidos e serviços prestados constantes nesta fatura foram colocados à disposição do adquirente na data da mesma"
            };

            // The observation is added only when it has visible text; whitespace-only values are
            // dropped.
            if (!string.IsNullOrWhiteSpace(doc.mas_obs))
                notes.Add(doc.mas_obs);

            // TakeHash keeps four characters of mas_cripta. It throws if mas_cripta is null or
            // shorter than 31 characters.
            var certifiedProgramHash = TakeHash(doc.mas_cripta);
            // Joins four parts with " - ": the hash, the fixed Portuguese phrase, the certificate
            // number with "/AT" appended, and a fixed name. With hash ABCD and number 123, the
            // result starts "ABCD - Processado por programa certificado Nº - 123/AT - ".
            var certifiedProgramDescription = String.Join(" - ", certifiedProgramHash, "Processado por programa certificado Nº", doc.mas_softwarecertificatenumber + "/AT", "e@sport");
            AddNotes(invoice, notes, doc.mas_softwarecertificatenumber, certifiedProgramHash, certifiedProgramDescription);

            AddCurrencyCode(invoice, "EUR");

            // Embeds the document's PDF as base64, using the document number both as the reference
            // ID and as the file name stem.
            AddAdditionalReference(invoice, doc.documento, "INVOICE_REPRESENTATION", doc.documento + ".pdf", "application/pdf", doc.FileBase64);

            AddSupplierParty(invoice, doc.SupplierParty.Name, doc.SupplierParty.StreetName, doc.SupplierParty.City, doc.SupplierParty.Postal, doc.SupplierParty.CountryId, doc.SupplierParty.CountryVAT);
            AddCustomerParty(invoice, doc.CustomerParty.Name, doc.CustomerParty.StreetName, doc.CustomerParty.City, doc.CustomerParty.Postal, doc.CustomerParty.CountryId, doc.CustomerParty.CountryVAT);
            // Payee name and tax ID are taken from the customer party, not the supplier.
            AddPayeeParty(invoice, doc.CustomerParty.Name, doc.CustomerParty.CountryVAT);
            // The delivery location reuses the customer's name and postal address.
            AddDelivery(invoice, doc.CustomerParty.Name, doc.CustomerParty.StreetName, doc.CustomerParty.City, doc.CustomerParty.Postal, doc.CustomerParty.CountryId);
            // A single payment-term note is written. If PaymentTerm is null, the Note element
            // comes out empty.
            AddPaymentTerms(invoice, new List<string>() { doc.PaymentTerm });

            // The total tax amount is written exactly as stored, so a negative mas_ivatotal stays
            // negative here.
            AddTaxTotal(invoice, doc.mas_ivatotal, doc.TaxInfo);

            // The sum of the tax lines' taxable amounts feeds both LineExtensionAmount and
            // TaxExclusiveAmount below.
            var taxableAmount = doc.TaxInfo.Sum(e => e.TaxableAmount);

            // mas_total feeds both TaxInclusiveAmount and PayableAmount, and null becomes 0. The
            // charge total is passed as 0, so AddLegalMonetaryTotal omits ChargeTotalAmount.
            AddLegalMonetaryTotal(invoice, taxableAmount, taxableAmount, doc.mas_total ?? 0, Math.Abs((doc.mas_desconto ?? 0)), 0, (doc.mas_total ?? 0));

            foreach (IDocumentLine item in doc.Details)
            {
                // Turns the unit value into a VAT-exclusive price rounded to cents. It divides the
                // absolute value by (100 + rate) / 100. With decimal arithmetic, 12.30 at rate 23
                // gives 12.30 / 1.23 = 10.00. A null rate divides by 1.
                decimal itemPrice = Math.Round(Math.Abs(item.valunit ?? 0) / ((100 + (item.det_perciva ?? 0)) / 100), 2, MidpointRounding.AwayFromZero);
                // Every line is written with a base quantity of 1, so the price is per single
                // unit. The real quantity comes from det_quant inside AddInvoiceLine.
                AddInvoiceLine(invoice, item, itemPrice, 1,item.Allowances);
            }

            return invoice;
        }





        /// <summary>
        /// Mirrors CreateInvoiceXML and adds billing references to the credited invoices after the
        /// currency code. Totals, tax subtotals, line amounts and prices are written as absolute
        /// values, so negative stored credit amounts come out positive.
        /// </summary>
        public virtual XDocument CreateCreditNoteXML(IDocument doc)
        {
            var creditNote = CreateEmptyCreditNote();
            // Unlike the invoice header, no document-type code is passed; AddCreditNoteHeader
            // always writes a fixed CreditNoteTypeCode.
            AddCreditNoteHeader(creditNote, doc.documento, doc.mas_dataemi ?? DateTime.Now,doc.mas_dataven);

            var notes = new List<string>()
            {
                "Os bens transmitidos e serviços prestados constantes nesta fatura foram colocados à disposição do adquirente na data da mesma"
            };

            if (!string.IsNullOrWhiteSpace(doc.mas_obs))
                notes.Add(doc.mas_obs);

            var certifiedProgramHash = TakeHash(doc.mas_cripta);
            var certifiedProgramDescription = String.Join(" - ", certifiedProgramHash, "Processado por programa certificado Nº", doc.mas_softwarecertificatenumber + "/AT", "e@sport");
            AddNotes(creditNote, notes, doc.mas_softwarecertificatenumber, certifiedProgramHash, certifiedProgramDescription);

            AddCurrencyCode(creditNote, "EUR");

            // This must come after DocumentCurrencyCode and before the additional document
            // reference, because elements are appended in call order.
            AddBillingReferences(creditNote, doc);

            AddAdditionalReference(creditNote, doc.documento, "INVOICE_REPRESENTATION", doc.documento + ".pdf", "application/pdf", doc.FileBase64);

            AddSupplierParty(creditNote, doc.SupplierParty.Name, doc.SupplierParty.StreetName, doc.SupplierParty.City, doc.SupplierParty.Postal, doc.SupplierParty.CountryId, doc.SupplierParty.CountryVAT);
            AddCustomerParty(creditNote, doc.CustomerParty.Name, doc.CustomerParty.StreetName, doc.CustomerParty.City, doc.CustomerParty.Postal, doc.CustomerParty.CountryId, doc.CustomerParty.CountryVAT);
            AddPayeeParty(creditNote, doc.CustomerParty.Name, doc.CustomerParty.CountryVAT);
            AddDelivery(creditNote, doc.CustomerParty.Name, doc.CustomerParty.StreetName, doc.CustomerParty.City, doc.CustomerParty.Postal, doc.CustomerParty.CountryId);
            AddPaymentTerms(creditNote, new List<string>() { doc.PaymentTerm });

            // The overall tax amount and the amounts of each subtotal are written as absolute
            // values.
            AddTaxTotal(creditNote, Math.Abs(doc.mas_ivatotal), doc.TaxInfo);
            // Must run after AddTaxTotal, because it rewrites the subtotal amounts already in the
            // tree. AddTaxTotal writes the tax lines' values with their sign.
            MakeTaxSubtotalsAbsolute(creditNote);

            // Summed with signs as stored; the absolute value is applied only when the total is
            // written.
            var taxableAmount = doc.TaxInfo.Sum(e => e.TaxableAmount);

            // Each amount is passed through Math.Abs. A sum of -50.00 is written as 50.00 in both
            // LineExtensionAmount and TaxExclusiveAmount.
            AddLegalMonetaryTotal(creditNote, Math.Abs(taxableAmount), Math.Abs(taxableAmount), Math.Abs(doc.mas_total ?? 0), Math.Abs((doc.mas_desconto ?? 0)), 0, (Math.Abs(doc.mas_total ?? 0)));

            foreach (IDocumentLine item in doc.Details)
            {
                // Same VAT-exclusive price formula as the invoice path. The value is already
                // non-negative because valunit is taken absolute before dividing.
                decimal itemPrice = Math.Round(Math.Abs(item.valunit ?? 0) / ((100 + (item.det_perciva ?? 0)) / 100), 2, MidpointRounding.AwayFromZero);
                AddCreditNoteLine(creditNote, item, itemPrice, 1, item.Allowances);
            }

            return creditNote;
        }

        /// <summary>
        /// Only TaxableAmount and TaxAmount inside each TaxSubtotal are rewritten. The top-level
        /// TaxAmount is left untouched.
        /// </summary>
        private static void MakeTaxSubtotalsAbsolute(XDocument document)
        {
            // Parses the invariant "0.00" text that AddTaxTotal wrote and writes back its absolute
            // value in the same format, so "-12.50" becomes "12.50". Text that is not a decimal in
            // that form would make decimal.Parse throw.
            foreach (XElement amount in document.Root.Elements(cac + "TaxTotal").Elements(cac + "TaxSubtotal").Elements().Where(e => e.Name == cbc + "TaxableAmount" || e.Name == cbc + "TaxAmount"))
                amount.Value = Math.Abs(decimal.Parse(amount.Value, System.Globalization.CultureInfo.InvariantCulture)).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }







        /// <summary>
        /// Returns a document whose root already holds the cbc and cac prefix declarations and the
        /// CustomizationID. Every Add* helper appends after that element.
        /// </summary>
        public static XDocument CreateEmptyInvoice()
        {
            return new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement(invoice2 + "Invoice", 
                    new XAttribute(XNamespace.Xmlns + "cbc", cbc), 
                    new XAttribute(XNamespace.Xmlns + "cac", cac),
                    new XElement(cbc + "CustomizationID", customizationId)
                )
            );
        }

        /// <summary>
        /// Same shape as CreateEmptyInvoice, but the root is CreditNote in the credit-note
        /// namespace.
        /// </summary>
        public static XDocument CreateEmptyCreditNote()
        {
            return new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement(creditNote2 + "CreditNote",
                    new XAttribute(XNamespace.Xmlns + "cbc", cbc),
                    new XAttribute(XNamespace.Xmlns + "cac", cac),
                    new XElement(cbc + "CustomizationID", customizationId)
                )
            );
        }
        /// <summary>
        /// Appends ID, IssueDate, the optional DueDate and InvoiceTypeCode in that order. Dates are
        /// written as yyyy-MM-dd with the time part dropped.
        /// </summary>
        public static void AddInvoiceHeader(XDocument invoice, string codtd, string id, DateTime issueDate, DateTime? dueDate = null)
        {
            // Maps the internal document-type code: "FAC", "VD" and "ND" get their own values, and
            // any other code, null included, falls through to "FT".
            string invoiceTypeCode = codtd == "FAC" ? "380" :
                codtd == "VD" ? "FR" :
                codtd == "ND" ? "ND" : "FT";

            XElement root = invoice.Root;
            root.Add(new XElement(cbc + "ID", id));
            root.Add(new XElement(cbc + "IssueDate", issueDate.ToString("yyyy-MM-dd")));
            if (dueDate.HasValue)
                root.Add(new XElement(cbc + "DueDate", dueDate.Value.ToString("yyyy-MM-dd")));
            root.Add(new XElement(cbc + "InvoiceTypeCode", invoiceTypeCode));
        }

        /// <summary>
        /// Same as AddInvoiceHeader, except that CreditNoteTypeCode is always "381" whatever the
        /// source document type.
        /// </summary>
        public static void AddCreditNoteHeader(XDocument creditNote, string id, DateTime issueDate, DateTime? dueDate = null)
        {
            XElement root = creditNote.Root;
            root.Add(new XElement(cbc + "ID", id));
            root.Add(new XElement(cbc + "IssueDate", issueDate.ToString("yyyy-MM-dd")));
            if (dueDate.HasValue)
                root.Add(new XElement(cbc + "DueDate", dueDate.Value.ToString("yyyy-MM-dd")));
            root.Add(new XElement(cbc + "CreditNoteTypeCode", "381"));
        }

        /// <summary>
        /// Appends Note elements in three groups. First the free-text notes in the order given,
        /// then one "#ADDITIONALPROPERTY#key#value#" note per dictionary entry, then three tagged
        /// notes for the certificate number, hash and description. The tagged notes are always
        /// written, even when the values are null or empty.
        /// </summary>
        public static void AddNotes(XDocument invoice, IEnumerable<string> notes, string certifiedProgramNumber, string certifiedProgramHash, string certifiedProgramDescription, Dictionary<string, string> additionalProperties = null )
        {
            XElement root = invoice.Root;
            // A null or empty notes sequence writes nothing for this group.
            if (notes != null && notes.Any())
            {
                foreach (string noteItem in notes)
                    root.Add(new XElement(cbc + "Note", noteItem));
            }

            // The entry points never pass this dictionary, so from them no ADDITIONALPROPERTY
            // notes appear. The entries are written in dictionary enumeration order.
            if (additionalProperties != null && additionalProperties.Any())
            {
                foreach (var item in additionalProperties)
                {
                    root.Add(new XElement(cbc + "Note", $"#ADDITIONALPROPERTY#{item.Key}#{item.Value}#"));
                }
            }

            // Each tagged note wraps its value between "#" markers after a fixed tag, for example
            // "#NUMBER@ATCERTIFIEDPROGRAM#123#".
            root.Add(new XElement(cbc + "Note", $"#NUMBER@ATCERTIFIEDPROGRAM#{certifiedProgramNumber}#"));
            root.Add(new XElement(cbc + "Note", $"#HASHCODE@ATCERTIFIEDPROGRAM#{certifiedProgramHash}#"));
            root.Add(new XElement(cbc + "Note", $"#DESCRIPTION@ATCERTIFIEDPROGRAM#{certifiedProgramDescription}#"));
        }

        public static void AddCurrencyCode(XDocument invoice, string currency = "EUR")
        {
            invoice.Root.Add(new XElement(cbc + "DocumentCurrencyCode", currency));
        }


        /// <summary>
        /// Writes one BillingReference per entry in doc.BillingReferences, in order. A null
        /// collection throws, and an empty one writes nothing.
        /// </summary>
        void AddBillingReferences(XDocument creditNote, IDocument doc)
        {
            XElement root = creditNote.Root;

            foreach (var item in doc.BillingReferences)
                root.Add(new XElement(cac + "BillingReference", new XElement(cac + "InvoiceDocumentReference", new XElement(cbc + "ID", item.Id))));
        }

        /// <summary>
        /// Not called by either entry point. If used, the call must fit where an InvoicePeriod
        /// belongs in the element order, because the element is appended at the end of the root.
        /// </summary>
        public static void AddInvoicePeriod(XDocument invoice, DateTime startDate, DateTime endDate)
        {
            invoice.Root.Add(
                new XElement(cac + "InvoicePeriod",
                    new XElement(cbc + "StartDate", startDate.ToString("yyyy-MM-dd")),
                    new XElement(cbc + "EndDate", endDate.ToString("yyyy-MM-dd"))
                )
            );
        }

        /// <summary>
        /// Like the other reference helpers, this appends at the end of the root, so its position
        /// in the output depends on when it is called.
        /// </summary>
        public static void AddOriginatorReference(XDocument invoice, string id)
        {
            invoice.Root.Add(
                new XElement(cac + "OriginatorDocumentReference",
                    new XElement(cbc + "ID", id)
                )
            );
        }

        public static void AddContractReference(XDocument invoice, string id)
        {
            invoice.Root.Add(
                new XElement(cac + "ContractDocumentReference",
                    new XElement(cbc + "ID", id)
                )
            );
        }

        /// <summary>
        /// The base64 text becomes the content of EmbeddedDocumentBinaryObject, and the file name
        /// and MIME type go into attributes. A null fileBase64 leaves the element empty.
        /// </summary>
        public static void AddAdditionalReference(XDocument invoice, string id, string description, string filename, string mimeCode, string fileBase64)
        {
            invoice.Root.Add(
                new XElement(cac + "AdditionalDocumentReference",
                    new XElement(cbc + "ID", id),
                    new XElement(cbc + "DocumentDescription", description),
                    new XElement(cac + "Attachment",
                        new XElement(cbc + "EmbeddedDocumentBinaryObject",
                            new XAttribute("filename", filename),
                            new XAttribute("mimeCode", mimeCode),
                            fileBase64
                        )
                    )
                )
            );
        }


        /// <summary>
        /// Single-ID counterpart of AddBillingReferences, with the same nested structure.
        /// </summary>
        public static void AddBillingReference(XDocument invoice, string id)
        {
            invoice.Root.Add(
                new XElement(cac + "BillingReference",
                    new XElement(cac + "InvoiceDocumentReference",
                        new XElement(cbc + "ID", id)
                    )
                )
            );
        }

        /// <summary>
        /// The supplier name is written both as PartyName and as the legal RegistrationName. The
        /// tax ID goes under PartyTaxScheme with a fixed "VAT" scheme.
        /// </summary>
        public static void AddSupplierParty(XDocument invoice, string name, string street, string city, string postalCode, string country, string companyId)
        {
            invoice.Root.Add(
                new XElement(cac + "AccountingSupplierParty",
                    new XElement(cac + "Party",
                        new XElement(cac + "PartyName",
                            new XElement(cbc +"Name", name)
                        ),
                        new XElement(cac + "PostalAddress",
                            new XElement(cbc + "StreetName", street),
                            new XElement(cbc + "CityName", city),
                            new XElement(cbc + "PostalZone", postalCode),
                            new XElement(cac + "Country",
                                new XElement(cbc + "IdentificationCode", country)
                            )
                        ),
                        new XElement(cac + "PartyTaxScheme",
                            new XElement(cbc + "CompanyID", companyId),
                            new XElement(cac + "TaxScheme",
                                new XElement(cbc + "ID", "VAT")
                            )
                        ),
                        new XElement(cac + "PartyLegalEntity",
                            new XElement(cbc + "RegistrationName", name)
                        )
                    )
                )
            );
        }

        /// <summary>
        /// Same structure as AddSupplierParty, under AccountingCustomerParty.
        /// </summary>
        public static void AddCustomerParty(XDocument invoice, string name, string street, string city, string postalCode, string country, string companyId)
        {
            invoice.Root.Add(
                new XElement(cac + "AccountingCustomerParty",
                    new XElement(cac + "Party",
                        new XElement(cac + "PartyName",
                            new XElement(cbc + "Name", name)
                        ),
                        new XElement(cac + "PostalAddress",
                            new XElement(cbc + "StreetName", street),
                            new XElement(cbc + "CityName", city),
                            new XElement(cbc + "PostalZone", postalCode),
                            new XElement(cac + "Country",
                                new XElement(cbc + "IdentificationCode", country)
                            )
                        ),
                        new XElement(cac + "PartyTaxScheme",
                            new XElement(cbc + "CompanyID", companyId),
                            new XElement(cac + "TaxScheme",
                                new XElement(cbc + "ID", "VAT")
                            )
                        ),
                        new XElement(cac + "PartyLegalEntity",
                            new XElement(cbc + "RegistrationName", name)
                        )
                    )
                )
            );
        }

        /// <summary>
        /// Writes only name and CompanyID. Here CompanyID sits under PartyLegalEntity, not under a
        /// tax scheme.
        /// </summary>
        public static void AddPayeeParty(XDocument invoice, string name, string companyId)
        {
            invoice.Root.Add(
                new XElement(cac + "PayeeParty",
                    new XElement(cac + "PartyName",
                        new XElement(cbc + "Name", name)
                    ),
                    new XElement(cac + "PartyLegalEntity",
                        new XElement(cbc + "CompanyID", companyId)
                    )
                )
            );
        }

        /// <summary>
        /// The same name is written both as the delivery location name and as the delivery party
        /// name.
        /// </summary>
        public static void AddDelivery(XDocument invoice, string name, string street, string city, string postalCode, string country)
        {
            invoice.Root.Add(
                new XElement(cac + "Delivery",
                    new XElement(cac + "DeliveryLocation",
                        new XElement(cbc + "Name", name),
                        new XElement(cac + "Address",
                            new XElement(cbc + "StreetName", street),
                            new XElement(cbc + "CityName", city),
                            new XElement(cbc + "PostalZone", postalCode),
                            new XElement(cac + "Country",
                                new XElement(cbc + "IdentificationCode", country)
                            )
                        )
                    ),
                    new XElement(cac + "DeliveryParty",
                        new XElement(cac + "PartyName",
                            new XElement(cbc + "Name", name)
                        )
                    )
                )
            );
        }

        /// <summary>
        /// Writes one PaymentTerms element with one Note per input string. A null sequence throws
        /// from Select.
        /// </summary>
        public static void AddPaymentTerms(XDocument invoice, IEnumerable<string> notes)
        {
            XElement root = invoice.Root;
            // Materialized into a list before being added as content.
            IList<XElement> noteElements = notes.Select(e => new XElement(cbc + "Note", e)).ToList();
            XElement paymentTerms = new XElement(cac + "PaymentTerms");
            paymentTerms.Add(noteElements);
            root.Add(paymentTerms);
        }

        /// <summary>
        /// Builds one AllowanceCharge with ChargeIndicator written as "true" or "false". The
        /// optional parts are added only when present or positive. Amount is always written and
        /// needs allowanceAmount to have a value, because .Value throws on null.
        /// </summary>
        public static XElement CreateAllowanceCharge(string allowanceChargeReasonCode, string allowanceChargeReason, decimal? allowancePercent, decimal? allowanceAmount, decimal? allowanceBaseAmount, decimal? taxPercent, string taxCategoryId, bool isCharge, string currency = "EUR")
        {
            XElement allowanceCharge = new XElement(cac + "AllowanceCharge",
                new XElement(cbc + "ChargeIndicator", isCharge)
            );

            if (!string.IsNullOrWhiteSpace(allowanceChargeReasonCode))
                allowanceCharge.Add(new XElement(cbc + "AllowanceChargeReasonCode", allowanceChargeReasonCode));

            if (!string.IsNullOrWhiteSpace(allowanceChargeReason))
                allowanceCharge.Add(new XElement(cbc + "AllowanceChargeReason", allowanceChargeReason));

            // A null or zero percent fails the lifted comparison, so MultiplierFactorNumeric is
            // omitted.
            if (allowancePercent > 0)
                allowanceCharge.Add(new XElement(cbc + "MultiplierFactorNumeric", allowancePercent.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));

            allowanceCharge.Add(new XElement(cbc + "Amount", new XAttribute("currencyID", currency), allowanceAmount.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));

            // BaseAmount is omitted when it is null, zero or negative.
            if (allowanceBaseAmount > 0)
                allowanceCharge.Add(new XElement(cbc + "BaseAmount", new XAttribute("currencyID", currency), allowanceBaseAmount.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));

            // Lines pass null for taxPercent, so line-level allowances never carry a TaxCategory.
            if (taxPercent > 0)
                allowanceCharge.Add(new XElement(cac + "TaxCategory",
                    new XElement(cbc + "ID", taxCategoryId),
                    new XElement(cbc + "Percent", taxPercent.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)),

                    new XElement(cac + "TaxScheme",
                        new XElement(cbc + "ID", "VAT")
                    )
                )
            );

            return allowanceCharge;
        }

        /// <summary>
        /// Writes one TaxTotal with the given overall amount, then one TaxSubtotal per tax line in
        /// input order. All amounts use invariant "0.00" formatting, and the overall amount is not
        /// checked against the sum of the lines.
        /// </summary>
        public static void AddTaxTotal(XDocument invoice, decimal taxAmount, IEnumerable<ITaxLine> lines, string currency = "EUR")
        {
            XElement root = invoice.Root;

            XElement taxTotal = new XElement(cac + "TaxTotal",
                new XElement(cbc + "TaxAmount",
                    new XAttribute("currencyID",currency),
                    taxAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                )
            );

            foreach (ITaxLine line in lines)
            {
                // A new TaxScheme element is built for each line, because each subtotal needs its
                // own node.
                XElement taxScheme = new XElement(cac + "TaxScheme", new XElement(cbc + "ID", "VAT"));

                XElement taxCategory = new XElement(cac + "TaxCategory",
                    new XElement(cbc + "ID", line.TaxCategory),
                    new XElement(cbc + "Percent", line.TaxPercent.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))
                );

                // Exemption code and reason are written only for a 0% rate. The reason keeps at
                // most its first 200 characters, and a null reason leaves the element empty.
                if (line.TaxPercent == 0)
                {
                    taxCategory.Add(new XElement(cbc + "TaxExemptionReasonCode", line.TaxExemptionReasonCode));
                    taxCategory.Add(new XElement(cbc + "TaxExemptionReason", line.TaxExemptionReason?.Take(200)));
                }

                // Added after the exemption elements so that TaxScheme is the last child of
                // TaxCategory.
                taxCategory.Add(taxScheme);

                taxTotal.Add(
                    new XElement(cac + "TaxSubtotal",
                        new XElement(cbc + "TaxableAmount",
                            new XAttribute("currencyID", currency),
                            line.TaxableAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                        ),
                        new XElement(cbc + "TaxAmount",
                            new XAttribute("currencyID", currency),
                            line.TaxAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                        ),
                        taxCategory
                    )
                );
            }

            // The TaxTotal is attached only after all subtotals are built, so it lands after
            // whatever the root held before.
            root.Add(taxTotal);
        }

        /// <summary>
        /// Writes line-extension, tax-exclusive and tax-inclusive amounts, the optional charge
        /// total and the payable amount, in that order. The caller must pass the signs it wants
        /// written, because no absolute value is taken here.
        /// </summary>
        public static void AddLegalMonetaryTotal(XDocument invoice, decimal lineExtensionAmount, decimal taxExclusiveAmount, decimal taxInclusiveAmount, decimal allowanceTotalAmount, decimal chargeTotalAmount, decimal payableAmount, string currency = "EUR")
        {
            XElement root = invoice.Root;

            XElement legalMonetaryTotal = new XElement(cac + "LegalMonetaryTotal",
                new XElement(cbc + "LineExtensionAmount",
                    new XAttribute("currencyID", currency),
                    lineExtensionAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                ),
                new XElement(cbc + "TaxExclusiveAmount",
                    new XAttribute("currencyID", currency),
                    taxExclusiveAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                ),
                new XElement(cbc + "TaxInclusiveAmount",
                    new XAttribute("currencyID", currency),
                    taxInclusiveAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                )
            );

            // ChargeTotalAmount appears only for a positive value. Both entry points pass 0, so it
            // is omitted.
            if (chargeTotalAmount > 0)
                legalMonetaryTotal.Add(new XElement(cbc + "ChargeTotalAmount",
                    new XAttribute("currencyID", currency),
                    chargeTotalAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                ));

            legalMonetaryTotal.Add(new XElement(cbc + "PayableAmount",
                new XAttribute("currencyID", currency),
                payableAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
            ));

            root.Add(legalMonetaryTotal);
        }

        /// <summary>
        /// Builds one InvoiceLine: ID, optional note, quantity, line amount, allowances, item
        /// (description, name, seller ID, tax category and exemption properties), then price.
        /// itemPrice and itemQuantity go only into the Price block, while det_quant and det_total
        /// are read straight from the line.
        /// </summary>
        public static void AddInvoiceLine(XDocument invoice, IDocumentLine docLine, decimal itemPrice, decimal itemQuantity, IEnumerable<IAllowanceCharge> allowanceCharges, string currency = "EUR")
        {
            XElement root = invoice.Root;

            XElement invoiceLine = new XElement(cac + "InvoiceLine",
                new XElement(cbc + "ID", docLine.ID)
            );

            if (!string.IsNullOrWhiteSpace(docLine.det_observacao))
                invoiceLine.Add(new XElement(cbc + "Note", docLine.det_observacao.Replace("\n", "").Replace("\r", "").Take(200)));
            
            // A null quantity is written as "0.000", with three decimals.
            invoiceLine.Add(new XElement(cbc + "InvoicedQuantity", new XAttribute("unitCode", "C62"), $"{(docLine.det_quant ?? 0).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)}"));

            // Written with its sign as stored; the credit-note counterpart uses the absolute
            // value.
            invoiceLine.Add(new XElement(cbc + "LineExtensionAmount",
                new XAttribute("currencyID", currency),
                $"{(docLine.det_total ?? 0).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}"
            ));

            // AllowanceCharge
            if (allowanceCharges != null && allowanceCharges.Any())
            {
                // Each allowance or charge is added in input order, between LineExtensionAmount
                // and Item.
                foreach (var allowanceCharge in allowanceCharges)
                {
                    var allowanceChargeXML = CreateAllowanceCharge(allowanceCharge.ReasonCode, allowanceCharge.Reason, allowanceCharge.Percent, allowanceCharge.Amount, allowanceCharge.BaseAmount, null, null, allowanceCharge.IsCharge, currency);
                    invoiceLine.Add(allowanceChargeXML);
                }
            }

            XElement item = new XElement(cac + "Item");

            if (!string.IsNullOrWhiteSpace(docLine.det_descricao))
                item.Add(new XElement(cbc + "Description", docLine.det_descricao.Take(200)));

            item.Add(new XElement(cbc + "Name",
                docLine.det_descricao
            ));

            // SellersItemIdentification repeats the line ID and is skipped when the ID is blank.
            if (!string.IsNullOrWhiteSpace(docLine.ID))
                item.Add(new XElement(cac + "SellersItemIdentification",
                    new XElement(cbc + "ID", docLine.ID)
                ));

            // A null rate is written as "0.00" in Percent.
            XElement taxCategory = new XElement(cac + "ClassifiedTaxCategory",
                new XElement(cbc + "ID", docLine.det_ivacategory),
                new XElement(cbc + "Percent", $"{(docLine.det_perciva ?? 0).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}")
            );

            // A null rate fails this lifted equality, so only an explicit 0 adds the exemption
            // elements.
            if (docLine.det_perciva == 0)
            {
                taxCategory.Add(new XElement(cbc + "TaxExemptionReasonCode", docLine.TaxExemptionReasonCode));
                taxCategory.Add(new XElement(cbc + "TaxExemptionReason", docLine.TaxExemptionReason?.Take(200)));
            }

            taxCategory.Add(new XElement(cac + "TaxScheme",
                new XElement(cbc + "ID", "VAT")
            ));

            item.Add(taxCategory);

            // For an explicit 0% rate the exemption code and reason are repeated as tagged
            // AdditionalItemProperty pairs after the tax category.
            if (docLine.det_perciva == 0)
            {
                item.Add(new XElement(cac + "AdditionalItemProperty",
                    new XElement(cbc + "Name", "#TAXEXEMPTIONREASONCODE@CLASSIFIEDTAXCATEGORY#"),
                    new XElement(cbc + "Value", docLine.TaxExemptionReasonCode)
                ));

                item.Add(new XElement(cac + "AdditionalItemProperty",
                    new XElement(cbc + "Name", "#TAXEXEMPTIONREASON@CLASSIFIEDTAXCATEGORY#"),
                    new XElement(cbc + "Value", docLine.TaxExemptionReason?.Take(200))
                ));
            }

            invoiceLine.Add(item);

            // BaseQuantity shows the quantity the price refers to; callers pass 1.
            invoiceLine.Add(new XElement(cac + "Price",
                new XElement(cbc + "PriceAmount",
                    new XAttribute("currencyID", currency),
                    itemPrice.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                ),
                new XElement(cbc + "BaseQuantity",
                    new XAttribute("unitCode", "C62"),
                    itemQuantity.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)
                )
            ));

            root.Add(invoiceLine);
        }


        /// <summary>
        /// Same structure as AddInvoiceLine, with a few differences. It writes a CreditNoteLine
        /// with CreditedQuantity, takes absolute values for the line amount and price, and keeps
        /// line breaks in the note. It also does not shorten the description.
        /// </summary>
        public static void AddCreditNoteLine(XDocument creditNote, IDocumentLine docLine, decimal itemPrice, decimal itemQuantity, IEnumerable<IAllowanceCharge> allowanceCharges, string currency = "EUR")
        {
            XElement root = creditNote.Root;

            XElement creditNoteLine = new XElement(cac + "CreditNoteLine",
                new XElement(cbc + "ID", docLine.ID)
            );

            if (!string.IsNullOrWhiteSpace(docLine.det_observacao))
                creditNoteLine.Add(new XElement(cbc + "Note", docLine.det_observacao.Take(200)));

            // The quantity keeps its sign; only the amounts below are made absolute.
            creditNoteLine.Add(new XElement(cbc + "CreditedQuantity", new XAttribute("unitCode", "C62"), $"{(docLine.det_quant ?? 0).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)}"));

            creditNoteLine.Add(new XElement(cbc + "LineExtensionAmount",
                new XAttribute("currencyID", currency),
                $"{Math.Abs(docLine.det_total ?? 0).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}"
            ));

            // AllowanceCharge
            if (allowanceCharges != null && allowanceCharges.Any())
            {
                foreach (var allowanceCharge in allowanceCharges)
                {
                    var allowanceChargeXML = CreateAllowanceCharge(allowanceCharge.ReasonCode, allowanceCharge.Reason, allowanceCharge.Percent, allowanceCharge.Amount, allowanceCharge.BaseAmount, null, null, allowanceCharge.IsCharge, currency);
                    creditNoteLine.Add(allowanceChargeXML);
                }
            }

            XElement item = new XElement(cac + "Item");
            
            if (!string.IsNullOrWhiteSpace(docLine.det_descricao))
                item.Add(new XElement(cbc + "Description", docLine.det_descricao));

            item.Add(new XElement(cbc + "Name",
                docLine.det_descricao
            ));

            if (!string.IsNullOrWhiteSpace(docLine.ID))
                item.Add(new XElement(cac + "SellersItemIdentification",
                    new XElement(cbc + "ID", docLine.ID)
                ));

            var taxCategory = new XElement(cac + "ClassifiedTaxCategory",
                new XElement(cbc + "ID", docLine.det_ivacategory),
                new XElement(cbc + "Percent", $"{(docLine.det_perciva ?? 0).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}")
            );

            // As on the invoice side, only an explicit 0 rate adds the exemption elements; a null
            // rate does not.
            if (docLine.det_perciva == 0)
            {
                taxCategory.Add(new XElement(cbc + "TaxExemptionReasonCode", docLine.TaxExemptionReasonCode));
                taxCategory.Add(new XElement(cbc + "TaxExemptionReason", docLine.TaxExemptionReason?.Take(200)));
            }

            taxCategory.Add(new XElement(cac + "TaxScheme",
                new XElement(cbc + "ID", "VAT")
            ));

            item.Add(taxCategory);

            if (docLine.det_perciva == 0)
            {
                item.Add(new XElement(cac + "AdditionalItemProperty",
                    new XElement(cbc + "Name", "#TAXEXEMPTIONREASONCODE@CLASSIFIEDTAXCATEGORY#"),
                    new XElement(cbc + "Value", docLine.TaxExemptionReasonCode)
                ));

                item.Add(new XElement(cac + "AdditionalItemProperty",
                    new XElement(cbc + "Name", "#TAXEXEMPTIONREASON@CLASSIFIEDTAXCATEGORY#"),
                    new XElement(cbc + "Value", docLine.TaxExemptionReason?.Take(200))
                ));
            }

            creditNoteLine.Add(item);

            creditNoteLine.Add(new XElement(cac + "Price",
                new XElement(cbc + "PriceAmount",
                    new XAttribute("currencyID", currency),                    
                    Math.Abs(itemPrice).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                ),
                new XElement(cbc + "BaseQuantity",
                    new XAttribute("unitCode", "C62"),
                    itemQuantity.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)
                )
            ));

            root.Add(creditNoteLine);
        }

        /// <summary>
        /// Returns the four characters that StringToSignature picks from crypta.
        /// </summary>
        public static string TakeHash(string crypta)
        {
            return String.Join("", StringToSignature(crypta));
        }
        /// <summary>
        /// Lazily yields the characters at indexes 0, 10, 20 and 30 as strings. The input must have
        /// at least 31 characters. Errors appear only when the sequence is enumerated, which
        /// String.Join in TakeHash does at once.
        /// </summary>
        static IEnumerable<string> StringToSignature(string input)
        {
            for (int i = 0; i < 40; i += 10)
            {
                yield return input[i].ToString();
            }
        }
    }
}
