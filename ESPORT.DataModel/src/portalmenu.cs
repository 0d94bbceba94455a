/*
 * Holds one row keyed by pmen_id and adds three getter-only string properties. They map its
 * nullable pmen_superior, pmen_lateral and pmen_tipo values to fixed text labels, and the labels
 * are worked out again on each read.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalmenu
    {
        public int pmen_id { get; set; }
        public Nullable<bool> pmen_status { get; set; }
        public string pmen_opcao { get; set; }
        public string pmen_info { get; set; }
        public string pmen_icone { get; set; }
        public Nullable<int> pmen_ordem { get; set; }
        public Nullable<bool> pmen_superior { get; set; }
        public Nullable<bool> pmen_lateral { get; set; }
        public Nullable<short> pmen_tipo { get; set; }
        public string pmen_bookmark { get; set; }
        public string pmen_link { get; set; }
        public string pmen_opinsert { get; set; }
        public Nullable<System.DateTime> pmen_dtinsert { get; set; }
        public Nullable<System.Guid> pmen_opmodified { get; set; }
        /// <summary>
        /// Unlike pmen_dtinsert, this is a string and not a nullable DateTime, so any date parsing
        /// or formatting falls to the caller.
        /// </summary>
        public string pmen_dtmodified { get; set; }

        /// <summary>
        /// Both null and false give "Topo inferior"; only an explicit true gives "Topo superior".
        /// </summary>
        public string menuLevel => pmen_superior == true ? "Topo superior" : "Topo inferior"; 
        /// <summary>
        /// Uses the same rule as menuLevel: null and false both give "Esquerda", and only true
        /// gives "Direita".
        /// </summary>
        public string menuSide => pmen_lateral == true ? "Direita" : "Esquerda"; 
        public string menuType
        {
            get
            {
                // Example: pmen_tipo 2 gives "Bookmark", and 3 gives "Redes Sociais". Null, 0, 1
                // or any other value all give "URL", so case 1 and the default always agree.
                switch (pmen_tipo)
                {
                    case 1:
                        return "URL";
                    case 2:
                        return "Bookmark";
                    case 3:
                        return "Redes Sociais";
                    default:
                        return "URL";
                }
            }
        }
    }
}
