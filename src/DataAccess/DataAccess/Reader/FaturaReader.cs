/*
 * Loads invoices (faturas) as FaturaDTO graphs with their items, discounts and duplicates, and
 * builds a year/month tree of issue dates. The two private query properties are composed with
 * filters and run per call; QueryFaturas and QueryDuplicatas are used the same way. Batch reads
 * run one query per collection and attach children in memory by IdFatura through lookups. Single
 * reads filter each collection by one id and wrap the results directly. Every read path calls
 * anexaFormasDeCobranca last, after the child collections are set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra;
using Domain.entity;
using Domain;

namespace DataAccess.Reader
{
    public partial class FaturaReader : BasicReader
    {
        /// <summary>
        /// Only used to get the ids of companies whose invoices may be listed in
        /// ConsultaMesesDeFaturamento.
        /// </summary>
        private readonly Repositorio repositorio = new Repositorio();

        /// <summary>
        /// Left outer join from invoice items to service invoices. An item matches a note only when
        /// its TipoDeOrigem is exactly "NOTA FISCAL DE SERVIÇOS" and its IdOrigem equals the note
        /// id. Items of any other origin, or with no matching note, still appear, with
        /// NumeroDaNotaFiscal set to 0.
        /// </summary>
        private IQueryable<FaturaDTO.Item> QueryItens => Db.GetTable<ItemDeFaturaEntity>()
            .GroupJoin(
                Db.GetTable<NotaFiscalDeServicosEntity>(),
                item => new {item.TipoDeOrigem, item.IdOrigem},
                nota => new {TipoDeOrigem = "NOTA FISCAL DE SERVIÇOS", IdOrigem = nota.Id},
                (item, notas) => new {item, notas}
            ).SelectMany(
                e => e.notas.DefaultIfEmpty(),
                (t, nota) => new FaturaDTO.Item
                {
                    Especificacao = t.item.Especificacao,
                    Id = t.item.Id,
                    IdFatura = t.item.IdFatura,
                    IdContrato = t.item.IdContrato,
                    IdOrigem = t.item.IdOrigem,
                    PrecoUnitario = t.item.PrecoUnitario,
                    Quantidade = t.item.Quantidade,
                    TipoDeOrigem = t.item.TipoDeOrigem,
                    UnidadeDeMedida = t.item.UnidadeDeMedida,
                    ValorBruto = t.item.ValorBruto,
                    ValorAcrescimosEDescontos = t.item.ValorAcrescimosEDescontos,
                    ValorLiquido = t.item.ValorLiquido,
                    ValorDaBaseDeCalculoDasRetencoes = t.item.ValorDaBaseDeCalculoDasRetencoes,
                    NumeroDaNotaFiscal = nota == null ? 0 : nota.NumeroDaNota,
                    CodigoDeVerificacaoDaNotaFiscal = nota.CodigoDeVerificacao
                }
            );

        /// <summary>
        /// Plain projection of discount rows; no join, so each row yields exactly one DTO.
        /// </summary>
        private IQueryable<FaturaDTO.Desconto> QueryDescontos => Db.GetTable<DescontoEmFaturaEntity>()
            .Select(desconto => new FaturaDTO.Desconto
            {
                Id = desconto.Id,
                IdFatura = desconto.IdFatura,
                IdContaContabil = desconto.IdContaContabil,
                NomeDoDesconto = desconto.NomeDoDesconto,
                Percentagem = desconto.Percentagem,
                Valor = desconto.Valor,
            });

        /// <summary>
        /// Builds a year-to-months tree from the issue dates of invoices that belong to permitted
        /// companies. For example, three issue dates, two in the same month, add that month once
        /// under its year.
        /// </summary>
        public ArvoreDeMeses ConsultaMesesDeFaturamento()
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            
            // Distinct applies to the full date, so one month can still appear several times here;
            // the loop removes those repeats.
            var anosMeses = Db.GetTable<FaturaEntity>()
                .Where(fatura => idsEmpresas.Contains(fatura.IdEmpresa))
                .Select(fatura => fatura.DataDeEmissao)
                .Distinct()
                .OrderBy(f => f)
                .ToList();

            var toReturn = new ArvoreDeMeses {Anos = new Dictionary<int, ArvoreDeMeses.TAno>()};

            ArvoreDeMeses.TAno ago;
            foreach (var d in anosMeses)
            {
                // Reuses the year node if it exists, otherwise creates it through AddAno and works
                // on the node it returns.
                ago = toReturn.Anos.ContainsKey(d.Year) ? toReturn.Anos[d.Year] : toReturn.AddAno(d.Year);
                // Months are keyed and valued by month number; the check keeps repeated dates of
                // one month from adding it twice.
                if (!ago.Meses.ContainsKey(d.Month))
                    ago.Meses.Add(d.Month, d.Month);
            }
            return toReturn;
        }
        /// <summary>
        /// Runs four queries, each filtered by the id list, then joins them in memory. Ids with no
        /// invoice are simply missing from the result, and an id listed twice still yields one
        /// invoice.
        /// </summary>
        public List<FaturaDTO> ListaFaturas(List<int> idsFaturas)
        {
            var faturas = QueryFaturas.Where(f => idsFaturas.Contains(f.Id)).ToList();
            var itens = QueryItens.Where(i => idsFaturas.Contains(i.IdFatura)).ToList();
            var descontos = QueryDescontos.Where(d => idsFaturas.Contains(d.IdFatura)).ToList();
            var duplicatas = QueryDuplicatas.Where(d => idsFaturas.Contains(d.IdFatura)).ToList();

            // Each attach step replaces the collection on every invoice, so invoices with no
            // children end up with empty lists, not null.
            anexaItens(faturas, itens);
            anexaDescontos(faturas, descontos);
            anexaDuplicatas(faturas, duplicatas);
            anexaFormasDeCobranca(faturas);

            return faturas;
        }

        /// <summary>
        /// Returns null when the id has no invoice; otherwise children are queried by that single
        /// id and no lookup is needed.
        /// </summary>
        public FaturaDTO ConsultaFatura(int idFatura)
        {
            var fatura = QueryFaturas.FirstOrDefault(f => f.Id == idFatura);
            if (fatura == null)
                return null;

            var itens = QueryItens.Where(i => i.IdFatura == idFatura).ToList();
            var descontos = QueryDescontos.Where(d => d.IdFatura == idFatura).ToList();
            var duplicatas = QueryDuplicatas.Where(d => d.IdFatura == idFatura).ToList();

            fatura.Itens = new BindingList<FaturaDTO.Item>(itens);
            fatura.Descontos = new BindingList<FaturaDTO.Desconto>(descontos);
            fatura.Duplicatas = new BindingList<FaturaDTO.Duplicata>(duplicatas);

            anexaFormasDeCobranca(new List<FaturaDTO> {fatura});

            return fatura;
        }

        /// <summary>
        /// Finds the invoice through the items whose origin is the given service invoice. Returns
        /// null when no such item exists or its invoice is gone.
        /// </summary>
        public FaturaDTO ConsultaFaturaDeNotaFiscalDeServicos(int idNota)
        {
            var itens = QueryItens.Where(i =>
                i.TipoDeOrigem == "NOTA FISCAL DE SERVIÇOS" && i.IdOrigem == idNota).ToList();
            
            //Se não existe itens que possam ser usado para localizar a fatura. Então não existe a fatura
            if (!itens.Any())
                return null;

            // If the note's items belong to more than one invoice, only the invoice of the first
            // item returned is used.
            var idFatura = itens.First().IdFatura;
            var fatura = QueryFaturas.FirstOrDefault(f => f.Id == idFatura);
            
            //Se não existir a fatura, então vamos retornar null
            if (fatura == null)
                return null;

            // The earlier query held only the note's own items, so all items of the invoice are
            // loaded again here.
            itens = QueryItens.Where(i => i.IdFatura == idFatura).ToList();
            var descontos = QueryDescontos.Where(d => d.IdFatura == fatura.Id).ToList();
            var duplicatas = QueryDuplicatas.Where(d => d.IdFatura == idFatura).ToList();

            fatura.Itens = new BindingList<FaturaDTO.Item>(itens);
            fatura.Descontos = new BindingList<FaturaDTO.Desconto>(descontos);
            fatura.Duplicatas = new BindingList<FaturaDTO.Duplicata>(duplicatas);
            
            anexaFormasDeCobranca(new List<FaturaDTO>{fatura});

            return fatura;
        }

        /// <summary>
        /// Groups items by IdFatura once, so each invoice gets its items with one lookup access
        /// instead of scanning the whole list.
        /// </summary>
        private void anexaItens(IEnumerable<FaturaDTO> faturas, IEnumerable<FaturaDTO.Item> itens)
        {
            var itensLookup = itens.ToLookup(i => i.IdFatura);

            foreach (var fatura in faturas)
                fatura.Itens = itensLookup.Contains(fatura.Id)
                    ? new BindingList<FaturaDTO.Item>(itensLookup[fatura.Id].ToList())
                    : new BindingList<FaturaDTO.Item>();
        }

        /// <summary>
        /// Same pattern as anexaItens, for discounts.
        /// </summary>
        private void anexaDescontos(IEnumerable<FaturaDTO> faturas, IEnumerable<FaturaDTO.Desconto> descontos)
        {
            var itensLookup = descontos.ToLookup(i => i.IdFatura);

            foreach (var fatura in faturas)
                fatura.Descontos = itensLookup.Contains(fatura.Id)
                    ? new BindingList<FaturaDTO.Desconto>(itensLookup[fatura.Id].ToList())
                    : new BindingList<FaturaDTO.Desconto>();
        }

        /// <summary>
        /// Same pattern as anexaItens, for duplicates.
        /// </summary>
        private void anexaDuplicatas(IEnumerable<FaturaDTO> faturas, IEnumerable<FaturaDTO.Duplicata> duplicatas)
        {
            var duplicatasLookup = duplicatas.ToLookup(i => i.IdFatura);

            foreach (var fatura in faturas)
                fatura.Duplicatas = duplicatasLookup.Contains(fatura.Id)
                    ? new BindingList<FaturaDTO.Duplicata>(duplicatasLookup[fatura.Id].ToList())
                    : new BindingList<FaturaDTO.Duplicata>();
        }
    }
}
