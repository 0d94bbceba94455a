using Shared.AccessControl.Interfaces;
using Shared.Integration.WsPrimavera.wsPri;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;

namespace Shared.Integration.WsPrimavera
{
	#region Artigo
	#endregion
	#region Cliente
	#endregion
	#region Fornecedor
	#endregion
	#region Documentos
	#endregion
	#region Documentos de Venda
	#endregion
}
