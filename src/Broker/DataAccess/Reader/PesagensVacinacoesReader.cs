/*
 * Lists pesagens for a filter, restricted to the empresa ids from ListaIdsDasEmpresasPermitidas
 * and the local ids from ListaIdsDosLocaisPermitidos. recuperaItens builds the result, which is
 * materialized and normalized before returning.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Repository;

namespace DataAccess.Reader
{
	public partial class PesagensVacinacoesReader : BasicReader
	{
		public PesagensVacinacoesDTO Lista(FiltroDePesagensVacinacoesDTO filtro)
		{
			var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
			var idsLocaisDeArmazenagem = new LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos();

			var itens = recuperaItens(filtro, idsEmpresas, idsLocaisDeArmazenagem);

			var dto = new PesagensVacinacoesDTO();
			dto.Itens = itens.ToList();
			dto.Normaliza();
			return dto;
		}
	}
}
