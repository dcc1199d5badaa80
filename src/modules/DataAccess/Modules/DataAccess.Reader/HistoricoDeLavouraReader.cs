/*
 * Builds a lavoura's history: header data from the lavoura record, effective productivity from the
 * production summary view, and a detail list in which insumo applications are grouped under
 * documents. Cria runs the steps in a fixed order because carregaLavoura sets Area, which the
 * productivity division and the application loader both read. Closed service orders become the
 * first documents. geraDocumentos then attaches each application to an order or ficha document,
 * creating ficha documents as needed. converteDocumentosEmDetalhes flattens them by date into
 * header rows followed by their applications, and totaliza appends a final TOTAL row that sums
 * only the non-header rows.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.PlanejamentoAgricola;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class HistoricoDeLavouraReader : BasicReader
    {
        /// <summary>
        /// One repository instance per reader, which carregaLavoura also hands to the loaded
        /// lavoura.
        /// </summary>
        private readonly DataAccess.Context.Repositorio repositorio = new DataAccess.Context.Repositorio();

        public HistoricoDeLavouraDTO Cria(int idLavoura)
        {
            var historico = new HistoricoDeLavouraDTO();
            historico.Detalhes = new BindingList<HistoricoDeLavouraDTO.Detalhe>();

            // carregaLavoura must run first: it throws when the lavoura does not exist, and it
            // sets historico.Area, which the next two steps read.
            carregaLavoura(idLavoura, historico);
            carregaProdutividadeEfetiva(idLavoura, historico);

            var aplicacoesDeInsumos = carregaAplicacoesDeInsumos(idLavoura, historico.Area);
            // Only orders whose Situacao is "Encerrada" become documents, so an application
            // pointing to any other order falls through to the ficha and insumo matching.
            var ordens = new OrdemDeServicoReader().ListaOrdensDaLavoura(idLavoura).Where(o => o.Situacao == "Encerrada").ToList();
            var documentos = geraDocumentos(aplicacoesDeInsumos, ordens);

            // Replaces the empty list created above with the flattened, date-ordered rows;
            // totaliza then appends TOTAL as the last row.
            historico.Detalhes = new BindingList<HistoricoDeLavouraDTO.Detalhe>(converteDocumentosEmDetalhes(documentos));
            totaliza(historico);

            return historico;
        }

        private void carregaLavoura(int idLavoura, HistoricoDeLavouraDTO historico)
        {
            var lavoura = repositorio.Lavouras.Consulta(idLavoura);
            if (lavoura == null) throw new Exception("Lavoura não encontrada!");
            // The loaded entity is given this reader's repository before its Fazenda, Talhao,
            // Cultura and Variedade are read below.
            lavoura.Repositorio = repositorio;

            var ano = new AnoAgricolaReader().ConsultaAno(lavoura.IdAnoAgricola);

            historico.IdLavoura = idLavoura;
            historico.Area = lavoura.Area;
            historico.FazendaTalhao = lavoura.Fazenda.Nome + " - " + lavoura.Talhao.Nome;
            // A missing planting date gives its ConsiderarData flag false and DateTime.MinValue as
            // the date value.
            historico.PeriodoDePlantio = new PeriodoDTO
            {
                ConsiderarDataInicial = lavoura.DataDePlantioInicial.HasValue,
                ConsiderarDataFinal = lavoura.DataDePlantioFinal.HasValue,
                DataInicial = lavoura.DataDePlantioInicial ?? DateTime.MinValue,
                DataFinal = lavoura.DataDePlantioFinal ?? DateTime.MinValue
            };
            // With no Variedade the null-conditional yields null, and the text is just the culture
            // name followed by a space.
            historico.CulturaVariedade = lavoura.Cultura.Nome + " " + lavoura.Variedade?.Nome;
            historico.AnoSafra = ano.AnoFormatado + " - " + lavoura.Safra;
            historico.ProdutividadeEstimada = lavoura.Produtividade;
        }

        private void carregaProdutividadeEfetiva(int idLavoura, HistoricoDeLavouraDTO historico)
        {
            var sumarios = QueryTable<DBView.SumarioDeProducaoPorLavouraDBView>().Where(s => s.IdLavoura == idLavoura);
            var sumario = sumarios.FirstOrDefault();
            // Only the first summary row is used. Productivity is Producao divided by Area,
            // rounded to two decimals: 12345 over 50 gives 246.90. No summary or a zero Area gives
            // 0, which also avoids division by zero.
            historico.ProdutividadeEfetiva = sumario == null || historico.Area == 0 ? 0 : Decimal.Round((decimal)sumario.Producao / historico.Area, 2);
        }

        /// <summary>
        /// Each application goes to the first rule that matches: the same service order id when
        /// Origem is "Ordem de serviço", the same material requisition when Origem is "Requisição",
        /// the same ficha id already on a document, then the nearest order sharing the insumo
        /// within six days; otherwise it starts a new ficha document, which later applications of
        /// that ficha join.
        /// </summary>
        private List<Documento> geraDocumentos(IEnumerable<HistoricoDeLavouraDTO.Detalhe> aplicacoesDeInsumos, List<OrdemDeServicoDTO> ordens)
        {
            var documentos = new List<Documento>();

            foreach (var ordem in ordens)
            {
                var documento = new Documento
                {
                    Data = ordem.DataDeFinalizacao,
                    IdOrdemDeServico = ordem.Id,
                    OrdemDeServico = ordem,
                    Detalhes = new List<HistoricoDeLavouraDTO.Detalhe>()
                };
                documentos.Add(documento);
            }

            Documento documentoEncontrado;

            foreach (var aplicacao in aplicacoesDeInsumos)
            {
                // procura o documento com mesma OS que o detalhe na aplicação
                documentoEncontrado = aplicacao.Origem == "Ordem de serviço" ? documentos.FirstOrDefault(d => d.OrdemDeServico != null && d.OrdemDeServico.Id == aplicacao.IdOrigem) : null;
                if (documentoEncontrado != null)
                {
                    documentoEncontrado.Detalhes.Add(aplicacao);
                    continue;
                }

                // procura o documento com mesma requisição que o detalhe na aplicação
                documentoEncontrado = aplicacao.Origem == "Requisição" ? documentos.FirstOrDefault(d => d.OrdemDeServico != null && d.OrdemDeServico.IdRequisicaoDeMaterial == aplicacao.IdOrigem) : null;
                if (documentoEncontrado != null)
                {
                    documentoEncontrado.Detalhes.Add(aplicacao);
                    continue;
                }

                // procura o documento com mesma ficha que o detalhe na aplicação
                documentoEncontrado = documentos.FirstOrDefault(d => d.IdFichaDeAplicacao == aplicacao.IdOrigem.Value);
                if (documentoEncontrado != null)
                {
                    documentoEncontrado.Detalhes.Add(aplicacao);
                    continue;
                }

                // procura o documento que possui o mesmo insumo do detalhe da aplicação
                var documentosComMesmosInsumos = from d in documentos
                                                 where d.IdsItensDeEstoque.Contains(aplicacao.IdItemDeEstoque)
                                                 && Math.Abs((d.OrdemDeServico.DataDeFinalizacao - aplicacao.Data.Value).TotalDays) <= 6
                                                 orderby Math.Abs((d.OrdemDeServico.DataDeFinalizacao - aplicacao.Data.Value).TotalDays)
                                                 select d;

                documentoEncontrado = documentosComMesmosInsumos.FirstOrDefault();
                if (documentoEncontrado != null)
                {
                    // Linking the ficha here lets further applications from the same ficha join
                    // this order through the ficha-id rule.
                    documentoEncontrado.IdFichaDeAplicacao = aplicacao.IdOrigem.Value;
                    documentoEncontrado.Detalhes.Add(aplicacao);
                    continue;
                }

                // No match: a document with no order, dated by this application, so its header
                // names only the ficha.
                documentoEncontrado = new Documento
                {
                    Data = aplicacao.Data.Value,
                    IdFichaDeAplicacao = aplicacao.IdOrigem.Value,
                    Detalhes = new List<HistoricoDeLavouraDTO.Detalhe>()
                };
                documentoEncontrado.Detalhes.Add(aplicacao);
                documentos.Add(documentoEncontrado);
            }

            return documentos;
        }

        private List<HistoricoDeLavouraDTO.Detalhe> converteDocumentosEmDetalhes(IEnumerable<Documento> documentos)
        {
            var detalhes = new List<HistoricoDeLavouraDTO.Detalhe>();
            // Orders are dated by their finish date and ficha documents by the date of the
            // application that created them.
            foreach (var documento in documentos.OrderBy(d => d.Data))
            {
                var detalheGrupo = new HistoricoDeLavouraDTO.Detalhe();
                detalhes.Add(detalheGrupo);

                detalheGrupo.Data = documento.Data;
                detalheGrupo.DataDaOperacao = documento.Data;
                // The description names OS and ficha when both ids are set, OS alone for an
                // unlinked order, and ficha alone for a document with no order.
                if (documento.IdOrdemDeServico > 0 && documento.IdFichaDeAplicacao > 0)
                    detalheGrupo.Descricao = string.Format("{0:dd/MM/yyyy} - OS {1}, FICHA {2} - {3}", documento.Data, documento.IdOrdemDeServico, documento.IdFichaDeAplicacao, documento.OrdemDeServico.NomeDaOperacao);
                else if (documento.IdOrdemDeServico > 0)
                    detalheGrupo.Descricao = string.Format("{0:dd/MM/yyyy} - OS {1} - {2}", documento.Data, documento.IdOrdemDeServico, documento.OrdemDeServico.NomeDaOperacao);
                else
                    detalheGrupo.Descricao = string.Format("{0:dd/MM/yyyy} - FICHA {1}", documento.Data, documento.IdFichaDeAplicacao);
                detalheGrupo.IsGrupo = true;
                // The header sums its applications, so 100 and 50 give 150; IsGrupo marks the row
                // so totaliza does not count it twice.
                detalheGrupo.ValorTotal = documento.Detalhes.Sum(d => d.ValorTotal);
                detalheGrupo.ValorPorUnidadeDeArea = documento.Detalhes.Sum(d => d.ValorPorUnidadeDeArea);

                // Applications follow their header in the order they were attached.
                detalhes.AddRange(documento.Detalhes);
            }

            return detalhes;
        }

        private void totaliza(HistoricoDeLavouraDTO historico)
        {
            var total = new HistoricoDeLavouraDTO.Detalhe();
            total.Descricao = "TOTAL";
            // Only non-group rows are summed: one group of 100 and 50 totals 150, not 300. An
            // empty history still gets a TOTAL row of zero.
            total.ValorTotal = historico.Detalhes.Where(d => !d.IsGrupo).Sum(d => d.ValorTotal);
            total.ValorPorUnidadeDeArea = historico.Detalhes.Where(d => !d.IsGrupo).Sum(d => d.ValorPorUnidadeDeArea);

            historico.Detalhes.Add(total);
        }

        /// <summary>
        /// Working group of applications under a service order, a ficha, or both; IdOrdemDeServico
        /// and IdFichaDeAplicacao stay 0 when not set.
        /// </summary>
        private class Documento
        {
            public DateTime Data { get; set; }
            public int IdOrdemDeServico { get; set; }
            public int IdFichaDeAplicacao { get; set; }
            public OrdemDeServicoDTO OrdemDeServico { get; set; }
            public List<HistoricoDeLavouraDTO.Detalhe> Detalhes { get; set; }
            /// <summary>
            /// Recomputed on every access from the order's insumos, and empty when there is no
            /// order.
            /// </summary>
            public List<int> IdsItensDeEstoque => OrdemDeServico == null ? new List<int>() : OrdemDeServico.Insumos.Select(i => i.IdItemDeEstoque).Distinct().ToList();
        }
    }
}
