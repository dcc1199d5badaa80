/*
 * Reads service invoices (notas fiscais de serviços) together with their items, revenues, taxes
 * and reimbursements, as fully populated DTOs. The two query properties build deferred projections
 * of the tax and reimbursement tables. These sit beside QueryNotas, QueryItens and QueryReceitas,
 * used from elsewhere in the class. Each list method first loads the matching invoices, then
 * fetches every child collection for those invoice ids in one query per collection. It groups each
 * collection by IdNota and attaches the groups to each invoice. ConsultaNota follows the same path
 * for a single invoice, filtering children by equality.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Reader
{
    /// <summary>
    /// Classe responsável pela leitura de objetos complexos, relacionados a Notas Fiscais de Serviços.
    /// </summary>
    public partial class NotaFiscalDeServicosReader : BasicReader
    {
        /// <summary>
        /// Query que retorna os impostos.
        /// </summary>
        public IQueryable<NotaFiscalDeServicosDTO.Imposto> QueryImpostos
        {
            // Each read builds a new deferred query; nothing runs against the database until a
            // caller enumerates or materializes it.
            get
            {
                // Inner join on IdImposto = Id, so a per-invoice tax row whose IdImposto has no
                // matching Imposto row is left out. NomeDoImposto and ValorMinimoRetencao come
                // from the tax catalog row and every other field from the per-invoice row.
                return Db.GetTable<ImpostoSobreNotaFiscalEntity>()
                    .Join(
                    Db.GetTable<Imposto>(),
                    impostoSobreNota => impostoSobreNota.IdImposto,
                    imposto => imposto.Id,
                    (impostoSobreNota, imposto) => new NotaFiscalDeServicosDTO.Imposto()
                    {
                        Aliquota = impostoSobreNota.Aliquota,
                        AliquotaFormacaoDePreco = impostoSobreNota.AliquotaFormacaoDePreco,
                        BaseDeCalculoDaRetencao = impostoSobreNota.BaseDeCalculoDaRetencao,
                        BaseDeCalculoDoImposto = impostoSobreNota.BaseDeCalculoDoImposto,
                        Id = impostoSobreNota.Id,
                        IdImposto = impostoSobreNota.IdImposto,
                        IdNota = impostoSobreNota.IdNota,
                        NomeDoImposto = imposto.Nome,
                        PercentagemRetencao = impostoSobreNota.PercentagemRetencao,
                        TimeStamp = impostoSobreNota.TimeStamp,
                        TipoDeNota = impostoSobreNota.TipoDeNota,
                        ValorDevido = impostoSobreNota.ValorDevido,
                        ValorFormacaoDePreco = impostoSobreNota.ValorFormacaoDePreco,
                        ValorMinimoRetencao = imposto.ValorMinimoRetencao,
                        ValorRetido = impostoSobreNota.ValorRetido
                    });
            }
        }

        /// <summary>
        /// Query responsável por retornar uma lista de reembolsos.
        /// </summary>
        public IQueryable<NotaFiscalDeServicosDTO.Reembolso> QueryReembolsos
        {
            get
            {
                // Plain projection with no join, so every reimbursement row appears once,
                // unfiltered until a caller adds a Where.
                return Db.GetTable<ReembolsoDeNotaFiscalDeServicosEntity>()
                    .Select(reembolso => new NotaFiscalDeServicosDTO.Reembolso()
                    {
                        Descricao = reembolso.Descricao,
                        Id = reembolso.Id,
                        IdNota = reembolso.IdNota,
                        ValorDoDesconto = reembolso.ValorDoDesconto,
                        ValorDoReembolso = reembolso.ValorDoReembolso,
                        ValorLiquido = reembolso.ValorLiquido
                    });
            }
        }

        /// <summary>
        /// Método que retorna uma lista de notas baseada em uma ID de lote de RPS válida.
        /// </summary>
        /// <param name="idLoteDeRPS">ID do lote de RPS a ser analisado.</param>
        public List<NotaFiscalDeServicosDTO> ListaNotasDoLote(int idLoteDeRPS)
        {
            // Still deferred here; the filter is reused below both to load the invoices and to
            // load their ids.
            var queryNotas = QueryNotas.Where(nota => nota.IdLoteDeRPS == idLoteDeRPS);

            // The invoice query runs here, and it runs again in the next statement to fetch only
            // the ids.
            var notas = queryNotas.ToList();

            // These ids feed the Contains filters below. If the lot has no invoices the list is
            // empty and every child query matches nothing.
            var idsNotas = queryNotas.Select(n => n.Id).ToList();

            var queryItens = QueryItens.Where(item => idsNotas.Contains(item.IdNota));
            // ToLookup runs the query and groups rows by IdNota. Indexing the lookup with a key
            // that has no rows yields an empty sequence rather than throwing.
            var itens = queryItens.ToLookup(i => i.IdNota);

            var queryReceitas = QueryReceitas.Where(receita => idsNotas.Contains(receita.IdNota));
            var receitas = queryReceitas.ToLookup(i => i.IdNota);

            var queryImpostos = QueryImpostos.Where(imposto => idsNotas.Contains(imposto.IdNota));
            var impostos = queryImpostos.ToLookup(i => i.IdNota);

            var queryReembolsos = QueryReembolsos.Where(reembolso => idsNotas.Contains(reembolso.IdNota));
            var reembolsos = queryReembolsos.ToLookup(i => i.IdNota);

            // Invoices with no children get empty collections, never null, because of the lookup
            // behaviour above. Example: invoice 7 with two items and no taxes gets Itens of count
            // 2 and Impostos of count 0.
            foreach (var nota in notas)
            {
                // Items, revenues and taxes are wrapped in BindingList, while Reembolsos below is
                // assigned a plain List.
                nota.Itens = new BindingList<NotaFiscalDeServicosDTO.Item>(itens[nota.Id].ToList());
                nota.Receitas = new BindingList<NotaFiscalDeServicosDTO.Receita>(receitas[nota.Id].ToList());
                nota.Impostos = new BindingList<NotaFiscalDeServicosDTO.Imposto>(impostos[nota.Id].ToList());
                nota.Reembolsos = reembolsos[nota.Id].ToList();
            }

            return notas;
        }

        /// <summary>
        /// Método que retorna uma lista de notas baseada em uma lista de IDs de notas.
        /// </summary>
        /// <param name="idsNotas">IDs das notas a serem retornadas.</param>
        public List<NotaFiscalDeServicosDTO> ListaNotasIdentificadas(IEnumerable<int> idsNotas)
        {
            // The caller's sequence is used directly in this filter and in each child filter, so
            // it is enumerated once per query. Ids with no invoice are simply absent from the
            // result, and a repeated id does not repeat an invoice.
            var queryNotas = QueryNotas.Where(nota => idsNotas.Contains(nota.Id));

            var notas = queryNotas.ToList();

            // Filters children by the requested ids, not by the invoices actually found, so
            // children whose invoice is missing are fetched but never attached.
            var queryItens = QueryItens.Where(item => idsNotas.Contains(item.IdNota));
            var itens = queryItens.ToLookup(i => i.IdNota);

            var queryReceitas = QueryReceitas.Where(receita => idsNotas.Contains(receita.IdNota));
            var receitas = queryReceitas.ToLookup(i => i.IdNota);

            var queryImpostos = QueryImpostos.Where(imposto => idsNotas.Contains(imposto.IdNota));
            var impostos = queryImpostos.ToLookup(i => i.IdNota);

            var queryReembolsos = QueryReembolsos.Where(reembolso => idsNotas.Contains(reembolso.IdNota));
            var reembolsos = queryReembolsos.ToLookup(i => i.IdNota);

            // Same attachment as in ListaNotasDoLote: every returned invoice gets four
            // collections, empty where no rows matched.
            foreach (var nota in notas)
            {
                nota.Itens = new BindingList<NotaFiscalDeServicosDTO.Item>(itens[nota.Id].ToList());
                nota.Receitas = new BindingList<NotaFiscalDeServicosDTO.Receita>(receitas[nota.Id].ToList());
                nota.Impostos = new BindingList<NotaFiscalDeServicosDTO.Imposto>(impostos[nota.Id].ToList());
                nota.Reembolsos = reembolsos[nota.Id].ToList();
            }

            return notas;
        }

        /// <summary>
        /// Método que retorna uma lista de notas baseada na lista de IDs de faturas.
        /// </summary>
        public List<NotaFiscalDeServicosDTO> ListaNotasDasFaturas(IEnumerable<int> idsFaturas)
        {
            // Collects the invoice ids referenced by the given faturas. Only fatura items whose
            // TipoDeOrigem equals this exact literal count, and IdOrigem is taken as an invoice
            // id. One invoice listed on several faturas yields a repeated id, but the Contains
            // filters still return it once.
            var idsNotas = Db.GetTable<ItemDeFaturaEntity>()
                .Where(
                (itemDeFatura => itemDeFatura.TipoDeOrigem == "NOTA FISCAL DE SERVIÇOS"
                            && idsFaturas.Contains(itemDeFatura.IdFatura)
                ))
                .Select(itemDeFatura => itemDeFatura.IdOrigem)
                .ToList();

            // The remaining steps mirror ListaNotasIdentificadas, using the ids resolved from the
            // faturas.
            var queryNotas = QueryNotas.Where(nota => idsNotas.Contains(nota.Id));

            var notas = queryNotas.ToList();

            var queryItens = QueryItens.Where(item => idsNotas.Contains(item.IdNota));
            var itens = queryItens.ToLookup(i => i.IdNota);

            var queryReceitas = QueryReceitas.Where(receita => idsNotas.Contains(receita.IdNota));
            var receitas = queryReceitas.ToLookup(i => i.IdNota);

            var queryImpostos = QueryImpostos.Where(imposto => idsNotas.Contains(imposto.IdNota));
            var impostos = queryImpostos.ToLookup(i => i.IdNota);

            var queryReembolsos = QueryReembolsos.Where(reembolso => idsNotas.Contains(reembolso.IdNota));
            var reembolsos = queryReembolsos.ToLookup(i => i.IdNota);

            foreach (var nota in notas)
            {
                nota.Itens = new BindingList<NotaFiscalDeServicosDTO.Item>(itens[nota.Id].ToList());
                nota.Receitas = new BindingList<NotaFiscalDeServicosDTO.Receita>(receitas[nota.Id].ToList());
                nota.Impostos = new BindingList<NotaFiscalDeServicosDTO.Imposto>(impostos[nota.Id].ToList());
                nota.Reembolsos = reembolsos[nota.Id].ToList();
            }

            return notas;
        }

        /// <summary>
        /// Método que retorna as notas de uma empresa emitidas no mês e ano informados.
        /// </summary>
        public List<NotaFiscalDeServicosDTO> ListaNotas(int idEmpresa, int ano, int mes)
        {
            // Matches on the year and month parts of DataDeEmissao. Example: with mes = 3 only
            // March emissions of that year are kept, and a mes outside 1 to 12 matches nothing,
            // giving an empty list.
            var queryNotas = QueryNotas.Where(nota =>
                nota.IdEmpresa == idEmpresa
                && nota.DataDeEmissao.Year == ano
                && nota.DataDeEmissao.Month == mes
                );

            var notas = queryNotas.ToList();

            // Reruns the invoice filter to get only the ids used by the child queries below.
            var idsNotas = queryNotas.Select(n => n.Id).ToList();

            var queryItens = QueryItens.Where(item => idsNotas.Contains(item.IdNota));
            var itens = queryItens.ToLookup(i => i.IdNota);

            var queryReceitas = QueryReceitas.Where(receita => idsNotas.Contains(receita.IdNota));
            var receitas = queryReceitas.ToLookup(i => i.IdNota);

            var queryImpostos = QueryImpostos.Where(imposto => idsNotas.Contains(imposto.IdNota));
            var impostos = queryImpostos.ToLookup(i => i.IdNota);

            var queryReembolsos = QueryReembolsos.Where(reembolso => idsNotas.Contains(reembolso.IdNota));
            var reembolsos = queryReembolsos.ToLookup(i => i.IdNota);

            // Attaches each invoice's child groups as in the other list methods; invoices without
            // rows get empty collections.
            foreach (var nota in notas)
            {
                nota.Itens = new BindingList<NotaFiscalDeServicosDTO.Item>(itens[nota.Id].ToList());
                nota.Receitas = new BindingList<NotaFiscalDeServicosDTO.Receita>(receitas[nota.Id].ToList());
                nota.Impostos = new BindingList<NotaFiscalDeServicosDTO.Imposto>(impostos[nota.Id].ToList());
                nota.Reembolsos = reembolsos[nota.Id].ToList();
            }

            return notas;
        }

        /// <summary>
        /// Método que retorna uma nota dado um ID de nota, ou null se ela não existir.
        /// </summary>
        public NotaFiscalDeServicosDTO ConsultaNota(int idNota)
        {
            // Filters by id; FirstOrDefault below takes the first match or null, so no child
            // queries run for a missing invoice.
            var queryNota = QueryNotas.Where(n => n.Id == idNota);

            var nota = queryNota.FirstOrDefault();

            // Returning early keeps callers from receiving a DTO with unset collections and skips
            // four needless queries.
            if (nota == null) return null;

            // With a single invoice each child query filters by equality on IdNota, so no id list
            // or lookup is needed.
            var queryItens = QueryItens.Where(item => item.IdNota == idNota);
            var queryReceitas = QueryReceitas.Where(receita => receita.IdNota == idNota);
            var queryImpostos = QueryImpostos.Where(imposto => imposto.IdNota == idNota);
            var queryReembolsos = QueryReembolsos.Where(reembolso => reembolso.IdNota == idNota);

            // Each ToList runs one query; Itens, Receitas and Impostos are wrapped in BindingList,
            // while Reembolsos stays a plain List as in the list methods.
            nota.Itens = new BindingList<NotaFiscalDeServicosDTO.Item>(queryItens.ToList());
            nota.Receitas = new BindingList<NotaFiscalDeServicosDTO.Receita>(queryReceitas.ToList());
            nota.Impostos = new BindingList<NotaFiscalDeServicosDTO.Imposto>(queryImpostos.ToList());
            nota.Reembolsos = queryReembolsos.ToList();

            return nota;
        }
    }
}
