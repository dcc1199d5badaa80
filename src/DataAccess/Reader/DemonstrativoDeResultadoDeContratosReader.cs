/*
 * Builds a monthly income-statement report. MontaDemonstrativo first lists the months of the
 * filter's range. It then builds a three-level tree of Movimento nodes (report group, synthetic
 * account, analytic account) from the chart of accounts and passes the tree with the filter to
 * carregaValores. Next it rolls child values up into their parents, derives the indicator groups
 * from other groups, and flattens the tree into Detalhe rows in one of three layouts. The
 * demonstrativo field carries the result between these steps, and the steps must run in this order
 * because totals read loaded values and indicators read totals.
 */
using Constants;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class DemonstrativoDeResultadoDeContratosReader:BasicReader
    {
        /// <summary>
        /// Asked by montaHierarquia for the highest account degree; a new one is created with each
        /// reader instance.
        /// </summary>
        IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Result under construction, shared by the helpers of one call; each MontaDemonstrativo
        /// call replaces it, so a second call on the same instance discards the previous result.
        /// </summary>
        private DemonstrativoDeResultadoDeContratosDTO demonstrativo;


        public DemonstrativoDeResultadoDeContratosDTO MontaDemonstrativo(FiltroDoDemonstrativoDeResultadoDeContratosDTO filtro)
        {
            // Must come before montaMeses, which writes Meses into this object.
            demonstrativo = new DemonstrativoDeResultadoDeContratosDTO();

            montaMeses(filtro.MesInicial, filtro.MesFinal);

            // The root node has id 0 and a null name and is never emitted as a row; only its
            // children and their descendants become Detalhe rows.
            Movimento hierarquia = montaHierarquia();
            
            carregaValores(hierarquia, filtro);
            // Only adds children into parents, so the synthetic and group rows show whatever was
            // on the leaves after carregaValores; running it twice would double every parent
            // total.
            calculaTotaisDaHierarquia(hierarquia);
            // Needs the rolled-up group totals, and it assigns rather than adds, so anything the
            // indicator groups accumulated from accounts is overwritten.
            calculaIndicadores(hierarquia);

            // Grau selects the row layout by exact text; any other value leaves Detalhes
            // unassigned by this method.
            switch (filtro.Grau)
            {
                case "Analítico":
                    demonstrativo.Detalhes = montaDetalhesGrauAnalitico(hierarquia, filtro);
                    break;
                case "Sintético":
                    demonstrativo.Detalhes = montaDetalhesGrauSintetico(hierarquia, filtro);
                    break;
                case "Analítico sem hierarquia":
                    demonstrativo.Detalhes = montaDetalhesGrauAnaliticoSemHierarquia(hierarquia, filtro);
                    break;
            }

            return demonstrativo;
        }


        /// <summary>
        /// Fills Meses with every month from mesInicial to mesFinal inclusive, formatted by
        /// MyMonthAndYear.ToString.
        /// </summary>
        private void montaMeses(string mesInicial, string mesFinal)
        {
            MyMonthAndYear inicio = new MyMonthAndYear(mesInicial);
            MyMonthAndYear final = new MyMonthAndYear(mesFinal);

            demonstrativo.Meses = new List<string>();

            // For a three-month range the loop adds the first two months, and the Add after it
            // adds the third.
            while (inicio.IsBefore(final))
            {
                demonstrativo.Meses.Add(inicio.ToString());
                inicio.AddMonths(1);
            }

            // Runs even when the loop never executes, so the list always has at least the starting
            // month, including when the start equals the end.
            demonstrativo.Meses.Add(inicio.ToString());
        }


        /// <summary>
        /// Builds the report tree from accounts that have a GrupoDoDRE: one node per report group,
        /// then under it the synthetic accounts that own analytic accounts of that group, then
        /// those analytic accounts. Accounts at any other degree are left out.
        /// </summary>
        private Movimento montaHierarquia()
        {
            Movimento retorno = new Movimento(0, null, null, 0);

            List<ContaContabilBO> contas = new ContaContabilRepository().ListaContasSemUsarCache();

            // The highest degree counts as analytic and the one just below it as synthetic; only
            // these two levels enter the tree.
            int grauAnalitico = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();
            int grauSintetico = grauAnalitico - 1;

            List<ContaContabilBO> contasSinteticas = contas.Where(c => (c.GrupoDoDRE != null) && (c.Grau==grauSintetico)).ToList();
            // Groups analytic accounts by their parent account id, so each synthetic account finds
            // its children without rescanning the whole list.
            var contasAnaliticasPorConta = contas.Where(c => (c.GrupoDoDRE != null) && (c.Grau==grauAnalitico)).ToLookup(c => c.IdContaMae);

            // Grupos de API usados no relatório
            foreach (string contaDRE in Constants.Constants.GruposDoDRE.GruposParaRelatorio)
            {
                // The node name is the group text itself with no padding, which is what
                // calculaIndicadores matches against by exact name.
                Movimento movimentoDRE = new Movimento(0, contaDRE, null,0);
                retorno.Movimentos.Add(movimentoDRE);

                // Contas sintéticas vinculadas ao grupo
                foreach (ContaContabilBO contaSintetica in contasSinteticas)
                {
                    // Six leading spaces mark the synthetic level in the flattened rows; analytic
                    // rows get twelve.
                    string nome = MyString.Spaces(6) + contaSintetica.Nome;
                    Movimento movimentoSintetico = new Movimento(contaSintetica.Id, nome, null,contaSintetica.Grau);

                    // Contas vinculadas ao grupo na conta sintética
                    var contasAnaliticas = contasAnaliticasPorConta[contaSintetica.Id].Where(c => c.GrupoDoDRE == contaDRE).ToList();
                    if (!contasAnaliticas.Any())
                    {
                        // Sem contas para a conta sintética. Pula ela
                        continue;
                    }

                    // Attached only after the empty check, so a group never holds a synthetic node
                    // without analytic children.
                    movimentoDRE.Movimentos.Add(movimentoSintetico);

                    // Contas analíticas vinculadas ao grupo
                    foreach (ContaContabilBO contaAnalitica in contasAnaliticas)
                    {
                        // Analytic names also carry the reduced code, for example "Name (123)"
                        // after the indent. Only this level receives a Natureza.
                        nome = MyString.Spaces(12) + String.Format("{0} ({1})", contaAnalitica.Nome, contaAnalitica.CodigoReduzido);
                        Movimento movimentoAnalitico = new Movimento(contaAnalitica.Id, nome, contaAnalitica.Natureza, contaAnalitica.Grau);

                        movimentoSintetico.Movimentos.Add(movimentoAnalitico);
                    }
                     
                }
            }
            return retorno;
        }



        /// <summary>
        /// Adds every one of the lower node's thirteen values (twelve months plus the total) into
        /// the upper node; the lower node is left unchanged.
        /// </summary>
        private void acumula(Movimento movimentoSuperior, Movimento movimentoInferior)
        {
            movimentoSuperior.Valor01 += movimentoInferior.Valor01;
            movimentoSuperior.Valor02 += movimentoInferior.Valor02;
            movimentoSuperior.Valor03 += movimentoInferior.Valor03;
            movimentoSuperior.Valor04 += movimentoInferior.Valor04;
            movimentoSuperior.Valor05 += movimentoInferior.Valor05;
            movimentoSuperior.Valor06 += movimentoInferior.Valor06;
            movimentoSuperior.Valor07 += movimentoInferior.Valor07;
            movimentoSuperior.Valor08 += movimentoInferior.Valor08;
            movimentoSuperior.Valor09 += movimentoInferior.Valor09;
            movimentoSuperior.Valor10 += movimentoInferior.Valor10;
            movimentoSuperior.Valor11 += movimentoInferior.Valor11;
            movimentoSuperior.Valor12 += movimentoInferior.Valor12;
            movimentoSuperior.ValorTotal += movimentoInferior.ValorTotal;
        }


        /// <summary>
        /// Rolls values up bottom-first: each synthetic node is completed from its analytic
        /// children before it is added to its group. For example, leaves of 100 and 50 give their
        /// synthetic node 150, and a group with that node and another of 30 gets 180.
        /// </summary>
        private void calculaTotaisDaHierarquia(Movimento hierarquia)
        {
            foreach (Movimento m in hierarquia.Movimentos)
            {
                foreach (Movimento m1 in m.Movimentos)
                {
                    foreach (Movimento m2 in m1.Movimentos)
                    {
                        acumula(m1, m2);
                    }

                    // Placed after the inner loop so the synthetic node already holds its
                    // children's sum when it is added to the group.
                    acumula(m, m1);
                }
            }
        }

        /// <summary>
        /// Each First throws if the tree has no group with that exact name, so every named group
        /// must be in GruposParaRelatorio. With gross revenue 1000, deductions 100, costs 400,
        /// expenses 200, non-operating revenue 50 and non-operating expenses 20, the chain gives
        /// 900, 500, 300 and finally 330.
        /// </summary>
        private void calculaIndicadores(Movimento hierarquia)
        {
            Movimento movimentoReceitaBruta = hierarquia.Movimentos.Where(m => m.Nome == "RECEITA BRUTA").First();
            Movimento movimentoDeducoesDeReceitaBruta = hierarquia.Movimentos.Where(m => m.Nome == "DEDUÇÕES DA RECEITA BRUTA").First();
            Movimento movimentoReceitaLiquida = hierarquia.Movimentos.Where(m => m.Nome == "RECEITA LÍQUIDA").First();

            // Receita líquida = Receita bruta - deduções de receita bruta
            movimentoReceitaLiquida.Valor01 = movimentoReceitaBruta.Valor01 - movimentoDeducoesDeReceitaBruta.Valor01;
            movimentoReceitaLiquida.Valor02 = movimentoReceitaBruta.Valor02 - movimentoDeducoesDeReceitaBruta.Valor02;
            movimentoReceitaLiquida.Valor03 = movimentoReceitaBruta.Valor03 - movimentoDeducoesDeReceitaBruta.Valor03;
            movimentoReceitaLiquida.Valor04 = movimentoReceitaBruta.Valor04 - movimentoDeducoesDeReceitaBruta.Valor04;
            movimentoReceitaLiquida.Valor05 = movimentoReceitaBruta.Valor05 - movimentoDeducoesDeReceitaBruta.Valor05;
            movimentoReceitaLiquida.Valor06 = movimentoReceitaBruta.Valor06 - movimentoDeducoesDeReceitaBruta.Valor06;
            movimentoReceitaLiquida.Valor07 = movimentoReceitaBruta.Valor07 - movimentoDeducoesDeReceitaBruta.Valor07;
            movimentoReceitaLiquida.Valor08 = movimentoReceitaBruta.Valor08 - movimentoDeducoesDeReceitaBruta.Valor08;
            movimentoReceitaLiquida.Valor09 = movimentoReceitaBruta.Valor09 - movimentoDeducoesDeReceitaBruta.Valor09;
            movimentoReceitaLiquida.Valor10 = movimentoReceitaBruta.Valor10 - movimentoDeducoesDeReceitaBruta.Valor10;
            movimentoReceitaLiquida.Valor11 = movimentoReceitaBruta.Valor11 - movimentoDeducoesDeReceitaBruta.Valor11;
            movimentoReceitaLiquida.Valor12 = movimentoReceitaBruta.Valor12 - movimentoDeducoesDeReceitaBruta.Valor12;
            movimentoReceitaLiquida.ValorTotal = movimentoReceitaBruta.ValorTotal - movimentoDeducoesDeReceitaBruta.ValorTotal;

            // Uses the net revenue just computed above, so these blocks depend on running top to
            // bottom.
            Movimento movimentoCustos = hierarquia.Movimentos.Where(m => m.Nome == "CUSTOS").First();
            Movimento movimentoLucroBruto = hierarquia.Movimentos.Where(m => m.Nome == "LUCRO BRUTO").First();

            // Lucro bruto = Receita líquida - Custos
            movimentoLucroBruto.Valor01 = movimentoReceitaLiquida.Valor01 - movimentoCustos.Valor01;
            movimentoLucroBruto.Valor02 = movimentoReceitaLiquida.Valor02 - movimentoCustos.Valor02;
            movimentoLucroBruto.Valor03 = movimentoReceitaLiquida.Valor03 - movimentoCustos.Valor03;
            movimentoLucroBruto.Valor04 = movimentoReceitaLiquida.Valor04 - movimentoCustos.Valor04;
            movimentoLucroBruto.Valor05 = movimentoReceitaLiquida.Valor05 - movimentoCustos.Valor05;
            movimentoLucroBruto.Valor06 = movimentoReceitaLiquida.Valor06 - movimentoCustos.Valor06;
            movimentoLucroBruto.Valor07 = movimentoReceitaLiquida.Valor07 - movimentoCustos.Valor07;
            movimentoLucroBruto.Valor08 = movimentoReceitaLiquida.Valor08 - movimentoCustos.Valor08;
            movimentoLucroBruto.Valor09 = movimentoReceitaLiquida.Valor09 - movimentoCustos.Valor09;
            movimentoLucroBruto.Valor10 = movimentoReceitaLiquida.Valor10 - movimentoCustos.Valor10;
            movimentoLucroBruto.Valor11 = movimentoReceitaLiquida.Valor11 - movimentoCustos.Valor11;
            movimentoLucroBruto.Valor12 = movimentoReceitaLiquida.Valor12 - movimentoCustos.Valor12;
            movimentoLucroBruto.ValorTotal = movimentoReceitaLiquida.ValorTotal - movimentoCustos.ValorTotal;

            Movimento movimentoDespesas = hierarquia.Movimentos.Where(m => m.Nome == "DESPESAS").First();
            Movimento movimentoResultadoOperacional = hierarquia.Movimentos.Where(m => m.Nome == "RESULTADO OPERACIONAL").First();

            // Resultado operacional  = Lucro bruto - Despesas
            movimentoResultadoOperacional.Valor01 = movimentoLucroBruto.Valor01 - movimentoDespesas.Valor01;
            movimentoResultadoOperacional.Valor02 = movimentoLucroBruto.Valor02 - movimentoDespesas.Valor02;
            movimentoResultadoOperacional.Valor03 = movimentoLucroBruto.Valor03 - movimentoDespesas.Valor03;
            movimentoResultadoOperacional.Valor04 = movimentoLucroBruto.Valor04 - movimentoDespesas.Valor04;
            movimentoResultadoOperacional.Valor05 = movimentoLucroBruto.Valor05 - movimentoDespesas.Valor05;
            movimentoResultadoOperacional.Valor06 = movimentoLucroBruto.Valor06 - movimentoDespesas.Valor06;
            movimentoResultadoOperacional.Valor07 = movimentoLucroBruto.Valor07 - movimentoDespesas.Valor07;
            movimentoResultadoOperacional.Valor08 = movimentoLucroBruto.Valor08 - movimentoDespesas.Valor08;
            movimentoResultadoOperacional.Valor09 = movimentoLucroBruto.Valor09 - movimentoDespesas.Valor09;
            movimentoResultadoOperacional.Valor10 = movimentoLucroBruto.Valor10 - movimentoDespesas.Valor10;
            movimentoResultadoOperacional.Valor11 = movimentoLucroBruto.Valor11 - movimentoDespesas.Valor11;
            movimentoResultadoOperacional.Valor12 = movimentoLucroBruto.Valor12 - movimentoDespesas.Valor12;
            movimentoResultadoOperacional.ValorTotal = movimentoLucroBruto.ValorTotal - movimentoDespesas.ValorTotal;

            Movimento movimentoReceitasNaoOperacionais = hierarquia.Movimentos.Where(m => m.Nome == "RECEITAS NÃO OPERACIONAIS").First();
            Movimento movimentoDespesasNaoOperacionais = hierarquia.Movimentos.Where(m => m.Nome == "DESPESAS NÃO OPERACIONAIS").First();
            // The final result depends on the operating result from the previous block, which in
            // turn depends on the blocks before it.
            Movimento movimentoResultado = hierarquia.Movimentos.Where(m => m.Nome == "RESULTADO").First();

            // Resultado  = Resultado operacional + Receitas não operacionais - Despesas não operacionais
            movimentoResultado.Valor01 = movimentoResultadoOperacional.Valor01 + movimentoReceitasNaoOperacionais.Valor01 - movimentoDespesasNaoOperacionais.Valor01;
            movimentoResultado.Valor02 = movimentoResultadoOperacional.Valor02 + movimentoReceitasNaoOperacionais.Valor02 - movimentoDespesasNaoOperacionais.Valor02;
            movimentoResultado.Valor03 = movimentoResultadoOperacional.Valor03 + movimentoReceitasNaoOperacionais.Valor03 - movimentoDespesasNaoOperacionais.Valor03;
            movimentoResultado.Valor04 = movimentoResultadoOperacional.Valor04 + movimentoReceitasNaoOperacionais.Valor04 - movimentoDespesasNaoOperacionais.Valor04;
            movimentoResultado.Valor05 = movimentoResultadoOperacional.Valor05 + movimentoReceitasNaoOperacionais.Valor05 - movimentoDespesasNaoOperacionais.Valor05;
            movimentoResultado.Valor06 = movimentoResultadoOperacional.Valor06 + movimentoReceitasNaoOperacionais.Valor06 - movimentoDespesasNaoOperacionais.Valor06;
            movimentoResultado.Valor07 = movimentoResultadoOperacional.Valor07 + movimentoReceitasNaoOperacionais.Valor07 - movimentoDespesasNaoOperacionais.Valor07;
            movimentoResultado.Valor08 = movimentoResultadoOperacional.Valor08 + movimentoReceitasNaoOperacionais.Valor08 - movimentoDespesasNaoOperacionais.Valor08;
            movimentoResultado.Valor09 = movimentoResultadoOperacional.Valor09 + movimentoReceitasNaoOperacionais.Valor09 - movimentoDespesasNaoOperacionais.Valor09;
            movimentoResultado.Valor10 = movimentoResultadoOperacional.Valor10 + movimentoReceitasNaoOperacionais.Valor10 - movimentoDespesasNaoOperacionais.Valor10;
            movimentoResultado.Valor11 = movimentoResultadoOperacional.Valor11 + movimentoReceitasNaoOperacionais.Valor11 - movimentoDespesasNaoOperacionais.Valor11;
            movimentoResultado.Valor12 = movimentoResultadoOperacional.Valor12 + movimentoReceitasNaoOperacionais.Valor12 - movimentoDespesasNaoOperacionais.Valor12;
            movimentoResultado.ValorTotal = movimentoResultadoOperacional.ValorTotal + movimentoReceitasNaoOperacionais.ValorTotal - movimentoDespesasNaoOperacionais.ValorTotal;
        }


        /// <summary>
        /// Emits each group row, even when it is zero, followed by its synthetic rows in the chosen
        /// order; analytic rows are not emitted.
        /// </summary>
        private List<DemonstrativoDeResultadoDeContratosDTO.Detalhe> montaDetalhesGrauSintetico(Movimento hierarquia, FiltroDoDemonstrativoDeResultadoDeContratosDTO filtro)
        {
            List<DemonstrativoDeResultadoDeContratosDTO.Detalhe> detalhes = new List<DemonstrativoDeResultadoDeContratosDTO.Detalhe>();

            // Passa por cada grupo da API (Receita, custo...)
            foreach (Movimento mgc in hierarquia.Movimentos)
            {
                detalhes.Add(montaDetalhe(mgc));

                // Passa por cada sub-despesa dentro da despesa (A, B...)
                var ms0 = ordena(mgc.Movimentos, filtro.Ordem);
                // A synthetic row is skipped only when all of its children total zero. Children of
                // +100 and -100 give it a total of 0, but it is still shown.
                foreach (Movimento ms in ms0)
                {
                    // Se não tiver movimento, pula
                    if (!ms.Movimentos.Any() || ms.Movimentos.All(m => m.ValorTotal == 0)) continue;

                    // Coloca a conta sintética na lista, sem as contas analiticas dentro dela
                    DemonstrativoDeResultadoDeContratosDTO.Detalhe detalhe = montaDetalhe(ms);
                    detalhes.Add(detalhe);
                }
            }
            return detalhes;
        }


        /// <summary>
        /// Like the synthetic layout, but after each shown synthetic row it adds its analytic rows
        /// that have a nonzero total, ordered separately within that synthetic account.
        /// </summary>
        private List<DemonstrativoDeResultadoDeContratosDTO.Detalhe> montaDetalhesGrauAnalitico(Movimento hierarquia, FiltroDoDemonstrativoDeResultadoDeContratosDTO filtro)
        {
            List<DemonstrativoDeResultadoDeContratosDTO.Detalhe> detalhes = new List<DemonstrativoDeResultadoDeContratosDTO.Detalhe>();
            foreach (Movimento mgc in hierarquia.Movimentos)
            {
                detalhes.Add(montaDetalhe(mgc));

                var ms0 = ordena(mgc.Movimentos, filtro.Ordem);
                foreach (Movimento ms in ms0)
                {
                    // Se não tiver movimento, pula
                    if (!ms.Movimentos.Any() || ms.Movimentos.All(m => m.ValorTotal == 0)) continue;

                    detalhes.Add(montaDetalhe(ms));

                    var ma0 = ordena(ms.Movimentos, filtro.Ordem);
                    // Ordering is applied per level, so sorting by value never moves an analytic
                    // row out from under its own synthetic row.
                    foreach (Movimento ma in ma0)
                    {
                        // Se não tiver movimento, pula
                        if (ma.ValorTotal == 0) continue;

                        detalhes.Add(montaDetalhe(ma));
                    }
                }
            }
            return detalhes;
        }


        /// <summary>
        /// Emits each group row followed by all of that group's nonzero analytic rows from every
        /// synthetic account, sorted together as one list; synthetic rows are not emitted. The
        /// analytic names keep their twelve-space indent.
        /// </summary>
        private List<DemonstrativoDeResultadoDeContratosDTO.Detalhe> montaDetalhesGrauAnaliticoSemHierarquia(Movimento hierarquia, FiltroDoDemonstrativoDeResultadoDeContratosDTO filtro)
        {
            List<DemonstrativoDeResultadoDeContratosDTO.Detalhe> detalhes = new List<DemonstrativoDeResultadoDeContratosDTO.Detalhe>();
            
            foreach (Movimento mgc in hierarquia.Movimentos)
            {
                // Recreated for each group so analytic rows are ordered only among the rows of
                // their own group.
                var movimentoAnalitico = new List<Movimento>();
                detalhes.Add(montaDetalhe(mgc));

                foreach (Movimento ms in mgc.Movimentos)
                {
                    // Se não tiver movimento, pula
                    if (!ms.Movimentos.Any() || ms.Movimentos.All(m => m.ValorTotal == 0)) continue;

                    foreach (Movimento ma in ms.Movimentos)
                    {
                        // Se não tiver movimento, pula
                        if (ma.ValorTotal == 0) continue;

                        movimentoAnalitico.Add(ma);
                    }
                }
                // With an unrecognised order this returns the same list, so rows stay in
                // synthetic-account order and then in child order.
                movimentoAnalitico = ordena(movimentoAnalitico, filtro.Ordem);
                foreach (Movimento mgc2 in movimentoAnalitico)
                {
                    detalhes.Add(montaDetalhe(mgc2));
                }
            }
            return detalhes;
        }


        /// <summary>
        /// "Alfabética" sorts by Nome, including the leading spaces; all nodes at one level share
        /// the same indent, so in effect the account names decide. "Valor" puts the largest
        /// ValorTotal first, and negative totals go last. OrderBy keeps ties in their original
        /// order.
        /// </summary>
        private List<Movimento> ordena(List<Movimento> movimentos, string ordem)
        {
            switch (ordem)
            {
                case "Alfabética": return movimentos.OrderBy(m => m.Nome).ToList();
                case "Valor": return movimentos.OrderByDescending(m => m.ValorTotal).ToList();
            }
            // Any other ordering text, including null, returns the input list itself rather than a
            // copy.
            return movimentos;
        }


        /// <summary>
        /// Copies one node's identity and thirteen values into a report row. Children are not
        /// copied, which is why every layout adds each level's rows itself to build a flat list.
        /// </summary>
        private DemonstrativoDeResultadoDeContratosDTO.Detalhe montaDetalhe(Movimento movimento)
        {
            DemonstrativoDeResultadoDeContratosDTO.Detalhe detalhe = new DemonstrativoDeResultadoDeContratosDTO.Detalhe();

            detalhe.IdConta = movimento.IdConta;
            detalhe.NomeConta = movimento.Nome;
            detalhe.Natureza = movimento.Natureza;
            detalhe.Grau = movimento.Grau;

            detalhe.Valor01 = movimento.Valor01;
            detalhe.Valor02 = movimento.Valor02;
            detalhe.Valor03 = movimento.Valor03;
            detalhe.Valor04 = movimento.Valor04;
            detalhe.Valor05 = movimento.Valor05;
            detalhe.Valor06 = movimento.Valor06;
            detalhe.Valor07 = movimento.Valor07;
            detalhe.Valor08 = movimento.Valor08;
            detalhe.Valor09 = movimento.Valor09;
            detalhe.Valor10 = movimento.Valor10;
            detalhe.Valor11 = movimento.Valor11;
            detalhe.Valor12 = movimento.Valor12;
            detalhe.ValorTotal = movimento.ValorTotal;

            return detalhe;
        }


        /// <summary>
        /// A node of the report tree. Its identity (id, name, nature, degree) is fixed at
        /// construction, while the twelve monthly values and the total are mutable so that loading,
        /// roll-up and indicators can change them in place. Group nodes carry id 0, degree 0 and no
        /// nature.
        /// </summary>
        private class Movimento
        {
            public int IdConta { get; }
            public string Nome { get; }
            public string Natureza { get; }
            public int Grau { get; }
            public decimal Valor01 { get; set; }
            public decimal Valor02 { get; set; }
            public decimal Valor03 { get; set; }
            public decimal Valor04 { get; set; }
            public decimal Valor05 { get; set; }
            public decimal Valor06 { get; set; }
            public decimal Valor07 { get; set; }
            public decimal Valor08 { get; set; }
            public decimal Valor09 { get; set; }
            public decimal Valor10 { get; set; }
            public decimal Valor11 { get; set; }
            public decimal Valor12 { get; set; }
            public decimal ValorTotal { get; set; }
            /// <summary>
            /// Created empty in the constructor and never replaced, so code can iterate or add
            /// children without a null check.
            /// </summary>
            public List<Movimento> Movimentos { get; }
            public Movimento(int id, string nome, string natureza, int grau)
            {
                IdConta = id;
                Nome = nome;
                Natureza = natureza;
                Grau = grau;
                Movimentos = new List<Movimento>();
            }
        }
    }
}
