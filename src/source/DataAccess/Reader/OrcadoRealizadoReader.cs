/*
 * Consolidates one or more budgets into a single budget-versus-actual report. Budgets are loaded
 * and checked to share one Abrangencia, their company, business unit and cost center ids are
 * unioned, and summary labels are built; the month columns come from the first budget. Each budget
 * then adds its budgeted values into rows merged by account description, and actual movements are
 * read by regime and Abrangencia and written into those rows by account and month, before Calcula
 * and RemoveVerbasZeradas finish the result. All of this accumulates in instance fields, so a
 * second call on the same instance would build on the first call's rows and ids.
 */
using Constants;
using DataTransfer.DTO;
using Domain.interfaces;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class OrcadoRealizadoReader
    {
        #region Atributos

        private readonly IRepositorio repositorio = new Context.Repositorio();

        /// <summary>
        /// The single result object that every step fills in and ConsultaOrcadoRealizado returns.
        /// </summary>
        private readonly OrcadoRealizadoDTO orcadoRealizado = new OrcadoRealizadoDTO { Verbas = new List<OrcadoRealizadoDTO.Verba>() };

        /// <summary>
        /// Index over orcadoRealizado.Verbas by DescricaoDaConta, so rows from different budgets
        /// with the same account description land in one row.
        /// </summary>
        private readonly Dictionary<string, OrcadoRealizadoDTO.Verba> verbasDic = new Dictionary<string, OrcadoRealizadoDTO.Verba>();

        /// <summary>
        /// Consolidated ids across all budgets; each list is replaced by a new one on every union,
        /// and its first element feeds the summary name.
        /// </summary>
        private List<int> idsEmpresas = new List<int>();

        private List<int> idsUnidadesDeNegocio = new List<int>();

        private List<int> idsCentrosDeCustos = new List<int>();

        #endregion

        #region Métodos

        /// <summary>
        /// Consulta OrcadoRealizado, a partir de uma lista de Orcamentos, permitindo a consolidação destes.
        /// </summary>
        public OrcadoRealizadoDTO ConsultaOrcadoRealizado(IEnumerable<int> idsOrcamentos,
                                                          string regime)
        {
            var orcamentos = new List<OrcamentoDTO>();

            // Budgets are loaded one by one, and the first missing id aborts with an exception; an
            // empty idsOrcamentos passes these checks but fails at the first orcamentos.First()
            // below with InvalidOperationException.
            foreach (var idOrcamento in idsOrcamentos)
            {
                var orcamento = new OrcamentoReader().ConsultaOrcamento(idOrcamento);

                if (orcamento == null)
                    throw new System.Exception(string.Format("Orçamento {0} não localizado!", idOrcamento));

                orcamentos.Add(orcamento);
            }

            var abrangencias = orcamentos.Select(o => o.Abrangencia).Distinct();

            // Distinct compares the Abrangencia strings, so any two different values stop
            // consolidation.
            if (abrangencias.Count() > 1)
                throw new System.Exception("Não é possível consolidar orçamentos de abrangências diferentes!");

            foreach (var orcamento in orcamentos)
            {
                // Union keeps first-seen order, so idsEmpresas.First() is the first company of the
                // first budget; unit and cost center lists are merged only when the budget has
                // some.
                idsEmpresas = idsEmpresas.Union(orcamento.IdsEmpresas).Distinct().ToList();

                if (orcamento.IdsUnidadesDeNegocio != null && orcamento.IdsUnidadesDeNegocio.Any())
                    idsUnidadesDeNegocio = idsUnidadesDeNegocio.Union(orcamento.IdsUnidadesDeNegocio).Distinct().ToList();

                if (orcamento.IdsCentrosDeCustos != null && orcamento.IdsCentrosDeCustos.Any())
                    idsCentrosDeCustos = idsCentrosDeCustos.Union(orcamento.IdsCentrosDeCustos).Distinct().ToList();
            }

            // A single budget is labeled "NumeroEVersao - Titulo"; several are labeled by their
            // ids joined with ToSeparatedString.
            orcadoRealizado.NumeroVersaoETitulo = orcamentos.Count == 1 ? orcamentos.First().NumeroEVersao + " - " + orcamentos.First().Titulo : orcamentos.Select(o => o.Id.ToString()).ToSeparatedString();
            orcadoRealizado.Abrangencia = orcamentos.First().Abrangencia;

            var empresa = repositorio.Empresas.ConsultaEmpresa(idsEmpresas.First());
            // With three companies the label is the first company's name followed by " + 2", and
            // one company gives just its name; units and cost centers below follow the same
            // pattern.
            orcadoRealizado.NomesDasEmpresas = idsEmpresas.Count == 1 ? empresa.Nome : string.Format("{0} + {1}", empresa.Nome, idsEmpresas.Count - 1);

            if (idsUnidadesDeNegocio.Any())
            {
                var unidade = idsUnidadesDeNegocio.Any() ? repositorio.UnidadesDeNegocio.ConsultaUnidade(idsUnidadesDeNegocio.First()) : null;
                orcadoRealizado.NomesDasUnidadesDeNegocio = idsUnidadesDeNegocio.Count == 1 ? unidade.Nome : string.Format("{0} + {1}", unidade.Nome, idsUnidadesDeNegocio.Count - 1);
            }

            if (idsCentrosDeCustos.Any())
            {
                var centroDeCusto = idsCentrosDeCustos.Any() ? repositorio.CentrosDeCustos.Consulta(idsCentrosDeCustos.First()) : null;
                orcadoRealizado.NomesDosCentrosDeCustos = idsCentrosDeCustos.Count == 1 ? centroDeCusto.Nome : string.Format("{0} + {1}", centroDeCusto.Nome, idsCentrosDeCustos.Count - 1);
            }

            montaColunas(orcamentos.First()); // Obs: Considera as colunas do primeiro da lista, dado que os orçamentos a ser consolidados são de mesma abrangência

            // Realized movements are queried with the consolidated id lists and the first budget's
            // dates, so every iteration fetches the same data. carregaRealizado assigns rather
            // than adds, so actual values are not counted once per budget, while budgeted values
            // do add up.
            foreach (var orcamento in orcamentos)
            {
                carregaOrcado(orcamento);

                var movimentosPorContaEMes = new List<MovimentoContabilPorContaEMesDTO>();

                // A regime other than "Competência" or "Caixa" leaves the movement list empty, so
                // every realized value becomes zero; within each regime, any Abrangencia other
                // than "Por unidade de negócio" queries by cost center.
                switch (regime)
                {
                    case "Competência":
                        switch (orcamento.Abrangencia)
                        {
                            case "Por unidade de negócio":
                                movimentosPorContaEMes = new OrcamentoReader().ListaMovimentoContabilPorContaMesEUnidadeDeNegocio(idsEmpresas, idsUnidadesDeNegocio, orcamentos.First().DataInicial, orcamentos.First().DataFinal);
                                break;
                            default:
                                movimentosPorContaEMes = new OrcamentoReader().ListaMovimentoContabilPorContaMesECentroDeCusto(idsEmpresas, idsCentrosDeCustos, orcamentos.First().DataInicial, orcamentos.First().DataFinal);
                                break;
                        }
                        break;
                    case "Caixa":
                        switch (orcamento.Abrangencia)
                        {
                            case "Por unidade de negócio":
                                movimentosPorContaEMes = new OrcamentoReader().ListaMovimentoDeCaixaPorContaMesEUnidadeDeNegocio(idsEmpresas, idsUnidadesDeNegocio, orcamentos.First().DataInicial, orcamentos.First().DataFinal);
                                break;
                            default:
                                movimentosPorContaEMes = new OrcamentoReader().ListaMovimentoDeCaixaPorContaMesECentroDeCusto(idsEmpresas, idsCentrosDeCustos, orcamentos.First().DataInicial, orcamentos.First().DataFinal);
                                break;
                        }
                        break;
                }

                carregaRealizado(movimentosPorContaEMes);
            }

            // Runs once, after all budgets are merged, so it works on the consolidated budgeted
            // and realized values.
            orcadoRealizado.Calcula();
            orcadoRealizado.RemoveVerbasZeradas();

            return orcadoRealizado;
        }

        /// <summary>
        /// Monta as colunas mensais no OrcadoRealizado, replicando as colunas do orçamento acrescndo das informações de valor orçado, realizado e diferença.
        /// </summary>
        private void montaColunas(OrcamentoDTO orcamento)
        {
            // Colunas is rebuilt from scratch, and each month gets four subcolumns in this order:
            // a budget column headed "Jan" yields "Orçado Jan", "Realizado Jan", "Diferença Jan"
            // and "% Jan".
            orcadoRealizado.Colunas = new List<OrcadoRealizadoDTO.Coluna>();

            foreach (var colunaOrcamento in orcamento.Colunas)
            {
                var coluna = new OrcadoRealizadoDTO.Coluna();
                orcadoRealizado.Colunas.Add(coluna);

                coluna.Ano = colunaOrcamento.Ano;
                coluna.Mes = colunaOrcamento.Mes;
                coluna.Subcolunas = new List<OrcadoRealizadoDTO.Subcoluna> {
                    new OrcadoRealizadoDTO.Subcoluna { Cabecalho = "Orçado " + colunaOrcamento.Cabecalho },
                    new OrcadoRealizadoDTO.Subcoluna { Cabecalho = "Realizado " + colunaOrcamento.Cabecalho },
                    new OrcadoRealizadoDTO.Subcoluna { Cabecalho = "Diferença " + colunaOrcamento.Cabecalho },
                    new OrcadoRealizadoDTO.Subcoluna { Cabecalho = "% " + colunaOrcamento.Cabecalho }
                };
    }
}

        /// <summary>
        /// Carrega as informações de orçado.
        /// </summary>
        private void carregaOrcado(OrcamentoDTO orcamento)
        {
            foreach (var verba in orcamento.Verbas)
            {
                OrcadoRealizadoDTO.Verba verbaTabela;

                // The first budget to bring an account description fixes Grupo, IdConta and
                // IsContaAtiva for the merged row; later budgets only add values.
                if (verbasDic.ContainsKey(verba.DescricaoDaConta))
                    verbaTabela = verbasDic[verba.DescricaoDaConta];
                else
                {
                    verbaTabela = new OrcadoRealizadoDTO.Verba { DescricaoDaConta = verba.DescricaoDaConta, Grupo = verba.Grupo, IdConta = verba.IdConta, IsContaAtiva = verba.IsContaAtiva };
                    orcadoRealizado.Verbas.Add(verbaTabela);
                    verbasDic.Add(verbaTabela.DescricaoDaConta, verbaTabela);
                }

                // Values add by position, not by calendar month: slot 01 is the first column of
                // each budget, so budgets with 100 and 50 in slot 01 give 150 there.
                verbaTabela.ValorOrcado01 = verbaTabela.ValorOrcado01 + verba.Valor01;
                verbaTabela.ValorOrcado02 = verbaTabela.ValorOrcado02 + verba.Valor02;
                verbaTabela.ValorOrcado03 = verbaTabela.ValorOrcado03 + verba.Valor03;
                verbaTabela.ValorOrcado04 = verbaTabela.ValorOrcado04 + verba.Valor04;
                verbaTabela.ValorOrcado05 = verbaTabela.ValorOrcado05 + verba.Valor05;
                verbaTabela.ValorOrcado06 = verbaTabela.ValorOrcado06 + verba.Valor06;
                verbaTabela.ValorOrcado07 = verbaTabela.ValorOrcado07 + verba.Valor07;
                verbaTabela.ValorOrcado08 = verbaTabela.ValorOrcado08 + verba.Valor08;
                verbaTabela.ValorOrcado09 = verbaTabela.ValorOrcado09 + verba.Valor09;
                verbaTabela.ValorOrcado10 = verbaTabela.ValorOrcado10 + verba.Valor10;
                verbaTabela.ValorOrcado11 = verbaTabela.ValorOrcado11 + verba.Valor11;
                verbaTabela.ValorOrcado12 = verbaTabela.ValorOrcado12 + verba.Valor12;

                verbaTabela.ValorOrcadoTotal = verbaTabela.ValorOrcadoTotal + verba.ValorTotal;
            }
        }

        /// <summary>
        /// Carrega as informações de Realizado.
        /// </summary>
        private void carregaRealizado(IEnumerable<MovimentoContabilPorContaEMesDTO> movimentos)
        {
            // ToDictionary throws if two movements share a Hash, so the movement list must hold at
            // most one entry per hash.
            var movimentosDic = movimentos.ToDictionary(m => m.Hash);

            var colunasDoOrcadoRealizado = orcadoRealizado.Colunas;

            foreach (var verba in orcadoRealizado.Verbas)
            {
                // Rows with IdConta 0 are skipped and keep whatever realized values they already
                // hold.
                if (verba.IdConta == 0) continue;

                // Slot n takes the Mes of column n-1, and only months are matched, not years; with
                // six columns, slots 07 to 12 stay zero, and if the first column's Mes is 7, slot
                // 01 reads month 7.
                verba.ValorRealizado01 = colunasDoOrcadoRealizado.Count >= 1 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[0].Mes) : decimal.Zero;
                verba.ValorRealizado02 = colunasDoOrcadoRealizado.Count >= 2 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[1].Mes) : decimal.Zero;
                verba.ValorRealizado03 = colunasDoOrcadoRealizado.Count >= 3 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[2].Mes) : decimal.Zero;
                verba.ValorRealizado04 = colunasDoOrcadoRealizado.Count >= 4 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[3].Mes) : decimal.Zero;
                verba.ValorRealizado05 = colunasDoOrcadoRealizado.Count >= 5 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[4].Mes) : decimal.Zero;
                verba.ValorRealizado06 = colunasDoOrcadoRealizado.Count >= 6 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[5].Mes) : decimal.Zero;
                verba.ValorRealizado07 = colunasDoOrcadoRealizado.Count >= 7 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[6].Mes) : decimal.Zero;
                verba.ValorRealizado08 = colunasDoOrcadoRealizado.Count >= 8 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[7].Mes) : decimal.Zero;
                verba.ValorRealizado09 = colunasDoOrcadoRealizado.Count >= 9 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[8].Mes) : decimal.Zero;
                verba.ValorRealizado10 = colunasDoOrcadoRealizado.Count >= 10 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[9].Mes) : decimal.Zero;
                verba.ValorRealizado11 = colunasDoOrcadoRealizado.Count >= 11 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[10].Mes) : decimal.Zero;
                verba.ValorRealizado12 = colunasDoOrcadoRealizado.Count >= 12 ? recuperaValor(movimentosDic, verba.IdConta, colunasDoOrcadoRealizado[11].Mes) : decimal.Zero;
            }
        }

        private decimal recuperaValor(Dictionary<string, MovimentoContabilPorContaEMesDTO> movimentosDic, int idConta, int mes)
        {
            // A probe DTO with only IdConta and Mes set produces the lookup key the same way the
            // movement entries compute theirs; an account and month with no movement yields zero.
            var hash = new MovimentoContabilPorContaEMesDTO { IdConta = idConta, Mes = mes }.Hash;

            return movimentosDic.ContainsKey(hash) ? movimentosDic[hash].Valor : decimal.Zero;
        }

        #endregion
    }
}
