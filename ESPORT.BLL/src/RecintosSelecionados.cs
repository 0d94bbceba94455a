/*
 * Holds one place's id, name and checked flag; Scheduling keeps a list of these in Places.
 */
using Shared.Utils.Extensions;
using System;
using System.Data.Entity;
using System.Runtime.Serialization.Json;
using System.Web;

namespace ESPORT.BLL
{
    [Serializable]
    public class RecintosSelecionados
    {
        public Guid REC_ID { get; set; }
        public String REC_NOME { get; set; }
        public Boolean CHECKED { get; set; }
    }
}
