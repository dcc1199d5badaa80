/*
 * Looks up advance accounts by id or by company and holder, and lists them sorted by name.
 */
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ContaDeAdiantamentoReader : BasicReader
    {
        public ContaDeAdiantamentoDTO ConsultaConta(int idConta)
        {
            return QueryContas.FirstOrDefault(c => c.Id == idConta);
        }

        public ContaDeAdiantamentoDTO ConsultaConta(int idEmpresa, int idTitular)
        {
            // With several matches only the first is returned, and with none the result is null.
            return QueryContas.FirstOrDefault(c => c.IdEmpresa == idEmpresa && c.IdTitular == idTitular);
        }

        public List<ContaDeAdiantamentoDTO> ListaContas()
        {
            return QueryContas.OrderBy(c => c.Nome).ToList();
        }
    }
}
