/*
 * Builds a budget-versus-actual report for one budget. It copies the budget's header data, columns
 * and account tree (four nested levels) into a new report object, then fills each analytic
 * account's twelve monthly actual values from appropriation records summed per account and month.
 * Consulta fixes the order: the shared orcadoRealizado field is created first, the columns must
 * exist before carregaApropriacoes indexes them, and Calcula and RemoveVerbasZeradas run last on
 * the filled object. The date range for the actual values comes from the agricultural year linked
 * to the budget.
 */
using DataAccess.DBView;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class BudgetOrcadoRealizadoReader : BasicReader
    {
        /// <summary>
        /// Replaced at the start of each Consulta call and filled in place by the private helpers.
        /// </summary>
        BudgetOrcadoRealizadoDTO orcadoRealizado;

        public BudgetOrcadoRealizadoDTO Consulta(int idBuget)
        {
            orcadoRealizado = new BudgetOrcadoRealizadoDTO()
            {
                Colunas = new List<BudgetOrcadoRealizadoDTO.Coluna>(),
                Verbas = new List<BudgetOrcadoRealizadoDTO.Verba>(),
            };

            BudgetDTO budget = new BudgetReader().ConsultaBudget(idBuget);
            if (budget == null) throw new Exception("Budget não localizado!");
            montaColunas(budget);
            carregaBudget(budget);

            List<AnoAgricolaDTO> anosAgricolas = new AnoAgricolaReader().ListaAnos();
            // The matching agricultural year's start and end dates bound the actual-values query.
            AnoAgricolaDTO ano = anosAgricolas.FirstOrDefault(a => a.Id == budget.IdAnoAgricola);
            // Only builds the query; it runs when carregaApropriacoes turns it into a dictionary.
            var resultadoRecuperaApropriacao = recuperaApropriacoes(budget.IdsEmpresas, ano.DataInicial, ano.DataFinal);
            carregaApropriacoes(resultadoRecuperaApropriacao);

            orcadoRealizado.Calcula();
            orcadoRealizado.RemoveVerbasZeradas();

            return orcadoRealizado;
        }

        private IQueryable<Apropriacao> recuperaApropriacoes(IEnumerable<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal)
        {
            // Groups by account and calendar month only, so rows with the same month number in
            // different years fall into one group. ENTRADA adds, SAIDA subtracts and any other
            // nature counts zero: for account 5 in March, entries of 100 and an outflow of 30 give
            // Valor 70 with Mes 3.
            return Db.GetTable<ApropriacaoDoBudgetDBView>()
                .Where(apropriacao => (apropriacao.Data >= dataInicial) && (apropriacao.Data <= dataFinal) && idsEmpresas.Contains(apropriacao.IdEmpresa))
                .GroupBy(apropriacao => new { apropriacao.IdContaDoBudget, apropriacao.Data.Month })
                .Select(grupo => new Apropriacao
                {
                    IdConta = grupo.Key.IdContaDoBudget,
                    Mes = grupo.Key.Month,
                    Valor = grupo.Sum(m => ((m.Natureza == "ENTRADA") ? m.Valor : 0) - ((m.Natureza == "SAIDA") ? m.Valor : 0))
                });
        }

        /// <summary>
        /// Keeps the budget's column order, which carregaApropriacoes relies on when it reads
        /// columns by index.
        /// </summary>
        private void montaColunas(BudgetDTO budget)
        {
            foreach (BudgetDTO.Coluna colunaOrcamento in budget.Colunas)
            {
                BudgetOrcadoRealizadoDTO.Coluna colunaOrcRea = new BudgetOrcadoRealizadoDTO.Coluna();
                this.orcadoRealizado.Colunas.Add(colunaOrcRea);
                colunaOrcRea.Ano = colunaOrcamento.Ano;
                colunaOrcRea.Mes = colunaOrcamento.Mes;
            }
        }

        private void carregaBudget(BudgetDTO budget)
        {
            orcadoRealizado.NumeroVersaoETitulo = $"{budget.NumeroEVersao} - {budget.Titulo}";
            orcadoRealizado.AnoFormatado = budget.AnoFormatado;
            orcadoRealizado.NomesDasEmpresas = budget.NomesDasEmpresas;
            orcadoRealizado.NomesDasUnidadesDeNegocio = budget.NomesDasUnidadesDeNegocio;

            foreach (BudgetDTO.Verba verbaOrcamento100 in budget.Verbas)
            {
                // grau is 1 at every level, so each created verba gets a non-null, empty
                // subordinate list.
                BudgetOrcadoRealizadoDTO.Verba verba100 = criaVerba(verbaOrcamento100, 1);
                orcadoRealizado.Verbas.Add(verba100);

                foreach (BudgetDTO.Verba verbaOrcamento200 in verbaOrcamento100.VerbasSubordinadas)
                {
                    BudgetOrcadoRealizadoDTO.Verba verba200 = criaVerba(verbaOrcamento200, 1);
                    verba100.VerbasSubordinadas.Add(verba200);

                    foreach (BudgetDTO.Verba verbaOrcamento300 in verbaOrcamento200.VerbasSubordinadas)
                    {
                        BudgetOrcadoRealizadoDTO.Verba verba300 = criaVerba(verbaOrcamento300, 1);
                        verba200.VerbasSubordinadas.Add(verba300);

                        foreach (BudgetDTO.Verba verbaOrcamento400 in verbaOrcamento300.VerbasSubordinadas)
                        {
                            BudgetOrcadoRealizadoDTO.Verba verba400 = criaVerba(verbaOrcamento400, 1);
                            verba300.VerbasSubordinadas.Add(verba400);
                        }
                    }
                }
            }
        }

        private void carregaApropriacoes(IQueryable<Apropriacao> queryMovimentoMensal)
        {
            // ToDictionary throws on a repeated key; the grouping yields one row per account and
            // month, so keys are unique.
            Dictionary<string, Apropriacao> dic = queryMovimentoMensal.ToDictionary(m => m.Chave);
            List<BudgetOrcadoRealizadoDTO.Coluna> meses = orcadoRealizado.Colunas;

            foreach (BudgetOrcadoRealizadoDTO.Verba verba in orcadoRealizado.VerbasAnaliticas)
            {
                // Accounts with IdConta 0 keep all-zero actual values.
                if (verba.IdConta == 0) continue;

                // Reads columns 0 to 11 by index, so at least twelve columns are needed or the
                // indexer throws. The key uses only the column's month, not its year.
                for (int coluna = 0; coluna < 12; coluna++)
                {
                    Apropriacao ap = new Apropriacao
                    {
                        IdConta = verba.IdConta,
                        Mes = meses[coluna].Mes
                    };

                    String chave = ap.Chave;
                    // A month with no appropriation adds zero.
                    Decimal valor = dic.ContainsKey(chave) ? dic[chave].Valor : decimal.Zero;
                    verba.ValorRealizado[coluna] += valor;
                }
            }
        }

        /// <summary>
        /// Copies the budget line. Valor01 to Valor12 map to indexes 0 to 11, and the actual values
        /// start as twelve zeros.
        /// </summary>
        private BudgetOrcadoRealizadoDTO.Verba criaVerba(BudgetDTO.Verba verba, int grau)
        {
            BudgetOrcadoRealizadoDTO.Verba retorno = new BudgetOrcadoRealizadoDTO.Verba()
            {
                DescricaoDaConta = verba.DescricaoDaConta,
                IdConta = verba.IdConta,
                Grau = verba.Grau,
                Natureza = verba.Natureza,
                IsContaAtiva = verba.IsContaAtiva,
                Ordem = verba.Ordem,
                ValorOrcado = new decimal[] { verba.Valor01, verba.Valor02, verba.Valor03, verba.Valor04, verba.Valor05, verba.Valor06,
                    verba.Valor07, verba.Valor08, verba.Valor09, verba.Valor10, verba.Valor11, verba.Valor12 },
                ValorOrcadoTotal = verba.ValorTotal,
                ValorRealizado = new decimal[12],
                ValorSaldoInicial = verba.ValorInicial,
                VerbasSubordinadas = grau > 3 ? null : new List<BudgetOrcadoRealizadoDTO.Verba>(),
            };

            return retorno;
        }

        /// <summary>
        /// IdConta and Mes have private getters and are read only through Chave, which is the
        /// lookup key shared by the query results and the per-month lookups.
        /// </summary>
        class Apropriacao
        {
            public int IdConta { private get; set; }
            public int Mes { private get; set; }
            public Decimal Valor { get; set; }

            public String Chave
            {
                get
                {
                    // The account id is padded to six digits and the month to two: IdConta 42 and
                    // Mes 3 give "00004203".
                    String sIdConta = IdConta.ToString("000000");
                    String sMes = Mes.ToString("00");
                    return sIdConta + sMes;
                }
            }
        }
    }
}
