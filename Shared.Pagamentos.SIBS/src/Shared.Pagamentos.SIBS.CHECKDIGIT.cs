/*
 * Builds payment references locally, with no remote call: a counter, the amount in cents and the
 * entity code are combined into a digit string, and a weighted mod-97 sum of that string gives two
 * check digits. The static GetReference does all the computing and reports its result through ref
 * parameters. The instance methods adapt it to IMBPaymentsReferenceRequest by turning the request
 * objects stored by the constructor into result objects. The caller must supply and persist the
 * last used counter value, because none is kept here.
 */
using System;
using Shared.Pagamentos.Interfaces;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Collections.Generic;
using Shared.Pagamentos.PagamentosInterfaces;

namespace Shared.Pagamentos.SIBS
{
    public partial class Shared_Pagamentos_SIBS_CHECKDIGIT : IMBPaymentsReferenceRequest
    {

        /// <summary>
        /// Fixed identifier for this provider, whatever request objects were supplied.
        /// </summary>
        public MBPaymentProvider MBPaymentProvider
        {
            get { return MBPaymentProvider.SIBS_CHECKDIGIT; }
        }

        /// <summary>
        /// The BaseRequest object passed in is changed in place (AllowsHours set to true), so the
        /// caller's copy sees it; a null BaseRequest throws here.
        /// </summary>
        public Shared_Pagamentos_SIBS_CHECKDIGIT(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest)
        {
            MBBaseRequest = BaseRequest;
            MBBaseDelete = BaseDelete;
            MBBaseNotification = BaseNotification;
            MBBaseNotificationFinish = BaseNotificationFinish;
            MBBaseListRequest = BaseListRequest;
            MBBaseRequest.AllowsHours = true;
        }

        public MBReferenceRequestObject MBBaseRequest { get; private set; }
        public MBReferenceDeleteObject MBBaseDelete { get; private set; }
        public MBNotificationObject MBBaseNotification { get; private set; }
        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }
        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        public MBListRequestObject MBBaseListRequest { get; private set; }


        /// <summary>
        /// Returns true and fills strMB and strID on success. On any exception it returns false,
        /// sets only strErro, and leaves strMB and strID as they were.
        /// </summary>
        public static bool GetReference(string entityMB, decimal amount, int lastUsedReference, ref string strMB, ref string strErro, ref string strID, bool teste = false)
        {
            bool result = false;

            // The int is passed by value, so the caller's counter is unchanged; the caller must
            // store the incremented value itself.
            lastUsedReference++;

            try
            {
                string refSibs;

                // Converts the amount to cents, e.g. 12.34 gives 1234, padded to "00001234".
                // Values beyond int range throw OverflowException, which is caught below.
                int number = Convert.ToInt32(amount * 100);
                string hexMS = number.ToString("00000000");

                string tam = "0000000";
                string op0 = Convert.ToString(lastUsedReference);

                int op1 = 1;
                // Keeps the last seven digits of the counter, zero-padded, and drops the appended
                // 1: counter 42 gives "00000421" as the final eight characters, and taking seven
                // of them yields "0000042".
                string op = tam + op0 + op1;
                op = op.Substring(op.Length - 8, 7);

                // A five-digit entity makes this 20 digits. A shorter string makes Substring
                // throw, and a non-digit character makes Convert.ToInt32 throw.
                refSibs = entityMB + op + hexMS;
                int sum = 0;
                int prod = 1;
                int j;
                // Reads index 20 - j, so j = 20 weighs the first digit by 51 (conta 22) and j = 1
                // weighs the last digit by 3 (conta 3). Cases 1, 2 and default are never reached.
                for (j = 20; j >= 1; j--)
                {
                    int valor = Convert.ToInt32(refSibs.Substring(22 - (j + 2), 1));
                    int conta = j + 2;
                    switch (conta)
                    {
                        case 1:
                            prod = 1;
                            break;
                        case 2:
                            prod = 10;
                            break;
                        case 3:
                            prod = 3;
                            break;
                        case 4:
                            prod = 30;
                            break;
                        case 5:
                            prod = 9;
                            break;
                        case 6:
                            prod = 90;
                            break;
                        case 7:
                            prod = 27;
                            break;
                        case 8:
                            prod = 76;
                            break;
                        case 9:
                            prod = 81;
                            break;
                        case 10:
                            prod = 34;
                            break;
                        case 11:
                            prod = 49;
                            break;
                        case 12:
                            prod = 5;
                            break;
                        case 13:
                            prod = 50;
                            break;
                        case 14:
                            prod = 15;
                            break;
                        case 15:
                            prod = 53;
                            break;
                        case 16:
                            prod = 45;
                            break;
                        case 17:
                            prod = 62;
                            break;
                        case 18:
                            prod = 38;
                            break;
                        case 19:
                            prod = 89;
                            break;
                        case 20:
                            prod = 17;
                            break;
                        case 21:
                            prod = 73;
                            break;
                        case 22:
                            prod = 51;
                            break;
                        default:
                            prod = 1;
                            break;
                    }
                    sum = sum + (valor * prod);
                }
                // dg lies in 0..96, so dg2 lies in 2..98 and always formats as two digits; e.g. a
                // remainder of 5 gives "93".
                int dg = sum % 97;

                int dg2 = (98 - dg);
                string dk = dg2.ToString("00");

                // The reference is the seven counter digits plus the two check digits, nine in
                // all. The amount affects only the check digits.
                strMB = "0000000" + lastUsedReference;
                strMB = strMB.Substring(strMB.Length - 7, 7);
                strMB = strMB + dk;

                // The entity code itself is returned as the provider order identifier.
                strID = entityMB;

                result = true;
            }
            catch (Exception e)
            {
                // InnerException may be null, hence the null-conditional access.
                strErro = "error obtaining reference " + e.Message + " " + e.InnerException?.Message;
            }
            return result;
        }

        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            string sibsID = null,
                strMB = null,
                strErro = null;

            return new MBReferenceRequestResultObject()
            {
                Success = GetReference(request.Entity, request.Value, request.LastUsedReference, ref strMB, ref strErro, ref sibsID),
                ProviderOrderID = sibsID,
                Entity = request.Entity,
                Reference = strMB,
                ErrorMessage = strErro,
            };
        }

        /// <summary>
        /// Uses a fixed counter: 9999999 becomes 10000000 after the increment, whose last seven
        /// digits are "0000000", so the test reference is "0000000" plus check digits.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            string sibsID = null,
                strMB = null,
                strErro = null;

            return new MBReferenceRequestResultObject()
            {
                Success = GetReference(request.Entity, request.Value, 9999999, ref strMB, ref strErro, ref sibsID, true),
                ProviderOrderID = sibsID,
                Entity = request.Entity,
                Reference = strMB,
                ErrorMessage = strErro,
            };
        }

        /// <summary>
        /// Passes on only the Success flag to the overload that takes a bool.
        /// </summary>
        public void FinishNotification(MBNotificationFinishObject request)
        {
            FinishNotification(request.Success);
        }

        /// <summary>
        /// Parses two hex characters per byte, e.g. "0A1F" gives {0x0A, 0x1F}. An odd-length string
        /// makes the last Substring call throw ArgumentOutOfRangeException.
        /// </summary>
        private static byte[] ToByteArray(string HexString)
        {
            int NumberChars = HexString.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(HexString.Substring(i, 2), 16);
            }
            return bytes;

        }

        /// <summary>
        /// Returns an empty list whatever the request contains.
        /// </summary>
        public List<MBListRequestResultObject> GetDetails(MBListRequestObject request)
        {
            return new List<MBListRequestResultObject>();
        }
    }


}
