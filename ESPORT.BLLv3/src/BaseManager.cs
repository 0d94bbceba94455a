/*
 * Gives each business manager its own data context and shares lookup data across instances through
 * caches and static fields. Postal codes and countries come from SQL text stored in a query table.
 * An ordering clause is added to that text, and the result is held in a day-long in-memory cache.
 * Active centers sit in a static list that is reloaded after a time-to-live. Individuals and their
 * inscriptions are cached per individual id.
 */
using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Contracts;
using Shared.Utils.Utilities;
using Shared.Utils.Interfaces;
using Shared.Utils.Extensions;
using static Shared.Utils.Utilities.CacheHelper;


namespace ESPORT.BLLv3
{
    public class BaseManager : IDisposable
    {
        /// <summary>
        /// Logger interface.
        /// </summary>
        public static ILogger Logger;

        /// <summary>
        /// Data Access Layer
        /// </summary>
        internal ESDataModel db = EFLoader.LoadInstance();

        /// <summary>
        /// Shared by all instances and empty at start, so the first GetSpocentros call loads it
        /// from the database.
        /// </summary>
        public static List<spocentros> CentersList { get; set; } = new List<spocentros>();

        public static DateTime CentersListTimestamp { get; set; } = DateTime.Now;

        /// <summary>
        /// Minutes a loaded list stays valid; with 60 and a load at 10:00, the first call after
        /// 11:00 reloads it.
        /// </summary>
        public static int CentersListTTLMinutes { get; set; } = 60;

        private static readonly object postalCodesLocker = new object();
        
        private static readonly object countriesLocker = new object();


        /// <summary>
        /// Runs once per application domain, so all instances write to Log/bll.log under the
        /// application base directory.
        /// </summary>
        static BaseManager()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "bll.log");
            Logger = new LogWriter(path, 5);
        }

        public BaseManager()
        {
            // A handler that does nothing, so the SQL text the context logs is thrown away.
            db.Database.Log = (s) => { };
        }

        public void Dispose()
        {
            db?.Dispose();
        }

        public List<FormularioBDContainer> GetCachedPostalCodes()
        {
            // 1440 minutes is one day. GetPostalCodes is passed as the loader for the key, and a
            // null result becomes an empty list.
            var cache = new InMemoryCache(MINUTES: 1440);
            List<FormularioBDContainer> postalsQueryResult = null;
            lock (postalCodesLocker) {
                postalsQueryResult = cache
                                        .AddOrGetExisting("postalsQuery", GetPostalCodes)
                                        ?.ToList() ?? new List<FormularioBDContainer>();
            }

            return postalsQueryResult;
        }


        private IEnumerable<FormularioBDContainer> GetPostalCodes()
        {
            var queryType = FormulariosTiposQueries.HistoricoCodigosPostais;
            var qryKey = queryType.GetEnumDescription();
            
            // The SQL is found by the enum's description; if no row matches, the text starts empty
            // before the ordering clause is added.
            var queryString = db.frmformularios_queries.Find(qryKey)?.qry_query ?? "";

            queryString += " ORDER BY Texto";

            // ToArray runs the query at once, so the cache holds rows rather than a deferred query
            // tied to this context.
            return db.Database.SqlQuery<FormularioBDContainer>(queryString).ToArray();
        }


        /// <summary>
        /// Same steps as GetCachedPostalCodes, with its own cache key and the country query as
        /// loader.
        /// </summary>
        public List<FormularioBDContainer> GetCachedCountries()
        {
            var cache = new InMemoryCache(MINUTES: 1440);
            List<FormularioBDContainer> postalsQueryResult = null;
            lock (postalCodesLocker) {
                postalsQueryResult = cache
                                        .AddOrGetExisting("countriesQuery", GetCountries)
                                        ?.ToList() ?? new List<FormularioBDContainer>();
            }

            return postalsQueryResult;
        }


        private IEnumerable<FormularioBDContainer> GetCountries()
        {
            var queryType = FormulariosTiposQueries.Paises;
            var qryKey = queryType.GetEnumDescription();

            var queryString = db.frmformularios_queries.Find(qryKey)?.qry_query ?? "";
            queryString += " ORDER BY Texto";

            return db.Database.SqlQuery<FormularioBDContainer>(queryString).ToArray();
        }


        public List<spocentros> GetSpocentros()
        {
          
            // Reloads when the list is empty or older than the TTL; an empty database result
            // leaves it empty, so each later call queries again.
            if (!CentersList.Any()|| (CentersListTimestamp.AddMinutes(CentersListTTLMinutes) < DateTime.Now))
            {
                    // The list is static and shared by every instance. A reload puts a new, whole
                    // list in its place, so other callers still holding the old one keep it
                    // unchanged.
                    var res = db.spocentros.AsNoTracking()
                                           .Where(e => e.cen_status != false)
                                           .ToList();

                        CentersListTimestamp = DateTime.Now;
                        CentersList = res;
            }
            
            return CentersList;
        }


        internal string CheckLink(string link)
        {
            if(string.IsNullOrEmpty(link))
            {
                return "";
            }
            if (link.Contains("http://")||link.Contains("https://"))
            {
                return link;
            }
            return "https://" + link;
        }



        public spoindividuos GetSpoindividuos(Guid? indId)
        {
            var cache = new InMemoryCache(5);
            var value = cache.Get<spoindividuos>(indId.ToString());  // check cache first

            if (value == null)
            {
                // Only individuals that are found get cached, so an unknown id reaches the
                // database on every call.
                value = db.spoindividuos.Find(indId);  // goto dbcontext

                if (value != null)
                    cache.Add<spoindividuos>(indId.ToString(), value); // save value to cache
            }

            return value;
        }

        public IEnumerable<spoinscricoes> GetUserAccessInscriptions(Guid? indId)
        {
            var cache = new InMemoryCache(5);
            var inscriptions = cache.Get<IEnumerable<spoinscricoes>>("inscriptions-" + indId);  // check cache first
            if (inscriptions == null)
            {
                // Eager-loads the chain from fee to center-project, project and images. Keeps
                // active, untyped inscriptions of this individual whose fee is neither
                // registration nor insurance, not in the Reduzida unit, and whose project type is
                // "T".
                inscriptions = db.spoinscricoes.AsNoTracking()
                                                   .Include("spotaxas")
                                                   .Include("spotaxas.spocenproj")
                                                   .Include("spotaxas.spocenproj.spoprojectos")
                                                   .Include("spotaxas.spocenproj.spoprojectos.spoproimages")
                                                   .Where(p => p.ins_indid == indId
                                                                && p.ins_tipo == null
                                                                && p.ins_status == true
                                                                && p.spotaxas.tax_inscricao != true
                                                                && p.spotaxas.tax_seguro != true
                                                                && p.spotaxas.tax_unidut != Tax_UnidUt.Reduzida.ToString()
                                                                && p.spotaxas.spocenproj.spoprojectos.pro_tipo == "T")
                                                   .ToList();
                // Stored even when empty, so the database is not queried again while the entry
                // lasts.
                cache.Add<IEnumerable<spoinscricoes>>("inscriptions-" + indId, inscriptions); // save value to cache
            }
            return inscriptions;
        }

        internal UserClassInfo GetUserClassInfo(Guid? indId, Guid? insId) {

            // 0 when the individual is missing or has no balance.
            var freeUse = db.spoindividuos.Find(indId)?.ind_ulsaldo ?? 0;

            var pacotes = db.spoinscricoes.Find(insId);

            // Uses the portal package title, else the project name, else an empty string.
            var packageTitle = ( ( pacotes?.portalpacotes?.pac_titulo) ??( pacotes?.spocenproj?.spoprojectos?.pro_nome ?? ""));


            return new UserClassInfo {
                InsId = insId,
                PackageTitle = packageTitle,
                FreeUseValue = freeUse
            };
                
        }
    }
}
