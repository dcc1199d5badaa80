/*
 * Projects payroll-sheet views into DTOs and assembles one complete sheet. The header and each
 * kind of child line (earnings, deductions, taxes, accounting items, payables) has its own
 * composable query over tables from the inherited Db, and each child query is pre-sorted by Id.
 * Consulta loads the header and fills its child lists by sheet id. It then adds blank tax lines
 * for active tax events not yet on the sheet, and only after that has the DTO compute its totals.
 */
using DataAccess.DBView;
using Domain.interfaces;
using DataTransfer.DTO;
using System.ComponentModel;
using System.Linq;
using DataAccess.Context;
using Domain.Financeiro;
using Domain;
using System.Collections.Generic;

namespace DataAccess.Reader
{
    public class FolhaDePagamentoReader : BasicReader
    {
        /// <summary>
        /// Domain repository, used here only to list payroll events and to pass them through
        /// Associa before the blank tax lines are built.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Header projection. Unlike the child queries it has no ordering, so callers that need a
        /// stable order must add one. The view's IdImovelRural is exposed as IdImovel.
        /// </summary>
        public IQueryable<FolhaDePagamentoDTO> QueryFolhas =>
            from f in Db.GetTable<FolhaDePagamentoDBView>()
            select new FolhaDePagamentoDTO
            {
                Categoria = f.Categoria,
                ContemProventos = f.ContemProventos,
                DataDeLancamento = f.DataDeLancamento,
                DataDeReferencia = f.DataDeReferencia,
                Historico = f.Historico,
                Id = f.Id,
                IdAnoAgricola = f.IdAnoAgricola,
                IdCentroDeCusto = f.IdCentroDeCusto,
                IdEmpresa = f.IdEmpresa,
                IdFuncionario = f.IdFuncionario,
                IdImovel = f.IdImovelRural,
                IdUnidadeDeNegocio = f.IdUnidadeDeNegocio,
                MatriculaCEI = f.MatriculaCEI,
                NomeDoAnoAgricola = f.NomeDoAnoAgricola,
                NomeDoCentroDeCusto = f.NomeDoCentroDeCusto,
                NomeDoFuncionario = f.NomeDoFuncionario,
                DescricaoDoImovel = f.DescricaoDoImovel,
                ValorTotalLiquido = f.ValorTotalLiquido,
                TimeStamp = f.TimeStamp
            };

        /// <summary>
        /// Earnings lines. Like the other child queries this is deferred, so filters such as the
        /// IdFolha condition in Consulta are composed onto it after this OrderBy, before it
        /// executes.
        /// </summary>
        public IQueryable<FolhaDePagamentoDTO.Provento> QueryProventos =>
            from p in Db.GetTable<ProventoEmFolhaDePagamentoDBView>().OrderBy(p => p.Id)
            select new FolhaDePagamentoDTO.Provento
            {
                Codigo = p.Codigo,
                Id = p.Id,
                IdEvento = p.IdEvento,
                IdFolha = p.IdFolha,
                Nome = p.Nome,
                TimeStamp = p.TimeStamp,
                Valor = p.Valor,
                CodigoReduzidoDaContaContabil = p.CodigoReduzidoDaContaContabil,
                IdContaContabil = p.IdContaContabil,
                NomeDaContaContabil = p.NomeDaContaContabil
            };

        public IQueryable<FolhaDePagamentoDTO.Desconto> QueryDescontos =>
            from d in Db.GetTable<DescontoEmFolhaDePagamentoDBView>().OrderBy(d => d.Id)
            select new FolhaDePagamentoDTO.Desconto
            {
                Codigo = d.Codigo,
                Id = d.Id,
                IdEvento = d.IdEvento,
                IdFolha = d.IdFolha,
                Nome = d.Nome,
                TimeStamp = d.TimeStamp,
                Valor = d.Valor,
                CodigoReduzidoDaContaContabil = d.CodigoReduzidoDaContaContabil,
                IdContaContabil = d.IdContaContabil,
                NomeDaContaContabil = d.NomeDaContaContabil
            };

        public IQueryable<FolhaDePagamentoDTO.Tributo> QueryTributos =>
            from t in Db.GetTable<TributoEmFolhaDePagamentoDBView>().OrderBy(t => t.Id)
            select new FolhaDePagamentoDTO.Tributo
            {
                Codigo = t.Codigo,
                Id = t.Id,
                IdEvento = t.IdEvento,
                IdFolha = t.IdFolha,
                Nome = t.Nome,
                TimeStamp = t.TimeStamp,
                Valor = t.Valor,
                CodigoReduzidoDaContaDebito = t.CodigoReduzidoDaContaDebito,
                IdContaDebito = t.IdContaDebito,
                NomeDaContaDebito = t.NomeDaContaDebito,
                CodigoReduzidoDaContaCredito = t.CodigoReduzidoDaContaCredito,
                IdContaCredito = t.IdContaCredito,
                NomeDaContaCredito = t.NomeDaContaCredito
            };

        /// <summary>
        /// Not a table query: the filter runs in memory over whatever ListaEventos returns, keeping
        /// active events of the tax type. Each read of this property calls ListaEventos again.
        /// </summary>
        public IEnumerable<EventoDeFolhaDePagamentoBO> QueryEventosDeTributos =>
            repositorio.EventosDeFolhaDePagamento.ListaEventos()
                .Where(e => e.IsAtivo && e.Tipo == "Tributo ");

        /// <summary>
        /// Accounting items of the sheet. The displayed account name joins code and name, so code
        /// 101 with name Salarios gives "101 - Salarios". Valor is copied to one side by Natureza:
        /// Valor 500 with DEBITO gives ValorDebito 500 and ValorCredito null. Any Natureza other
        /// than DEBITO or CREDITO leaves both null.
        /// </summary>
        public IQueryable<FolhaDePagamentoDTO.Item> QueryItens =>
            from i in Db.GetTable<ItemDeFolhaDePagamentoDBView>().OrderBy(i => i.Id)
            select new FolhaDePagamentoDTO.Item
            {
                CodigoReduzido = i.CodigoReduzido,
                Id = i.Id,
                IdContaContabil = i.IdContaContabil,
                IdFolha = i.IdFolha,
                NomeDaContaContabil = i.CodigoReduzido + " - " + i.NomeDaContaContabil,
                Natureza = i.Natureza,
                TimeStamp = i.TimeStamp,
                Valor = i.Valor,
                ValorDebito = i.Natureza == "DEBITO" ? i.Valor : (decimal?)null,
                ValorCredito = i.Natureza == "CREDITO" ? i.Valor : (decimal?)null
            };

        /// <summary>
        /// Payables generated by the sheet, with the same code-plus-name account label as the
        /// items.
        /// </summary>
        public IQueryable<FolhaDePagamentoDTO.Compromisso> QueryCompromissos =>
            from c in Db.GetTable<CompromissoDeFolhaDePagamentoDBView>().OrderBy(c => c.Id)
            select new FolhaDePagamentoDTO.Compromisso
            {
                Id = c.Id,
                TimeStamp = c.TimeStamp,
                IdFolha = c.IdFolha,
                IdContaContabil = c.IdContaContabil,
                IdFornecedor = c.IdFornecedor,
                IdContaAPagar = c.IdContaAPagar,
                CodigoReduzido = c.CodigoReduzido,
                NomeDaContaContabil = c.CodigoReduzido + " - " + c.NomeDaContaContabil,
                Vencimento = c.Vencimento,
                Valor = c.Valor
            };

        /// <summary>
        /// Returns null when no sheet has this id. Otherwise it returns a populated DTO whose child
        /// lists are BindingLists, so bound controls are notified of the tax lines added later in
        /// this method.
        /// </summary>
        public FolhaDePagamentoDTO Consulta(int idFolha)
        {
            var folha = QueryFolhas.FirstOrDefault(f => f.Id == idFolha);
            if (folha != null)
            {
                folha.Proventos = new BindingList<FolhaDePagamentoDTO.Provento>(
                    QueryProventos.Where(p => p.IdFolha == idFolha).ToList());
                folha.Descontos = new BindingList<FolhaDePagamentoDTO.Desconto>(
                    QueryDescontos.Where(d => d.IdFolha == idFolha).ToList());
                folha.Tributos = new BindingList<FolhaDePagamentoDTO.Tributo>(
                    QueryTributos.Where(t => t.IdFolha == idFolha).ToList());

                folha.Itens = new BindingList<FolhaDePagamentoDTO.Item>(
                    QueryItens.Where(i => i.IdFolha == idFolha).ToList());

                folha.Compromissos = new BindingList<FolhaDePagamentoDTO.Compromisso>(
                    QueryCompromissos.Where(c => c.IdFolha == idFolha).ToList());

                // Each active tax event should appear once per sheet. Events that already have a
                // stored tax line are skipped. The rest get a placeholder line with the event's
                // code, name and accounts but no Id or Valor. A missing account yields 0 for its
                // code and id and null for its name.
                var query = QueryEventosDeTributos;
                // Called on the event sequence before the loop reads each event's related debit
                // and credit accounts, which the loop still guards against null.
                repositorio.Associa(query);
                foreach (var evento in query)
                {
                    if (folha.Tributos.FirstOrDefault(t => t.IdEvento == evento.Id) != null)
                        continue;
                    var tributo = new FolhaDePagamentoDTO.Tributo
                    {
                        Codigo = evento.Codigo,
                        CodigoReduzidoDaContaCredito = evento.ContaCreditoTributo?.CodigoReduzido ?? 0,
                        CodigoReduzidoDaContaDebito = evento.ContaDebitoTributo?.CodigoReduzido ?? 0,
                        IdContaCredito = evento.IdContaCreditoTributo.GetValueOrDefault(),
                        IdContaDebito = evento.IdContaDebitoTributo.GetValueOrDefault(),
                        IdEvento = evento.Id,
                        IdFolha = idFolha,
                        Nome = evento.Nome,
                        NomeDaContaCredito = evento.ContaCreditoTributo?.Nome,
                        NomeDaContaDebito = evento.ContaDebitoTributo?.Nome,
                    };
                    folha.Tributos.Add(tributo);
                }

                // Totals are computed only after every child list is filled; running them earlier
                // would total empty or partial lists.
                folha.CalculaTotalDosProventos();
                folha.CalculaTotalDosDescontos();
                folha.CalculaTotalDosItens();
                folha.CalculaTotalDosCompromissos();
            }
            return folha;
        }
    }
}
