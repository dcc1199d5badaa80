/*
 * Lists one company's EFD exports. It filters QueryItens by IdEmpresa and normalizes a new report
 * object on each call.
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
	public partial class ExportacaoEFDReader : BasicReader
	{
		public ExportacoesEFDDTO ListaExportacoes(int idEmpresa)
		{
			var relatorio = new ExportacoesEFDDTO();

			relatorio.Itens = QueryItens.Where(e => e.IdEmpresa == idEmpresa).ToList();

			relatorio.Normaliza();
			return relatorio;
		}
	}
}
