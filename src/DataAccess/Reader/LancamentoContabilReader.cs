/*
 * Turns rows of the flat accounting-entry view into entry DTOs, one DTO per entry id, each
 * carrying its list of debit and credit lines. Every query method filters the shared view query by
 * entry id, by origin and origin id, by freight document or load joined to a payment
 * authorization, or by a year-end closing, and then hands the rows to one of two builders. Each
 * view row repeats its entry's header columns, so the builder takes the header from the first row
 * and maps every row to one line. Most single-entry queries and the freight queries sort rows by
 * nature descending, so "DEBITO" lines come before "CREDITO" lines.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class LancamentoContabilReader: BasicReader
    {
        /// <summary>
        /// Each row holds one line plus the header columns of its entry; the identity Select just
        /// exposes the table as a query that callers can keep composing.
        /// </summary>
        public IQueryable<PartidaContabilDBView> QueryPartidas
        {
            get
            {
                var source = Db.GetTable<PartidaContabilDBView>().Select(partida => partida);
                return source;
            }
        }

        #region consultas da listagem
        public List<LancamentoContabilDTO> Lista(string origem, IEnumerable<int> idsOrigens)
        {
            var filtradas = QueryPartidas
                .Where(partida => partida.LancamentoOrigem == origem && idsOrigens.Contains(partida.LancamentoIdOrigem));
            // ToLookup runs the query and groups the rows by entry id; when nothing matches, the
            // lookup and so the returned list are empty.
            var grupos = filtradas.ToLookup(p => p.LancamentoId);

            return carregaLancamentos(grupos);
        }

        public List<LancamentoContabilDTO> Lista(IEnumerable<int> idsLancamentos)
        {
            var lancamentos = QueryPartidas;

            // Reassigning keeps the base query and adds the id filter, which is translated into
            // the database query rather than run in memory.
            lancamentos = lancamentos.Where(p => idsLancamentos.Contains(p.LancamentoId));

            var grupos = lancamentos.ToLookup(p => p.LancamentoId);

            return carregaLancamentos(grupos);
        }

        public List<LancamentoContabilDTO> ListaLancamentosDeFretesDeCompra(ContaAPagar titulo)
        {
            var Conhecimentos = Db.GetTable<ConhecimentoDeTransporteEntity>();
            var partidas = QueryPartidas;
            // The join key uses anonymous types whose member names and types must match on both
            // sides; the fixed origin literal picks only entries created from purchase freight
            // documents.
            var lancamentos = from conhecimento in Conhecimentos
                              join partida in partidas on
                              new { origem = "FreteDeCompra", id = conhecimento.Id } equals
                              new { origem = partida.LancamentoOrigem, id = partida.LancamentoIdOrigem }
                              where conhecimento.IdAutorizacaoDePagamento == titulo.IdOrigem
                              orderby partida.PartidaNatureza descending
                              select partida;

            // No empty group can come out of the lookup, so carregaLancamento can call First
            // without checking.
            var grupos = lancamentos.ToLookup(p => p.LancamentoId);
            return carregaLancamentos(grupos);
        }

        public List<LancamentoContabilDTO> ListaLancamentosDeFretesDeVenda(ContaAPagar titulo)
        {
            var Conhecimentos = Db.GetTable<ConhecimentoDeTransporteEntity>();
            var partidas = QueryPartidas;
            // Same join as the purchase-freight query, but on the "FreteDeVenda" origin.
            var lancamentos = from conhecimento in Conhecimentos
                              join partida in partidas on
                              new { origem = "FreteDeVenda", id = conhecimento.Id } equals
                              new { origem = partida.LancamentoOrigem, id = partida.LancamentoIdOrigem }
                              where conhecimento.IdAutorizacaoDePagamento == titulo.IdOrigem
                              orderby partida.PartidaNatureza descending
                              select partida;
            var grupos = lancamentos.ToLookup(p => p.LancamentoId);
            return carregaLancamentos(grupos);

        }

        public List<LancamentoContabilDTO> ListaLancamentosDeFretesDeGraos(ContaAPagar titulo)
        {
            var Romaneios = Db.GetTable<Romaneio>();
            var partidas = QueryPartidas;
            // Loads are linked to the authorization through IdAutorizacaoDePagamentoDoFrete, and
            // their entries use the "FreteDeGraos" origin.
            var lancamentos = from romaneio in Romaneios
                              join partida in partidas on
                              new { origem = "FreteDeGraos", id = romaneio.Id } equals
                              new { origem = partida.LancamentoOrigem, id = partida.LancamentoIdOrigem }
                              where romaneio.IdAutorizacaoDePagamentoDoFrete == titulo.IdOrigem
                              orderby partida.PartidaNatureza descending
                              select partida;

            var grupos = lancamentos.ToLookup(p => p.LancamentoId);
            return carregaLancamentos(grupos);
        }

        #endregion

        #region consultas para a edição de lançamentos
        public LancamentoContabilDTO Consulta(int idLancamento)
        {
            var filtradas = QueryPartidas.Where(p => p.LancamentoId == idLancamento);
            // Sorting descending puts "DEBITO" before "CREDITO", so debit lines show first.
            filtradas = filtradas.OrderByDescending(p => p.PartidaNatureza);

            var partidas = filtradas.ToList();
            // Returns null for an unknown id instead of letting First throw on an empty list.
            return partidas.Any() ? carregaLancamento(partidas) : null;
        }

        public LancamentoContabilDTO Consulta(string origem, int idOrigem)
        {
            var filtradas = QueryPartidas.Where(p => p.LancamentoOrigem == origem && p.LancamentoIdOrigem == idOrigem);
            filtradas = filtradas.OrderByDescending(p => p.PartidaNatureza);

            var partidas = filtradas.ToList();
            // The header is taken from the first row that was read.
            return partidas.Any() ? carregaLancamento(partidas) : null;
        }

        public LancamentoContabilDTO ConsultaLancamentoDeEncerramentoDeExercicio(int idAnoExercicio, int idEmpresa)
        {
            var filtradas = QueryPartidas;
            filtradas = filtradas.Where(p => p.LancamentoOrigem == "EncerramentoDeExercicio");
            // The fiscal year id is compared with the entry's agricultural-year column.
            filtradas = filtradas.Where(p => p.LancamentoIdAnoAgricola == idAnoExercicio);
            filtradas = filtradas.Where(p => p.LancamentoIdEmpresa == idEmpresa);
            filtradas = filtradas.OrderByDescending(p => p.PartidaNatureza);

            var partidas = filtradas.ToList();
            return partidas.Any() ? carregaLancamento(partidas) : null;


        }
        #endregion

        #region auxiliares
        public List<string> ListaOrigens()
        {
            var Lancamentos = Db.GetTable<LancamentoContabilEntity>();
            // Grouping by origin returns each distinct origin once.
            var query = from lancamento in Lancamentos
                        group lancamento by lancamento.Origem
                        into grupo
                        select grupo.Key;

            return query.ToList();
        }
        private List<LancamentoContabilDTO> carregaLancamentos(ILookup<int, PartidaContabilDBView> grupos)
        {
            var lancamentos = new List<LancamentoContabilDTO>();
            // Groups come out in the order their keys first appear in the rows, and the line order
            // inside each group is kept.
            foreach (var grupo in grupos)
            {
                var lancamento = carregaLancamento(grupo);
                lancamentos.Add(lancamento);
            }

            return lancamentos;
        }

        /// <summary>
        /// The rows must not be empty, since First throws otherwise; the callers ensure this by
        /// checking Any or by passing lookup groups.
        /// </summary>
        private LancamentoContabilDTO carregaLancamento(IEnumerable<PartidaContabilDBView> rows)
        {
            var row = rows.First();

            // Header fields are read once from the first row, because every row of the same entry
            // repeats them.
            var lancamento = new LancamentoContabilDTO
            {
                Id = row.LancamentoId,
                TimeStamp = row.LancamentoTimeStamp,
                DataReferencia = row.LancamentoDataReferencia,
                IdAnoAgricola = row.LancamentoIdAnoAgricola,
                IdAnoAgricolaOriginal = row.LancamentoIdAnoAgricola,
                NomeDoAnoAgricola = row.AnoAgricolaAnoFormatado,
                IdEmpresa = row.LancamentoIdEmpresa,
                NomeDaEmpresa = row.EmpresaNome,
                Historico = row.LancamentoHistorico,
                NumeroDocumento = row.LancamentoNumeroDocumento,
                Origem = row.LancamentoOrigem,
                IdOrigem = row.LancamentoIdOrigem,
                IsPrevisao = row.LancamentoIsPrevisao,
                IsTransferenciaDeSaldo = row.LancamentoIsTransferenciaDeSaldo,
                Valor = row.LancamentoValor,
                Partidas = new System.ComponentModel.BindingList<LancamentoContabilDTO.Partida>()
            };

            foreach (var rl in rows)
            {
                var partida = new LancamentoContabilDTO.Partida
                {
                    CodigoReduzidoDaContaContabil = rl.ContaCodigoReduzido,
                    ExigeCentroDeCustos = rl.ContaGrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS" || rl.ContaGrupoDeOrcamentoAgricola == "CUSTOS FIXOS" || rl.ContaGrupoDoDRE == "DESPESAS",
                    ExigeUnidadeDeNegocios = rl.ContaGrupoDoDRE == "CUSTOS" || rl.ContaGrupoDoDRE == "RECEITA BRUTA" || rl.ContaGrupoDoDRE == "RECEITA LÍQUIDA" || rl.ContaGrupoDoDRE == "DEDUÇÕES DA RECEITA BRUTA" || rl.ContaGrupoDoDRE == "RECEITAS NÃO OPERACIONAIS" || rl.ContaGrupoDoDRE == "DESPESAS NÃO OPERACIONAIS",
                    Historico = rl.PartidaHistorico,
                    Id = rl.PartidaId,
                    IdCentroDeCustos = rl.PartidaIdCentroDeCusto,
                    IdClienteFornecedor = rl.PartidaIdClienteFornecedor,
                    IdContaContabil = rl.PartidaIdContaContabil,
                    IdImovelRural = rl.PartidaIdImovelRural,
                    IdLancamento = rl.LancamentoId,
                    IdUnidadeDeNegocios = rl.PartidaIdUnidadeDeNegocio,
                    IdVinculo = rl.PartidaIdVinculo,
                    IsPrevisao = rl.LancamentoIsPrevisao,
                    NomeDaContaContabil = string.Format("{0} - {1}", rl.ContaCodigoReduzido, rl.ContaNome),
                    NomeDaUnidadeOuCentro = rl.CentroDeCustoNome != null ? string.Format("{0} - {1}", rl.PartidaIdCentroDeCusto, rl.CentroDeCustoNome) :
                                            rl.UnidadeDeNegocioNome != null ? string.Format("{0} - {1}", rl.PartidaIdUnidadeDeNegocio, rl.UnidadeDeNegocioNome) : null,
                    NomeDoClienteFornecedor = rl.CliforNome != null ? string.Format("{0} - {1}", rl.PartidaIdClienteFornecedor, rl.CliforNome) : null,
                    NumeroDoContratoDeServicos = rl.ContratoDeServicosNumero,
                    Quantidade = rl.PartidaQuantidade,
                    TimeStamp = rl.PartidaTimeStamp,
                    TipoDeVinculo = rl.PartidaTipoDeVinculo,
                    ValorCredito = rl.PartidaNatureza == "CREDITO" ? rl.PartidaValor : new decimal?(),
                    ValorDebito = rl.PartidaNatureza == "DEBITO" ? rl.PartidaValor : new decimal?()
                };

                lancamento.Partidas.Add(partida);
            }

            return lancamento;

        }
        #endregion

    }
}
