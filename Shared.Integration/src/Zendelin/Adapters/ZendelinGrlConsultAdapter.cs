/*
 * Gives one call per lookup area. Each method creates a new area object, passes its filter values
 * and session ID straight to that object's Get or List, and returns the result unchanged. No state
 * is kept between calls, so the methods can be called in any order. Any checking of input or
 * remote access happens inside the area classes.
 */
using Shared.Integration.Zendelin.Areas;
using Shared.Integration.Zendelin.Data;
using System.Collections.Generic;

namespace Shared.Integration.Zendelin.Adapters
{
    public class ZendelinGrlConsultAdapter
    {
        /// <summary>
        /// ativoPost is nullable and passed through as is, so a null leaves the meaning to
        /// ZendelinGrlPostalArea.
        /// </summary>
        public ZendelinGrlPostal GrlPostalArea(string numPost, string codPost, string desigPost, bool? ativoPost, string sessionId)
        {
            ZendelinGrlPostalArea ZendelinGrlPostalArea = new ZendelinGrlPostalArea();
            return ZendelinGrlPostalArea.Get(numPost, codPost, desigPost, ativoPost, sessionId);
        }

        public ZendelinGrlNaci GrlNaciArea(string codNaci, string desigNaci, string sessionId)
        {
            ZendelinGrlNaciArea ZendelinGrlNaciArea = new ZendelinGrlNaciArea();   
            return ZendelinGrlNaciArea.Get(codNaci, desigNaci, sessionId);
        }

        public ZendelinGrlIdent GrlIdentArea(string codTpIdent, string desigIdent, string sessionId)
        {
            ZendelinGrlIdentArea ZendelinGrlIdentArea = new ZendelinGrlIdentArea();
            return ZendelinGrlIdentArea.Get(codTpIdent, desigIdent, sessionId);
        }

        public ZendelinGrlPais GrlPaisArea(string codPais, string desigPais, string sessionId)
        {
            ZendelinGrlPaisArea ZendelinGrlPaisArea = new ZendelinGrlPaisArea();
            return ZendelinGrlPaisArea.Get(codPais, desigPais, sessionId);
        }

        public ZendelinGrlFreg GrlFregArea(string freg, string desigFreg, string nivelFreg, string sessionId)
        {
            ZendelinGrlFregArea ZendelinGrlFregArea = new ZendelinGrlFregArea();
            return ZendelinGrlFregArea.Get(freg, desigFreg, nivelFreg, sessionId);
        }

        /// <summary>
        /// Takes freg as well as sitio; freg is the same parameter name that GrlFregArea uses for
        /// its first filter.
        /// </summary>
        public ZendelinGrlSitios GrlSitiosArea(string freg, string sitio, string desigSitio, string sessionId)
        {
            ZendelinGrlSitiosArea ZendelinGrlSitiosArea = new ZendelinGrlSitiosArea();
            return ZendelinGrlSitiosArea.Get(freg, sitio, desigSitio, sessionId);
        }

        public ZendelinGrlTpMor GrlTpMorArea(string tpMor, string desigMor, string sessionId)
        {
            ZendelinGrlTpMorArea ZendelinGrlTpMorArea = new ZendelinGrlTpMorArea();
            return ZendelinGrlTpMorArea.Get(tpMor, desigMor, sessionId);
        }

        /// <summary>
        /// Unlike the other lookups, entity queries take a token ID in addition to the session ID.
        /// </summary>
        public ZendelinGrlEntity GrlEntArea(string numfEnti, string numContrib, string numCc, string sessionId, string tokenId)
        {
            ZendelinGrlEntityArea ZendelinGrlEntityArea = new ZendelinGrlEntityArea();
            return ZendelinGrlEntityArea.Get(numfEnti, numContrib, numCc, sessionId, tokenId);
        }

        /// <summary>
        /// Takes the same filters and IDs as GrlEntArea but returns a sequence from List instead of
        /// one entity from Get.
        /// </summary>
        public IEnumerable<ZendelinGrlEntity> GrlEntAreaList(string numfEnti, string numContrib, string numCc, string sessionId, string tokenId)
        {
            ZendelinGrlEntityArea ZendelinGrlEntityArea = new ZendelinGrlEntityArea();
            return ZendelinGrlEntityArea.List(numfEnti, numContrib, numCc, sessionId, tokenId);
        }
    }
}
