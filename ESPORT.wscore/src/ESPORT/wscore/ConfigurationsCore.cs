using ESPORT.BLLv3.Companies;
using ESPORT.BLLv3.Configurations;
using ESPORT.Contracts;
using ESPORT.DataModel;
using static ESPORT.Interfaces.Config;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.ServiceModel.Web;
using Utilities = ESPORT.Resources.Utilities;

namespace ESPORT.wscore
{
    public class ConfigurationsCore
    {
        /// <summary>
        /// Inicialização do sistema
        /// </summary>
        /// <param name="Logger"></param>
        public static void Init(Action<Exception> Logger)
        {
            using (Configurations bll = new Configurations())
            {
                bll.Init(Logger);
            }
        }

        /// <summary>
        /// Retorna a Lista de Configurações/Parametros guardados na base de dados.
        /// </summary>
        /// <param name="request">Recebe o ID que pretende filtrar</param>
        public IEnumerable<Configuration> ListConfigurations(string id, GeneralInputParameters request)
        {
            IEnumerable<Configuration> ret = null;
            int? configurationId = null;
            if (int.TryParse(id, out int intId))
            {
                configurationId = intId;
            }
            using (Configurations bll = new Configurations())
            {
                ret = bll.ListConfigurations(configurationId, false);
            }
            return ret;
        }

        /// <summary>
        /// Retorna a Lista de Configurações/Parametros guardados na base de dados.
        /// </summary>
        /// <param name="request">Recebe o ID que pretende filtrar</param>
        public IEnumerable<Configuration> GetConfigurations(string id, GeneralInputParameters request)
        {
            List<Configuration> configs = new List<Configuration>();
            int? configurationId = null;
            if (int.TryParse(id, out int intId))
            {
                configurationId = intId;
            }
            using (Configurations bll = new Configurations())
            {
                foreach (spoconf config in bll.GetConfigurations(configurationId))
                {
                    configs.Add(new Configuration()
                    {
                        Id = config.spo_id,
                        Value = config.spo_valor,
                        Description = config.spo_desc
                    });
                }
            }
            return configs;
        }

        /// <summary>
        /// Retorna informação SSO
        /// </summary>
        public Integration GetSSO(GeneralInputParameters request)
        {
            Integration sso = new Integration();
            using (Configurations bll = new Configurations())
            {
                sso = bll.GetSSO();
            }
            return sso;
        }

        /// <summary>
        /// Validate license
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="vatNo"></param>
        /// <param name="productCode"></param>
        /// <param name="license"></param>
        /// <returns></returns>
        public bool CheckLicense(string countryCode, string vatNo, string productCode, string license)
        {
            bool ret = false;
            using (Configurations bll = new Configurations())
            {
                ret = bll.CheckLicense(countryCode, vatNo, productCode, license);
            }

            return ret;
        }

        /// <summary>
        /// Calculate license
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="vatNo"></param>
        /// <param name="licId"></param>
        /// <returns></returns>
        public string ComputeLicense(string countryCode, string vatNo, int licId)
        {
            string ret = null;
            using (Configurations bll = new Configurations())
            {
                ret = bll.ComputeLicense(countryCode, vatNo, licId);
            }

            return ret;
        }

        /// <summary>
        /// Calculate license
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="vatNo"></param>
        /// <param name="productCode"></param>
        /// <returns></returns>
        public string ComputeLicense(string countryCode, string vatNo, string productCode)
        {
            string ret = null;
            using (Configurations bll = new Configurations())
            {
                ret = bll.ComputeLicense(countryCode, vatNo, productCode);
            }

            return ret;
        }
    }
}
