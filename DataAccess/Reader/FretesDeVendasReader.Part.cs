/*
 * Builds deferred queries over the freight documents whose origin is a sale note: the freight list
 * with note, client and carrier, every debit of the freights' accounting, and the storage places
 * the noted items left from. The freight list and the storage places both filter on the same
 * origin text. QueryDebitos has no company filter of its own: it returns every FreteDeVenda debit
 * whose origin id matches a freight. The freight id ties the list to the debits, and the note id
 * ties it to the storage places.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FretesDeVendasReader
    {
        /// <summary>The bills of lading of sales (conhecimentos whose origin is a sale note) of the companies the user may see.</summary>
        IQueryable<FretesDeVendasDTO.Item> QueryItens
        {
            get
            {
                // The property is read once per access of QueryItens, and the query captures this
                // local list.
                var empresas = IdsDasEmpresasPermitidas;
                // The note and the client are inner joins, so a freight whose note or client is
                // not found is left out. Only the carrier is a left join, and its name is then
                // null. The origin text here must stay equal to the one in
                // recuperaLocaisDeArmazenagem.
                return from c in Db.GetTable<ConhecimentoDeTransporteEntity>()
                       join n in Db.GetTable<NotaFiscalDeSaidaEntity>() on c.IdOrigem equals n.Id
                       join cliente in Db.GetTable<ClienteFornecedorEntity>() on n.IdCliente equals cliente.Id
                       join t in Db.GetTable<ClienteFornecedorEntity>() on c.IdTransportadora equals t.Id into ts
                       from t in ts.DefaultIfEmpty()
                       where c.Origem == "Nota Fiscal de Saída" && empresas.Contains(c.IdEmpresa)
                       orderby c.DataDeEmissao, c.Id
                       select new FretesDeVendasDTO.Item
                       {
                           // IdNota comes from the joined note, so it always equals the freight's
                           // IdOrigem.
                           Id = c.Id, IdEmpresa = c.IdEmpresa, IdNota = n.Id, NumeroDaNota = n.NumeroNotaFiscal, NomeDoCliente = cliente.Nome,
                           DataDeEmissao = c.DataDeEmissao, DataDeFechamento = c.DataDeFechamento, Numero = c.Numero, Serie = c.Serie,
                           IdTransportadora = c.IdTransportadora, NomeDaTransportadora = t.Nome, PlacaDoVeiculo = c.PlacaDoVeiculo1,
                           PesoLiquido = c.PesoLiquido, ValorPorTonelada = c.ValorPorTonelada, ValorTotalBruto = c.ValorTotalBruto,
                           ValorDesconto = c.ValorDesconto, ValorTotalLiquido = c.ValorTotalLiquido
                       };
            }
        }

        /// <summary>The debit entries of the freight accounting ("FreteDeVenda") with their account and cost centre.</summary>
        IQueryable<Debito> QueryDebitos =>
            from p in Db.GetTable<PartidaContabilDBView>()
            join c in Db.GetTable<ConhecimentoDeTransporteEntity>() on p.LancamentoIdOrigem equals c.Id
            where p.LancamentoOrigem == "FreteDeVenda" && p.PartidaNatureza == "DEBITO"
            select new Debito
            {
                // The join to the freight only brings in its closing date. Debits are not grouped,
                // so a freight with several debit entries gives one row each.
                IdConhecimento = c.Id, DataDeFechamento = c.DataDeFechamento, CodigoReduzidoDaConta = p.ContaCodigoReduzido, NomeDaConta = p.ContaNome,
                IdCentroDeCusto = p.PartidaIdCentroDeCusto, NomeDoCentroDeCusto = p.CentroDeCustoNome, Valor = p.PartidaValor
            };

        /// <summary>The storage places the items of each sale note with freight left from.</summary>
        IQueryable<LocalDeArmazenagem> recuperaLocaisDeArmazenagem() =>
            (from i in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>()
             join l in Db.GetTable<LocalDeArmazenagemEntity>() on i.IdLocalDeArmazenagem equals l.Id
             where Db.GetTable<ConhecimentoDeTransporteEntity>().Any(c => c.Origem == "Nota Fiscal de Saída" && c.IdOrigem == i.IdNota)
             select new LocalDeArmazenagem { IdNota = i.IdNota, NomeDoLocal = l.Nome }).Distinct();
    }
}
