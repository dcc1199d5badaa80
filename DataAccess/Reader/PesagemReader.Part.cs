/*
 * Exposes every weighing record as a PesagemDTO by copying the entity's columns one to one, with
 * no joins or filters, so callers shape it before it runs.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class PesagemReader
    {
        /// <summary>
        /// A fresh query object is built on each access. PesoLiquido is read as stored, not worked
        /// out here from the entry and exit weights.
        /// </summary>
        private IQueryable<PesagemDTO> QueryPesagens =>
            from e in Db.GetTable<PesagemEntity>()
            select new PesagemDTO { Id = e.Id, IdBalanca = e.IdBalanca, NumeroDoTicket = e.NumeroDoTicket, TipoDeMovimentacao = e.TipoDeMovimentacao, NomeDoMotorista = e.NomeDoMotorista, PrimeiraPlaca = e.PrimeiraPlaca, SegundaPlaca = e.SegundaPlaca, DataEHoraDaEntrada = e.DataEHoraDaEntrada, DataEHoraDaSaida = e.DataEHoraDaSaida, PesoNaEntrada = e.PesoNaEntrada, PesoNaSaida = e.PesoNaSaida, PesoLiquido = e.PesoLiquido, DataEHoraDaEmissaoDoTicket = e.DataEHoraDaEmissaoDoTicket, DataEHoraDoCancelamento = e.DataEHoraDoCancelamento, IdItemDeEstoque = e.IdItemDeEstoque, IdLavoura = e.IdLavoura, Observacoes = e.Observacoes };
    }
}
