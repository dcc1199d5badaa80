/*
 * Builds a deferred query of IRPF posting entries (partidas), each carrying the name of the client
 * or supplier it names. The entries come sorted by their own id.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class LancamentoIRPFReader
    {
        /// <summary>
        /// The client/supplier join is an outer join, so an entry with no matching client or
        /// supplier is kept and its NomeDoClienteFornecedor is left empty. Sorting by Id gives one
        /// posting's entries a stable, repeatable order once a caller filters on IdLancamento.
        /// </summary>
        private IQueryable<LancamentoIRPFDTO.Partida> QueryPartidas =>
            from partida in Db.GetTable<PartidaIRPFEntity>()
            join clienteFornecedor in Db.GetTable<ClienteFornecedorEntity>() on partida.IdClienteFornecedor equals clienteFornecedor.Id into clientesFornecedores
            from clienteFornecedor in clientesFornecedores.DefaultIfEmpty()
            orderby partida.Id
            select new LancamentoIRPFDTO.Partida
            {
                Id = partida.Id,
                IdLancamento = partida.IdLancamento,
                IdContaIRPF = partida.IdContaIRPF,
                IdClienteFornecedor = partida.IdClienteFornecedor,
                NomeDoClienteFornecedor = clienteFornecedor.Nome,
                IdImovelRural = partida.IdImovelRural,
                Natureza = partida.Natureza,
                Historico = partida.Historico,
                Valor = partida.Valor
            };
    }
}
