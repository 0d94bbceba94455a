/*
 * Reads configuration entries from the database. Each static or instance method opens its own
 * context from EFLoader, sets the command timeout to int.MaxValue seconds and disposes the context
 * before returning. GetConfValueByConfId reads the spoconf table directly. GetConf and
 * GetConfigurationByID call spo_selectConfiguracao through output parameters: the first fills this
 * object, the second returns only the value. Failures are not thrown: they come back as 0, false
 * or "", so callers cannot tell an error from a real zero or empty value.
 */
using ESPORT.DataModel;
using ESPORT.Resources;
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace ESPORT.BLL
{
    /// <summary>
    /// Binary serialization covers the private fields below, all of which are serializable types.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        private int _id;
        private string _desc;
        private string _value;
        private string _type;
        private int _max;
        private int _group;
        private int _order;
        private string _potential;
        private bool _mandatory;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Set by GetConf only when the procedure's maximum parses as an int; otherwise it keeps
        /// its previous value, 0 on a new object.
        /// </summary>
        public int Max
        {
            get { return _max; }
            set { _max = value; }
        }
        public int Group
        {
            get { return _group; }
            set { _group = value; }
        }
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }
        public string Potential
        {
            get { return _potential; }
            set { _potential = value; }
        }
        public bool Mandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }

        /// <summary>
        /// Obtem o valor de uma dada configuração.
        /// </summary>
        /// <param name="confId">Identificador da configuração.</param>
        public static int GetConfValueByConfId(int confId)
        {
            int confValue = 0;
            try
            {
                using (var ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;

                    int.TryParse(ctx.spoconf.First(x => x.spo_id == confId).spo_valor, out confValue);
                }
            }
            catch
            {
                return 0;
            }

            return confValue;
        }

        /// <summary>
        /// Obtem as informações sobre uma dada configuração
        /// </summary>
        /// <param name="confId">Identificador da configuração</param>
        /// <returns>true se a configuração foi obtida</returns>
        public bool GetConf(int confId)
        {
            try
            {
                ObjectParameter valor = new ObjectParameter("valor", typeof(string));
                ObjectParameter tipo = new ObjectParameter("tipo", typeof(string));
                ObjectParameter maximo = new ObjectParameter("maximo", typeof(int));
                ObjectParameter possiveis = new ObjectParameter("possiveis", typeof(string));
                using (var ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;

                    ctx.spo_selectConfiguracao(confId, valor, tipo, maximo, possiveis);
                }
                Id = confId;
                Value = valor.Value.ToString();
                Type = tipo.Value.ToString();
                // TryParse overwrites max with 0 when it fails, so the int.MaxValue start never
                // reaches Max; Max is assigned only when parsing succeeds.
                int max = Int32.MaxValue;
                if (Int32.TryParse(maximo.Value.ToString(), out max))
                    Max = max;
                Potential = possiveis.Value.ToString();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Obtem o valor de uma dada configuração
        /// </summary>
        /// <param name="confId">Identificador da configuração</param>
        /// <returns>Valor da configuração</returns>
        public static string GetConfigurationByID(int confId)
        {
            try
            {
                ObjectParameter valor = new ObjectParameter("valor", typeof(string));
                ObjectParameter tipo = new ObjectParameter("tipo", typeof(string));
                ObjectParameter maximo = new ObjectParameter("maximo", typeof(int));
                ObjectParameter possiveis = new ObjectParameter("possiveis", typeof(string));
                using (var ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;

                    ctx.spo_selectConfiguracao(confId, valor, tipo, maximo, possiveis);
                }
                return valor.Value.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
