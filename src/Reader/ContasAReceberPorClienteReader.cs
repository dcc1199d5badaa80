/*
 * Builds the receivables-by-client result by materializing the items recuperaItens returns for the
 * filter, then calling Normaliza on the assembled DTO.
 */
using Constants.Enum;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ContasAReceberPorClienteReader : BasicReader
    {
        public ContasAReceberPorClienteDTO Lista(FiltroDeContasAReceberPorClienteDTO filtro)
        {
            ContasAReceberPorClienteDTO lista = new ContasAReceberPorClienteDTO();
            lista.Itens = recuperaItens(filtro).ToList();
            lista.Normaliza();
            return lista;
        }
    }
}
