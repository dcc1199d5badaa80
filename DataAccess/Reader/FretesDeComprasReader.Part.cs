/*
 * Builds deferred queries over the freight documents whose origin is a supplier's note: the
 * freight list, the storage places of those notes, and the debit entries of the freights'
 * accounting. The queries meet on the note id (IdOrigem in the freight, IdNota in the note items)
 * and on the freight id (Id in the list, LancamentoIdOrigem in the accounting). recuperaDebitos
 * takes the freight query itself, so the permitted-company filter of QueryItens also limits which
 * debits come back.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FretesDeComprasReader
    {
        /// <summary>
        /// Both QueryItens and recuperaLocaisDeArmazenagem filter on this text, so it must match
        /// the stored Origem value exactly and a change here moves both queries together.
        /// </summary>
        private const string OrigemNotaDeFornecedor = "Nota Fiscal de Fornecedor";

        /// <summary>The bills of lading of purchases (conhecimentos whose origin is a supplier's note) of the companies the user may see.</summary>
        private IQueryable<FretesDeComprasDTO.Item> QueryItens
        {
            get
            {
                // The property is read once per access of QueryItens, and the query captures this
                // local list rather than the property.
                var empresas = IdsDasEmpresasPermitidas;
                // The left joins keep a freight even when its note, supplier or carrier is not
                // found. The order by issue date then id keeps freights issued on the same date in
                // a fixed order.
                return from c in Db.GetTable<ConhecimentoDeTransporteEntity>()
                       join n in Db.GetTable<NotaFiscalDeFornecedorEntity>() on c.IdOrigem equals n.Id into ns
                       from n in ns.DefaultIfEmpty()
                       join f in Db.GetTable<ClienteFornecedorEntity>() on n.IdFornecedor equals f.Id into fs
                       from f in fs.DefaultIfEmpty()
                       join t in Db.GetTable<ClienteFornecedorEntity>() on c.IdTransportadora equals t.Id into ts
                       from t in ts.DefaultIfEmpty()
                       where c.Origem == OrigemNotaDeFornecedor && empresas.Contains(c.IdEmpresa)
                       orderby c.DataDeEmissao, c.Id
                       select new FretesDeComprasDTO.Item
                       {
                           // The cast to int? lets NumeroDaNota come back null when the left join
                           // finds no note, instead of failing to fill a non-nullable int.
                           Id = c.Id, IdEmpresa = c.IdEmpresa, IdOrigem = c.IdOrigem, NumeroDaNota = (int?)n.NumeroNotaFiscal, NomeDoFornecedor = f.Nome,
                           DataDeEmissao = c.DataDeEmissao, DataFechamento = c.DataDeFechamento, Numero = c.Numero, Serie = c.Serie,
                           IdTransportadora = c.IdTransportadora, NomeDaTransportadora = t.Nome, PlacaDoVeiculo = c.PlacaDoVeiculo1,
                           PesoLiquido = c.PesoLiquido, ValorPorTonelada = c.ValorPorTonelada, ValorTotalBruto = c.ValorTotalBruto,
                           ValorDesconto = c.ValorDesconto, ValorTotalLiquido = c.ValorTotalLiquido
                       };
            }
        }

        /// <summary>The storage places the items of each supplier's note with freight went into.</summary>
        private IQueryable<LocalDeArmazenagem> recuperaLocaisDeArmazenagem() =>
            (from i in Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>()
             join l in Db.GetTable<LocalDeArmazenagemEntity>() on i.IdLocalDeArmazenagem equals l.Id
             where Db.GetTable<ConhecimentoDeTransporteEntity>().Any(c => c.Origem == OrigemNotaDeFornecedor && c.IdOrigem == i.IdNota)
             select new LocalDeArmazenagem { IdNota = i.IdNota, NomeDoLocal = l.Nome }).Distinct();

        /// <summary>The debit entries of the freights' accounting ("FreteDeCompra"), with their account and cost centre.</summary>
        private IQueryable<Debito> recuperaDebitos(IQueryable<FretesDeComprasDTO.Item> queryFretes) =>
            from p in Db.GetTable<PartidaContabilDBView>()
            where p.LancamentoOrigem == "FreteDeCompra" && p.PartidaNatureza == "DEBITO" && queryFretes.Any(f => f.Id == p.LancamentoIdOrigem)
            select new Debito
            {
                // Debits are not grouped, so a freight with more than one debit entry gives one
                // Debito row per entry, all with the same IdConhecimento.
                IdConhecimento = p.LancamentoIdOrigem, CodigoReduzidoDaConta = p.ContaCodigoReduzido, NomeDaConta = p.ContaNome,
                IdCentroDeCusto = p.PartidaIdCentroDeCusto, NomeDoCentroDeCusto = p.CentroDeCustoNome, Valor = p.PartidaValor
            };
    }
}
