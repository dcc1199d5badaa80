/*
 * Loads a client's fleet service orders and the sales invoices that billed them, sharing the
 * ordens field. carregasOrdens fills ordens from the orders billed in the period. carregaNotas
 * then uses their order numbers to read billables joined to sales invoice items, and hands each
 * order its invoice lines. It has to run after carregasOrdens, or ordens has no orders to match.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.IntegracaoFrotasReader
{
    public partial class OrdemDeServicoReader
    {
        /// <summary>The client's fleet service orders billed in the period.</summary>
        private void carregasOrdens(int idCliente, PeriodoDTO periodo)
        {
            // Each date bound applies only when its Considerar flag is set, and compares against
            // the date part of the period limit. Results are ordered by billing date, then order
            // number.
            ordens = Db.GetTable<OrdemDeServicoFrotasEntity>()
                .Where(o => o.IdCliente == idCliente && (!periodo.ConsiderarDataInicial || o.DataDeFaturamento >= periodo.DataInicial.Date) &&
                            (!periodo.ConsiderarDataFinal || o.DataDeFaturamento <= periodo.DataFinal.Date))
                .OrderBy(o => o.DataDeFaturamento).ThenBy(o => o.NumeroDaOS)
                .Select(o => new OrdemDeServicoDTO
                {
                    Id = o.Id, NumeroDaOS = o.NumeroDaOS, Medicao = o.Medicao, NumeroDoOrcamento = o.NumeroDoOrcamento, DataDeFaturamento = o.DataDeFaturamento, SituacaoOS = o.SituacaoOS,
                    PlacaOuIdentificacao = o.PlacaOuIdentificacao, NomeUnidade = o.NomeUnidade, NomeDepartamento = o.NomeDepartamento, NomeCentroDeCusto = o.NomeCentroDeCusto,
                    NumeroDaNotaDeEmpenho = o.NumeroDaNotaDeEmpenho, ValorDasPecas = o.ValorDasPecas, ValorDosServicos = o.ValorDosServicos, ValorTotal = o.ValorTotal
                }).ToList();
        }

        /// <summary>The sales invoices of the client that billed the orders (through the billables of each order number and measurement), each line
        /// marked as parts or services by its stock item.</summary>
        private void carregaNotas(int idCliente, PeriodoDTO periodo)
        {
            // Only the numbers of the loaded orders are queried; an empty ordens gives no lines.
            var numeros = ordens.Select(o => o.NumeroDaOS).Distinct().ToList();
            // The two stock item ids are read once into locals, which serve both in the query and
            // in the in-memory grouping below.
            int pecas = IdItemDeEstoquePecas, servicos = IdItemDeEstoqueServicos;
            // The inner joins drop billables that have no invoice item, or whose item's invoice is
            // missing. Only parts and services items are kept.
            var linhas = (
                from f in Db.GetTable<FaturavelDBView>()
                join item in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>() on f.IdItemDeNotaFiscal equals (int?)item.Id
                join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on item.IdNota equals nota.Id
                where f.IdCliente == idCliente && f.NumeroDaOS != null && numeros.Contains(f.NumeroDaOS.Value) && (item.IdItem == pecas || item.IdItem == servicos)
                select new { NumeroDaOS = f.NumeroDaOS.Value, f.Medicao, nota.Id, nota.NumeroNotaFiscal, nota.SerieNotaFiscal, nota.DataDeEmissao, item.IdItem, item.ValorLiquido }).ToList();
            // An order with Medicao takes only lines with that same Medicao; one without Medicao
            // takes every line of its number. Grouping by invoice and type splits a mixed invoice:
            // invoice 7 with parts of 100 and 20 and services of 50 yields 120 as "Peças" and 50
            // as "Serviços".
            foreach (var ordem in ordens)
                ordem.Notas = linhas.Where(l => l.NumeroDaOS == ordem.NumeroDaOS && (ordem.Medicao == null || l.Medicao == ordem.Medicao))
                    .GroupBy(l => new { l.Id, l.NumeroNotaFiscal, l.SerieNotaFiscal, l.DataDeEmissao, Tipo = l.IdItem == pecas ? "Peças" : "Serviços" })
                    .OrderBy(g => g.Key.DataDeEmissao).ThenBy(g => g.Key.Id)
                    .Select(g => new OrdemDeServicoDTO.Nota { Id = g.Key.Id, Numero = g.Key.NumeroNotaFiscal, Serie = g.Key.SerieNotaFiscal, DataDeEmissao = g.Key.DataDeEmissao, Tipo = g.Key.Tipo, Valor = g.Sum(l => l.ValorLiquido) })
                    .ToList();
        }
    }
}
