/*
 * Reads debit notes from the data context `Db` and returns them as monthly summaries, proxies or
 * DTOs. Private query properties build deferred queries, and public methods add `Where` filters
 * before `ToList`, so each filter becomes part of one database query. `ConsultaNota` joins three
 * reads: the note, its earliest receivable due date reached through invoice items, and its items.
 * `ListaNotasVinculadasAFaturas` goes from invoice ids to note ids, then through `ListaNotas` to
 * DTOs with their items attached.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.entity;
using System;

namespace DataAccess.Reader {
    public partial class NotasDeDebitoReader : BasicReader {
        /// <summary>
        /// Groups by company, company name, emission year and month, so three notes from one
        /// company in the same month give a single summary row. Rows are ordered by company, then
        /// year, then month.
        /// </summary>
        private IQueryable<ResumoDeNotasDeDebitosDTO> QueryResumos {
            get {
                return from nota in Db.GetTable<NotaDeDebitoEntity>()
                       join empresa in Db.GetTable<EmpresaEntity>() on nota.IdEmpresa equals empresa.Id
                       group nota by new { nota.IdEmpresa, empresa.Nome, nota.DataDeEmissao.Year, nota.DataDeEmissao.Month } into grupo
                       orderby grupo.Key.IdEmpresa, grupo.Key.Year, grupo.Key.Month
                       select new ResumoDeNotasDeDebitosDTO {
                           IdEmpresa = grupo.Key.IdEmpresa,
                           NomeDaEmpresa = grupo.Key.Nome,
                           Ano = grupo.Key.Year,
                           Mes = grupo.Key.Month
                       };
            }
        }

        /// <summary>
        /// Keeps only invoice items whose origin is a debit note and groups their receivables by
        /// `IdOrigem`, the note id. When a note's invoice has several receivables, the earliest due
        /// date is kept.
        /// </summary>
        private IQueryable<VencimentoDeFatura> QueryVencimentos {
            get {
                return from itemDeFatura in Db.GetTable<ItemDeFaturaEntity>() 
                       join contaAReceber in Db.GetTable<ContaAReceber>() on itemDeFatura.IdFatura equals contaAReceber.IdFatura
                       where itemDeFatura.TipoDeOrigem == "NOTA DE DÉBITO"
                       group contaAReceber by itemDeFatura.IdOrigem into grupo
                       select new VencimentoDeFatura {
                           IdNota = grupo.Key,
                           DataDeVencimento = grupo.Min(c => c.DataVencimento)
                       };
            }
        }

        private IQueryable<Contato> QueryContatos {
            get {
                // Recomputed on every access, so the six-month window always ends today.
                var dataDeReferencia = DateTime.Today.AddMonths(-6);
                return from nota in Db.GetTable<NotaDeDebitoEntity>()
                       where nota.DataDeEmissao >= dataDeReferencia && nota.NomeDoContato != null && nota.NomeDoContato != string.Empty
                       select new Contato {
                           IdCliente = nota.IdCliente,
                           NomeDoContato = nota.NomeDoContato
                       };
            }
        }

        public List<ResumoDeNotasDeDebitosDTO> ListaResumos() {
            // The permitted company ids are applied inside the query, so summaries for other
            // companies are never loaded.
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            var query = QueryResumos.Where(r => idsEmpresas.Contains(r.IdEmpresa));

            return query.ToList();
        }

        public List<NotaDeDebitoProxy> ListaNotas(int idEmpresa, int ano, int mes) {
            var query = QueryNotasDeDebitoProxy;
            query = query.Where(n => n.IdEmpresa == idEmpresa);
            query = query.Where(n => n.DataDeEmissao.Year == ano);
            // A month of zero or less means the whole year is listed.
            if (mes > 0)
                query = query.Where(n => n.DataDeEmissao.Month == mes);

            return query.ToList();
        }

        public List<NotaDeDebitoProxy> ListaNotasAFaturar(int idEmpresa) {
            var query = QueryNotasDeDebitoProxy;
            query = query.Where(n => n.IdEmpresa == idEmpresa);
            // A null `IdFatura` means the note is not yet linked to an invoice.
            query = query.Where(n => n.IdFatura == null);

            return query.ToList();
        }

        public List<NotaDeDebitoProxy> ListaNotasNaoFaturadas(int idEmpresa, int idCliente) {
            var query = QueryNotasDeDebitoProxy;

            query = query.Where(n => n.IdEmpresa == idEmpresa);
            query = query.Where(n => n.IdCliente == idCliente);
            query = query.Where(n => n.IdFatura == null);

            return query.ToList();
        }

        public List<NotaDeDebitoDTO> ListaNotas(IEnumerable<int> idsNotas) {
            // Loads notes and items in two queries and groups the items in memory by note id.
            // Notes with no items get an empty list rather than null.
            var notas = QueryNotasDTO.Where(n => idsNotas.Contains(n.Id)).ToList();
            var itens = QueryItensDTO.Where(i => idsNotas.Contains(i.IdNota)).ToLookup(i => i.IdNota);

            foreach (var nota in notas)
                nota.Itens = itens.Contains(nota.Id) ? itens[nota.Id].ToList() : new List<NotaDeDebitoDTO.Item>();

            return notas;
        }

        /// <summary>
        /// The command timeout is raised to 600 for this query and set back to its previous value
        /// afterwards.
        /// </summary>
        public List<string> ListaIdsDeNotasExcluidasParaRetornoDORNEVO(int idUltimaTransacao) {
            int timeout = Db.CommandTimeout;
            Db.CommandTimeout = 600;

            // Only transactions newer than `idUltimaTransacao` are read. Each id comes back as the
            // quoted text `'ND <id>'`, and `Distinct` merges repeated deletions of the same note.
            var query = from transacao in Db.GetTable<TransacaoRealizada>()
                        where transacao.Id > idUltimaTransacao && transacao.IdOrigem != null
                           && transacao.Tela == "NOTAS DE DÉBITOS" && transacao.Transacao == "EXCLUSÃO"
                        select "'ND " + transacao.IdOrigem + "'";

            var ids = query.Distinct().ToList();

            Db.CommandTimeout = timeout;

            return ids;
        }

        public List<NotaDeDebitoDTO> ListaNotasVinculadasAFaturas(IEnumerable<int> idsFaturas) {
            var idsNotas = listaIdsDeNotasVinculadasAFaturas(idsFaturas);
            // An empty id list returns at once, so no query is sent with an empty filter.
            if (!idsNotas.Any())
                return new List<NotaDeDebitoDTO>();

            return ListaNotas(idsNotas);
        }

        public NotaDeDebitoDTO ConsultaNota(int idNota) {
            var nota = QueryNotasDTO.FirstOrDefault(n => n.Id == idNota);
            // Returns null for an unknown id. The due date stays null when no receivable is linked
            // to the note.
            if (nota == null)
                return null;

            var vencimento = QueryVencimentos.FirstOrDefault(v => v.IdNota == idNota);
            nota.DataDeVencimento = vencimento == null ? (DateTime?)null : vencimento.DataDeVencimento;

            // Items are ordered by document date, with item id breaking ties.
            nota.Itens = QueryItensDTO.Where(i => i.IdNota == idNota).OrderBy(i => i.DataDoDocumento).ThenBy(i => i.Id).ToList();

            return nota;
        }

        public NotaDeDebitoDTO.Item ConsultaItem(int idItem) {
            return QueryItensDTO.FirstOrDefault(i => i.Id == idItem);
        }

        public List<string> ListaDescricoes() {
            // Lists each distinct item description from notes issued in the last three months,
            // sorted alphabetically.
            var query =  (from nota in Db.GetTable<NotaDeDebitoEntity>()
                        join item in Db.GetTable<ItemDeNotaDeDebitoEntity>() on nota.Id equals item.IdNota
                        where nota.DataDeEmissao >= DateTime.Today.AddMonths(-3)
                        select item.Descricao).Distinct().OrderBy(d => d);

            return query.ToList();
        }

        public int ConsultaIdDaUltimaNota() {
            // `Max` over an empty table throws for a non-nullable int. Any exception here returns
            // 0.
            try {
                return Db.GetTable<NotaDeDebitoEntity>().Select(n => n.Id).Max();
            } catch {
                return 0;
            }
        }

        public List<string> ListaContatosDoCliente(int idCliente) {
            // Lists distinct non-empty contact names from this client's notes issued in the last
            // six months.
            return QueryContatos.Where(c => c.IdCliente == idCliente).OrderBy(c => c.NomeDoContato).Select(c => c.NomeDoContato).Distinct().ToList();
        }

        /// <summary>
        /// A note referenced by several invoice items appears once per item. `ListaNotas` still
        /// returns that note only once.
        /// </summary>
        public List<int> listaIdsDeNotasVinculadasAFaturas(IEnumerable<int> idsFaturas) {
            var query = from itemDeFatura in Db.GetTable<ItemDeFaturaEntity>()
                        where itemDeFatura.TipoDeOrigem == "NOTA DE DÉBITO" && idsFaturas.Contains(itemDeFatura.IdFatura)
                        select itemDeFatura.IdOrigem;

            return query.ToList();
        }

        private class VencimentoDeFatura {
            public int IdNota { get; set; }
            public DateTime DataDeVencimento { get; set; }
        }

        private class Contato {
            public int IdCliente { get; set; }
            public string NomeDoContato { get; set; }
        }
    }
}
