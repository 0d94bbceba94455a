using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ESPORT.BLL
{
    /// <summary>
    /// A single report filter setting. It holds how the filter is edited (Editor), what it filters
    /// (TypeOfLimit), and its value in whichever typed field matches the editor. Required, Enabled,
    /// Visible and Status all default to true.
    /// </summary>
    [Serializable()]
    public class Limite
    {
        #region Declaração das Propriedades

        /// <summary>
        /// ID da Linha de BD que representa esta Linha
        /// </summary>
        private Guid _ID;

        public Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// ID da Linha de Limite de onde se originou esta Linha. Ex: Limite do Projecto "Desporto" contém o Limite do Ano2010.
        /// facilita determinar o pai
        /// </summary>
        private Nullable<Guid> _ParentID;
        public Nullable<Guid> ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        private Nullable<Guid> _DependencyID;
        /// <summary>
        /// ID do Limite que provocou a origem deste. Ex: Projecto que despoeloa a seleccção do Horário
        /// </summary>
        public Nullable<Guid> DependencyID
        {
            get { return _DependencyID; }
            set { _DependencyID = value; }
        }

        /// <summary>
        /// Nome do Campo de BD que representa esta Label
        /// </summary>
        private String _DbTableDescription;

        public String DbTableDescription
        {
            get { return _DbTableDescription; }
            set { _DbTableDescription = value; }
        }

        /// <summary>
        /// Nome do Campo de BD que contém o ID da Tabela
        /// </summary>
        private String _DbTableID;

        public String DbTableID
        {
            get { return _DbTableID; }
            set { _DbTableID = value; }
        }


        /// <summary>
        /// Nome do Campo de BD que contém o valor por defeito
        /// </summary>
        private String _DbTableDefault;

        public String DbTableDefault
        {
            get { return _DbTableDefault; }
            set { _DbTableDefault = value; }
        }

        /// <summary>
        /// Icone que representa este Limite
        /// </summary>
        private String _Icone;

        public String Icone
        {
            get { return _Icone; }
            set { _Icone = value; }
        }

        /// <summary>
        /// Descrição a apresentar no Limite
        /// </summary>
        private String _Descricao;

        public String Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }


        /// <summary>
        /// Campo de string que contém a mensagem a apresentar no editor
        /// </summary>
        private String _StringValue;

        public String StringValue
        {
            get { return _StringValue; }
            set { _StringValue = value; }
        }

        /// <summary>
        /// Valor Selecionado na ComboBox
        /// </summary>
        private String _ComboValue;

        public String ComboValue
        {
            get { return _ComboValue; }
            set { _ComboValue = value; }
        }

        /// <summary>
        /// A fonte de dados, se existir
        /// </summary>
        private Object _DataSourceValue;

        public Object DataSourceValue
        {
            get { return _DataSourceValue; }
            set { _DataSourceValue = value; }
        }

        /// <summary>
        /// O valor de data e hora do Editor
        /// </summary>
        private Nullable<DateTime> _DateTimeValue;

        public Nullable<DateTime> DateTimeValue
        {
            get { return _DateTimeValue; }
            set { _DateTimeValue = value; }
        }

        /// <summary>
        /// Campo para armazenar o valor de verdade do desenhador
        /// </summary>
        private Nullable<Boolean> _BooleanValue;

        public Nullable<Boolean> BooleanValue
        {
            get { return _BooleanValue; }
            set { _BooleanValue = value; }
        }

        /// <summary>
        /// Campo para armazenar valor numérico do limite
        /// </summary>
        private Nullable<double> _NumericValue;

        public Nullable<double> NumericValue
        {
            get { return _NumericValue; }
            set { _NumericValue = value; }
        }

        /// <summary>
        /// The numeric values are explicit, so existing entries must keep their numbers when
        /// members are added.
        /// </summary>
        public enum EditorType : int
        {
            MonthYearLimit = 0,
            CheckBox = 1,
            CheckBoxAutoPost = 2,
            RadioButton = 3,
            Date = 4,
            DateTime = 5,
            Combo = 6,
            ComboAutoPost = 7,
            ComboCheck = 8,
            Text = 9,
            UpDown = 10,
            MoreButton = 11,
            Value = 12,
            Percent = 13,
            None = 14
        };

        /// <summary>
        /// Tipo de Editor
        /// </summary>
        private EditorType _Editor;

        public EditorType Editor
        {
            get { return _Editor; }
            set { _Editor = value; }
        }

        /// <summary>
        /// The numbers are explicit and not sequential (ProjectoTaxa = 18 sits among 4 and 5). New
        /// members must take an unused number and must not renumber existing ones.
        /// </summary>
        public enum LimitType : int
        {
            DateInterval = 0,
            ToMonthYear = 1,
            Centro = 2,
            Projecto = 3,
            ProjectoHorario = 4,
            ProjectoTaxa = 18,
            Quota = 5,
            Operador = 6,
            MeiosPagamento = 7,
            CamposAImprimir = 8,
            Outros = 9,
            Empresa = 10,
            Entidade = 21,
            Profissional = 14,
            Documento = 11,
            RangeNumerico = 12,
            Numerico = 19,
            Text = 13,
            DispositivosCA = 15,
            Frequencia = 16,
            Formato = 17,
            Recinto = 20,
            Servico = 22
        };

        /// <summary>
        /// Tipo de Limite, Data, Centro, Projecto, Quota, MeioPagamento
        /// </summary>
        private LimitType _TypeOfLimit;

        public LimitType TypeOfLimit
        {
            get { return _TypeOfLimit; }
            set { _TypeOfLimit = value; }
        }

        /// <summary>
        /// Bool que representa se um campo é obrigatório
        /// </summary>
        private Boolean _Required = true;

        public Boolean Required
        {
            get { return _Required; }
            set { _Required = value; }
        }

        /// <summary>
        /// Bool que representa se um campo está habilitado
        /// </summary>
        private Boolean _Enabled = true;

        public Boolean Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        /// <summary>
        /// Bool que representa se um campo está visível
        /// </summary>
        private Boolean _Visible = true;

        public Boolean Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        /// <summary>
        /// Bool que representa se um campo está ativo
        /// </summary>
        private Boolean _Status = true;
        public Boolean Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private String _attribut = String.Empty;

        public String Attribut
        {
            get { return _attribut; }
            set { _attribut = value; }
        }

        private Boolean _WithCheck;
        private Boolean _WithPostbackCheck;
        private Boolean _WithCheckSpace;
        private Boolean _WithRadio;
        private String _radioGroup;

        public Boolean WithCheck
        {
            get { return _WithCheck; }
            set { _WithCheck = value; }
        }
        public Boolean WithPostbackCheck
        {
            get { return _WithPostbackCheck; }
            set { _WithPostbackCheck = value; }
        }

        public Boolean WithCheckSpace
        {
            get { return _WithCheckSpace; }
            set { _WithCheckSpace = value; }
        }

        public Boolean WithRadio
        {
            get { return _WithRadio; }
            set { _WithRadio = value; }
        }

        public String RadioGroup
        {
            get { return _radioGroup; }
            set { _radioGroup = value; }
        }

        /// <summary>
        /// Range bounds as integers. They default to 0 when not set.
        /// </summary>
        private int _minValue;
        public int MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }
        private int _maxValue;
        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// Despoletar um evento top quando algo se altera
        /// </summary>
        private Boolean _event = false;
        /// <summary>
        /// When true, a change to this limit should fire an event at the top level.
        /// </summary>
        public Boolean Event
        {
            get { return _event; }
            set { _event = value; }
        }

        /// <summary>
        /// Subcollecção de Limites. Utilizado para limites Collection. Indica quais os itens que estão selecionados. Não disponível se Nulo
        /// </summary>
        private List<LimiteSubSelectionItem> _LstSubLimites;

        /// <summary>
        /// Null means the collection does not apply to this limit. An empty list means it applies
        /// but nothing is selected.
        /// </summary>
        public List<LimiteSubSelectionItem> LstSubLimites
        {
            get { return _LstSubLimites; }
            set { _LstSubLimites = value; }
        }

        /// <summary>
        /// Null leaves the size undefined.
        /// </summary>
        private Nullable<int> _Width;

        public Nullable<int> Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        private Nullable<int> _Height;

        public Nullable<int> Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        #endregion

        /// <summary>
        /// Value/text pair for combo box entries.
        /// </summary>
        [Serializable()]
        public class ComboItem
        {
            private String _ValorItem;
            public String ValorItem
            {
                get { return _ValorItem; }
                set { _ValorItem = value; }
            }

            private String _TextoItem;
            public String TextoItem
            {
                get { return _TextoItem; }
                set { _TextoItem = value; }
            }
        }
    }
}
