/*
 * Maps each product classification row to its DTO field for field with no joins, so the soy test
 * answers and the base quantity are those stored on the row.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ClassificacaoDeProdutoReader
    {
        IQueryable<ClassificacaoDeProdutoDTO> QueryClassificacoes =>
            from c in Db.GetTable<ClassificacaoDeProdutoEntity>()
            select new ClassificacaoDeProdutoDTO
            {
                Id = c.Id, IdCultura = c.IdCultura, IdFazenda = c.IdFazenda, IdFornecedor = c.IdFornecedor, IdTabela = c.IdTabela,
                IdPesagem = c.IdPesagem, QuantidadeBase = c.QuantidadeBase, DataEHora = c.DataEHora, PlacaDoVeiculo = c.PlacaDoVeiculo,
                Tipo = c.Tipo, DeclarouSojaIntacta = c.DeclarouSojaIntacta, NumeroTesteSojaIntacta = c.NumeroTesteSojaIntacta,
                TesteSojaIntactaPositivo = c.TesteSojaIntactaPositivo
            };
    }
}
