/*
 * Builds QR codes as Base64 strings and reports database status. READ resolves static QR codes to
 * a portal URL read from Configurations, with ComposeUrl appending fixed paths. It then passes the
 * updated request to GenerateQRCodeBase64, which fills in default rendering options before calling
 * QRGenerator. DatabaseStatus is static and separate from the QR path.
 */
using ESPORT.BLLv3.Configurations;
using ESPORT.BLLv3.Users;
using ESPORT.BLLv3.Utils;
using ESPORT.Contracts;
using ESPORT.Data;
using ESPORT.Enums;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using Utilities = ESPORT.Resources.Utilities;

namespace ESPORT.wscore
{
    public class UtilsCore
    {
        public string GenerateQRCodeBase64(QRCodeInputParameters request)
        {
            string buffer = null;
            Color? darkColor = null;
            Color? lightColor = null;
            int pixelPerModule = 10;
            QRCoder.QRCodeGenerator.ECCLevel correctionLevel = QRCoder.QRCodeGenerator.ECCLevel.Q;

            // A null size, or one outside 1 to 100, keeps the default of 10 pixels per module; for
            // example, 150 gives 10 and 25 gives 25.
            if (request.PixelPerModule != null && (request.PixelPerModule >= 1 && request.PixelPerModule <= 100))
            {
                pixelPerModule = (int)request.PixelPerModule;
            }

            if (!string.IsNullOrWhiteSpace(request.DarkColor))
            {
                // Colors use the HTML notation read by ColorTranslator.FromHtml, such as #000000.
                // A blank value passes the color on as null.
                darkColor = ColorTranslator.FromHtml(request.DarkColor);
            }
            
            if (!string.IsNullOrWhiteSpace(request.LightColor))
            {
                lightColor = ColorTranslator.FromHtml(request.LightColor);
            }
            
            // Values 0 to 3 are cast onto QRCoder's ECCLevel (L, M, Q, H in that order), and
            // anything else keeps Q.
            if (request.CorrectionLevel != null && (request.CorrectionLevel >= 0 && request.CorrectionLevel <= 3))
            {
                correctionLevel = (QRCoder.QRCodeGenerator.ECCLevel)request.CorrectionLevel;
            }

            // A blank value skips generation entirely, and the method returns null.
            if (!string.IsNullOrWhiteSpace(request.Value))
            {
                QRGenerator qr = new QRGenerator();
                buffer = qr.QRCodeBase64(request.Value, pixelPerModule, darkColor, lightColor, correctionLevel);
            }

            return buffer;
        }

        public string READ(QRCodeInputParameters request)
        {
            string baseUrl = null;

            //ir buscar o URL Portal ou App nas parametrizações
            using (Configurations bll = new Configurations())
            {
                baseUrl = bll.GetPortalUrl();
            }
            
            //Se foi indicado um dos codigos QR estáticos, tem de compor o valor a enviar
            //Caso seja um QR não estatico, assume que o url foi enviado totalmente composto pela aplicação
            if (request.CodeId != QRStaticCodes.None)
            {
                // Site uses the portal URL as it is. ResetPwd appends Account/ForgotPassword, so a
                // base of portal/ becomes portal/Account/ForgotPassword.
                if (request.CodeId == QRStaticCodes.Site)
                {
                    request.Value = baseUrl;
                }
                else if (request.CodeId == QRStaticCodes.ResetPwd)
                {
                    string path = "Account/ForgotPassword";
                    baseUrl = ComposeUrl(baseUrl, path);
                }
            }

            // For any static code, a non-blank resolved URL overwrites request.Value, so the
            // caller's request object is modified. With a blank URL, a ResetPwd request keeps its
            // own Value, while Site has already set Value to the blank URL and so yields null.
            if (request.CodeId != QRStaticCodes.None && !string.IsNullOrWhiteSpace(baseUrl))
            {
                request.Value = baseUrl;
            }

            return GenerateQRCodeBase64(request);
        }

        public static BaseResponse DatabaseStatus()
        {
            using (var utils = new Utils())
            {                
                // Error is the negation of GetDatabaseStatus, so a true status reports Error
                // false.
                return new BaseResponse() { Error = !utils.GetDatabaseStatus() };
            }
        }

        /// <summary>
        /// Compõe o url juntando a base e o caminho indicados
        /// </summary>
        /// <param name="url">URL base</param>
        /// <param name="path">Caminho a acrescentar</param>
        private string ComposeUrl(string url, string path)
        {
            string ret = null;

            // One trailing slash is removed from the base and one leading slash from the path
            // before joining them with a single slash. A blank base returns null, and a blank path
            // returns the trimmed base.
            if (!string.IsNullOrWhiteSpace(url))
            {
                ret = url;
                if (ret.EndsWith("/"))
                {
                    ret = ret.Remove(ret.Length - 1);
                }

                if (!string.IsNullOrWhiteSpace(path))
                {
                    if (path.StartsWith("/"))
                    {
                        path = path.Substring(1);
                    }
                    ret = string.Join("/", ret, path);
                }

            }            

            return ret;
        }
    }
}
