/*
 * Lists livestock feed consumption items for a filter, passing the company ids allowed by
 * EmpresaRepository to recuperaItens and then normalizing the resulting DTO.
 */
using DataAccess.Contexto;
using DataAccess.QueryFilter;
using DataAccess.Repository;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ConsumosDeRacoesDaPecuariaReader : BasicReader
    {
        public ConsumosDeRacoesDaPecuariaDTO ListaConsumos(FiltroDeConsumosDeRacoesDaPecuariaDTO filtro)
        {
            var idDasEmpresasPermitidas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            var itens = recuperaItens(filtro, idDasEmpresasPermitidas);
            
            ConsumosDeRacoesDaPecuariaDTO dto = new ConsumosDeRacoesDaPecuariaDTO
            {
                Itens = itens.ToList()
            };
            // Normaliza runs only after Itens holds the fully materialized list.
            dto.Normaliza();
            return dto;
        }
    }
}
