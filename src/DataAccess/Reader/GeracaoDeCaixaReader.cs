/*
 * Builds a cash-generation report from cash entries. Entries are summed per accounting account and
 * business unit, then placed in a three-level tree: group, then synthetic account, then analytic
 * account. Each node holds one value cell per business unit. Totals are rolled up the tree, a
 * receipts-minus-payments row is appended, and the tree is flattened into report items at the
 * requested level of detail. Consulta must run its steps in order, because cell positions come
 * from the order in which units are added to relatorio.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Repository;
using DataTransfer.DTO;
using DataTransfer.Queries.Output;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class GeracaoDeCaixaReader : BasicReader
    {
        /// <summary>
        /// Tree node. Valores has one cell per business unit, indexed in the same order as
        /// relatorio.UnidadesDeNegocios, and ValorTotal is the sum across all units.
        /// </summary>
        private class Movimento
        {
            public int IdConta { get; }
            public string Nome { get; }
            public int Grau { get; }
            public decimal[] Valores { get; }
            public decimal ValorTotal { get; set; }
            public List<Movimento> Movimentos { get; }

            public Movimento(int id, string nome, int grau, int numeroDeCelulas)
            {
                IdConta = id;
                Nome = nome;
                Grau = grau;
                Valores = new decimal[numeroDeCelulas];
                Movimentos = new List<Movimento>();
            }
        }

        /// <summary>
        /// Sum of entries and exits for one account and unit pair, where unit 0 means the entry had
        /// no parent unit.
        /// </summary>
        private class Agregado
        {
            public int IdConta { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            public decimal ValorEntrada { get; set; }
            public decimal ValorSaida { get; set; }
        }

        /// <summary>
        /// Group nodes are later found by comparing Nome with these constants, so the group names
        /// double as identifiers.
        /// </summary>
        protected const string Recebimentos = "RECEBIMENTOS";
        protected const string Pagamentos = "PAGAMENTOS";
        protected const string GeracaoDeCaixa = "GERAÇÃO DE CAIXA";

        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Filled in place by Consulta: units are appended to UnidadesDeNegocios and Itens is
        /// assigned at the end.
        /// </summary>
        private readonly GeracaoDeCaixaDTO relatorio = new GeracaoDeCaixaDTO
        { UnidadesDeNegocios = new List<GeracaoDeCaixaDTO.UnidadeDeNegocio>() };

        public GeracaoDeCaixaDTO Consulta(FiltroDaGeracaoDeCaixaDTO filtro, PreferenciasDaGeracaoDeCaixaDTO preferencias)
        {
            var agregados = recuperaAgregados(filtro);
            var unidades = recuperaUnidadesDeNegocio(agregados);
            var contasContabeis = recuperaContasContabeis();

            // Sizing every node by the unit count gives each node exactly one cell per unit that
            // has aggregated data.
            var hierarquia = carregaHierarquia(unidades.Count(), contasContabeis);
            // Must run before carregaAgregados, which looks up each unit's position in this list
            // to pick the cell index.
            carregaUnidadesDeNegocio(unidades);
            carregaAgregados(hierarquia, agregados);

            calculaTotaisDaHierarquia(hierarquia);
            calculaGeracaoDeCaixa(hierarquia);

            // A Grau value other than these three leaves relatorio.Itens unassigned.
            switch (preferencias.Grau)
            {
                case "Analítico":
                    relatorio.Itens = carregaItensGrauAnalitico(hierarquia, preferencias);
                    break;
                case "Sintético":
                    relatorio.Itens = carregaItensGrauSintetico(hierarquia, preferencias);
                    break;
                case "Analítico sem hierarquia":
                    relatorio.Itens = carregaItensGrauAnaliticoSemHierarquia(hierarquia, preferencias);
                    break;
            }
            return relatorio;
        }

        private IEnumerable<ContaContabilBO> recuperaContasContabeis()
        {
            return new ContaContabilRepository().ListaContasSemUsarCache();
        }

        /// <summary>
        /// Uses only accounts of the highest grade (analytic) and the grade just below it
        /// (synthetic), attaching analytics to synthetics by IdContaMae. The same structure is
        /// built twice, as separate nodes, once under each group.
        /// </summary>
        private Movimento carregaHierarquia(int numeroDeCelulas, IEnumerable<ContaContabilBO> contasContabeis)
        {
            var hierarquia = new Movimento(0, null, 0, numeroDeCelulas);
            var grauAnalitico = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();
            var grauSintetico = grauAnalitico - 1;

            var sinteticas = contasContabeis.Where(c => c.Grau == grauSintetico).ToList();
            var analiticasPorContaMae = contasContabeis.Where(c => c.Grau == grauAnalitico).ToLookup(c => c.IdContaMae);

            var grupos = new List<string> { Recebimentos, Pagamentos };

            foreach (var grupo in grupos)
            {
                var movimentoGrupo = new Movimento(0, grupo, 0, numeroDeCelulas);
                hierarquia.Movimentos.Add(movimentoGrupo);

                foreach (var sintetica in sinteticas)
                {
                    // Leading spaces of 6 and 12 indent synthetic and analytic names in the
                    // report.
                    var nome = Infra.TypeExtension.MyString.Spaces(6) + sintetica.Nome;
                    var movimentoSintetica = new Movimento(sintetica.Id, nome, sintetica.Grau, numeroDeCelulas);

                    var analiticas = analiticasPorContaMae[sintetica.Id].ToList();
                    // A synthetic account with no analytic children gets no node.
                    if (!analiticas.Any()) continue;

                    movimentoGrupo.Movimentos.Add(movimentoSintetica);

                    foreach (var analitica in analiticas)
                    {
                        nome = MyString.Spaces(12) + string.Format("{0} ({1})", analitica.Nome, analitica.CodigoReduzido);
                        var movimento = new Movimento(analitica.Id, nome, analitica.Grau, numeroDeCelulas);
                        movimentoSintetica.Movimentos.Add(movimento);
                    }
                }
            }
            return hierarquia;
        }

        private IEnumerable<Agregado> recuperaAgregados(FiltroDaGeracaoDeCaixaDTO filtro)
        {
            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas().ToList();
            // When filtering, the requested companies are narrowed to the permitted ones, e.g.
            // requested {1,2,5} with permitted {1,2,3} gives {1,2}.
            var idsEmpresas = filtro.IsFiltrarEmpresas
                ? filtro.IdsEmpresas.Intersect(idsEmpresasPermitidas).ToList()
                : idsEmpresasPermitidas;

            // A missing parent unit is compared as 0, so such entries pass the unit filter only if
            // 0 is in the list. Both period dates are inclusive.
            var partidas = Db.GetTable<LancamentoCaixaDBView>()
                .Where(partida => idsEmpresas.Contains(partida.IdEmpresa)
                        && (!filtro.IsFiltrarUnidadesDeNegocio || filtro.IdsUnidadesDeNegocio.Contains(partida.IdUnidadeMae ?? 0))
                        && (!filtro.IsFiltrarContasCorrentes || filtro.IdsContasCorrentes.Contains(partida.IdContaCorrente))
                        && partida.DataReferencia >= filtro.Periodo.DataInicial
                        && partida.DataReferencia <= filtro.Periodo.DataFinal);

            // Null entry or exit amounts count as 0 in the sums.
            var agregados = partidas.GroupBy(partida => new { partida.IdContaContabil, IdUnidadeDeNegocio = partida.IdUnidadeMae ?? 0 })
                .Select(grupo => new Agregado
                {
                    IdConta = grupo.Key.IdContaContabil,
                    IdUnidadeDeNegocio = grupo.Key.IdUnidadeDeNegocio,
                    ValorEntrada = grupo.Sum(p => p.ValorEntrada == null ? 0 : p.ValorEntrada.Value),
                    ValorSaida = grupo.Sum(p => p.ValorSaida == null ? 0 : p.ValorSaida.Value)
                });
            return agregados.ToList();
        }

        private IEnumerable<UnidadeDeNegocioDTO> recuperaUnidadesDeNegocio(IEnumerable<Agregado> agregados)
        {
            var idsUnidades = agregados.Select(a => a.IdUnidadeDeNegocio).Distinct().ToList();
            var unidades = new UnidadeDeNegocioReader().ListaUnidades(idsUnidades);
            // Aggregates keyed by unit 0 are represented by this unnamed-unit entry placed first,
            // so it takes cell 0.
            if (idsUnidades.Contains(0))
                unidades.Insert(0, new UnidadeDeNegocioDTO { Nome = "NÃO ESPECIFICADA" });
            return unidades;
        }

        private void carregaUnidadesDeNegocio(IEnumerable<UnidadeDeNegocioDTO> unidades)
        {
            foreach (var unidade in unidades)
            {
                relatorio.UnidadesDeNegocios.Add(new GeracaoDeCaixaDTO.UnidadeDeNegocio { Id = unidade.Id, Nome = unidade.Nome });
            }
        }

        /// <summary>
        /// Adds each aggregate to the analytic leaf of the same account, in the cell of its unit.
        /// The receipts group takes ValorEntrada and the payments group takes ValorSaida. For
        /// example, account 10 in the unit at position 2 with entry 100 and exit 40 adds 100 to
        /// that cell under RECEBIMENTOS and 40 under PAGAMENTOS.
        /// </summary>
        private void carregaAgregados(Movimento hierarquia, IEnumerable<Agregado> agregados)
        {
            var agregadosPorConta = agregados.ToLookup(a => a.IdConta);

            foreach (Movimento movimentoSuperior in hierarquia.Movimentos)
                foreach (Movimento movimento in movimentoSuperior.Movimentos)
                    foreach (Movimento movimentoInferior in movimento.Movimentos)
                    {
                        foreach (var agregado in agregadosPorConta[movimentoInferior.IdConta])
                        {
                            var unidade = relatorio.UnidadesDeNegocios
                                .Where(c => agregado.IdUnidadeDeNegocio == c.Id).FirstOrDefault();
                            // Aggregates whose unit is not in the report list are dropped.
                            if (unidade == null) continue;
                            var indice = relatorio.UnidadesDeNegocios.IndexOf(unidade);

                            movimentoInferior.Valores[indice] +=
                                (movimentoSuperior.Nome == Recebimentos ? agregado.ValorEntrada : agregado.ValorSaida);
                            movimentoInferior.ValorTotal +=
                                (movimentoSuperior.Nome == Recebimentos ? agregado.ValorEntrada : agregado.ValorSaida);
                        }
                    }
        }

        /// <summary>
        /// Adds cell by cell, so both nodes must have the same number of cells.
        /// </summary>
        private void acumula(Movimento movimentoSuperior, Movimento movimentoInferior)
        {
            for (int indice = 0; indice < movimentoSuperior.Valores.Length; indice++)
            {
                movimentoSuperior.Valores[indice] += movimentoInferior.Valores[indice];
            }
            movimentoSuperior.ValorTotal += movimentoInferior.ValorTotal;
        }

        /// <summary>
        /// Each synthetic node is completed from its leaves before it is added to its group. The
        /// root node itself is never totalled.
        /// </summary>
        private void calculaTotaisDaHierarquia(Movimento hierarquia)
        {
            foreach (Movimento grupo in hierarquia.Movimentos)
                foreach (Movimento categoria in grupo.Movimentos)
                {
                    foreach (Movimento movimentoInferior in categoria.Movimentos)
                    {
                        acumula(categoria, movimentoInferior);
                    }
                    acumula(grupo, categoria);
                }
        }

        /// <summary>
        /// Both groups always exist because carregaHierarquia creates them. The result is appended
        /// as a third top-level node with no children, e.g. receipts 500 and payments 320 give 180
        /// per cell and in total.
        /// </summary>
        private void calculaGeracaoDeCaixa(Movimento hierarquia)
        {
            var recebimentos = hierarquia.Movimentos.Where(m => m.Nome == Recebimentos).First();
            var pagamentos = hierarquia.Movimentos.Where(m => m.Nome == Pagamentos).First();
            var geracaoDeCaixa = new Movimento(0, GeracaoDeCaixa, 0, pagamentos.Valores.Length);

            for (int i = 0; i < geracaoDeCaixa.Valores.Length; i++)
            {
                geracaoDeCaixa.Valores[i] += recebimentos.Valores[i] - pagamentos.Valores[i];
            }
            geracaoDeCaixa.ValorTotal = recebimentos.ValorTotal - pagamentos.ValorTotal;

            hierarquia.Movimentos.Add(geracaoDeCaixa);
        }

        /// <summary>
        /// Group and cash-generation rows are always emitted. Synthetic rows are hidden when their
        /// total is zero, even if some unit cells are not zero.
        /// </summary>
        private List<GeracaoDeCaixaDTO.Item> carregaItensGrauSintetico(Movimento hierarquia, PreferenciasDaGeracaoDeCaixaDTO preferencias)
        {
            var itens = new List<GeracaoDeCaixaDTO.Item>();
            foreach (var grupo in hierarquia.Movimentos)
            {
                itens.Add(montaItem(grupo));
                var categorias = ordena(grupo.Movimentos, preferencias.Ordem);
                foreach (var categoria in categorias)
                {
                    if (categoria.ValorTotal == 0) continue;
                    itens.Add(montaItem(categoria));
                }
            }
            return itens;
        }

        /// <summary>
        /// Sorting is applied separately to the synthetic rows of each group and to the leaves of
        /// each synthetic row.
        /// </summary>
        private List<GeracaoDeCaixaDTO.Item> carregaItensGrauAnalitico(Movimento hierarquia, PreferenciasDaGeracaoDeCaixaDTO preferencias)
        {
            var itens = new List<GeracaoDeCaixaDTO.Item>();
            foreach (var grupo in hierarquia.Movimentos)
            {
                itens.Add(montaItem(grupo));
                var categorias = ordena(grupo.Movimentos, preferencias.Ordem);
                foreach (var categoria in categorias)
                {
                    if (categoria.ValorTotal == 0) continue;

                    itens.Add(montaItem(categoria));
                    var movimentos = ordena(categoria.Movimentos, preferencias.Ordem);
                    foreach (var movimento in movimentos)
                    {
                        if (movimento.ValorTotal == 0) continue;

                        itens.Add(montaItem(movimento));
                    }
                }
            }
            return itens;
        }

        /// <summary>
        /// Leaves of all non-zero synthetic rows in a group are pooled and sorted together, so
        /// ordering crosses synthetic boundaries. Synthetic rows themselves are not emitted.
        /// </summary>
        private List<GeracaoDeCaixaDTO.Item> carregaItensGrauAnaliticoSemHierarquia(Movimento hierarquia, PreferenciasDaGeracaoDeCaixaDTO preferencias)
        {
            var itens = new List<GeracaoDeCaixaDTO.Item>();
            foreach (var grupo in hierarquia.Movimentos)
            {
                var movimentos = new List<Movimento>();
                itens.Add(montaItem(grupo));

                foreach (Movimento categoria in grupo.Movimentos)
                {
                    if (categoria.ValorTotal == 0) continue;
                    foreach (var analitica in categoria.Movimentos)
                    {
                        if (analitica.ValorTotal == 0) continue;
                        movimentos.Add(analitica);
                    }
                }
                movimentos = ordena(movimentos, preferencias.Ordem);

                foreach (Movimento movimento in movimentos)
                {
                    itens.Add(montaItem(movimento));
                }
            }
            return itens;
        }

        /// <summary>
        /// Alphabetical sorting includes the leading spaces, which are equal within one level. Any
        /// other ordem returns the same list object unsorted.
        /// </summary>
        private List<Movimento> ordena(List<Movimento> movimentos, string ordem)
        {
            switch (ordem)
            {
                case "Alfabética":
                    return movimentos.OrderBy(m => m.Nome).ToList();
                case "Valor":
                    return movimentos.OrderByDescending(m => m.ValorTotal).ToList();
            }
            return movimentos;
        }

        /// <summary>
        /// Values are copied into a new array, so the item does not share the node's array.
        /// </summary>
        private GeracaoDeCaixaDTO.Item montaItem(Movimento movimento)
        {
            var item = new GeracaoDeCaixaDTO.Item
            {
                IdConta = movimento.IdConta,
                NomeConta = movimento.Nome,
                Grau = movimento.Grau,
                Valores = new decimal[movimento.Valores.Length]
            };
            for (int i = 0; i < movimento.Valores.Length; i++)
            {
                item.Valores[i] = movimento.Valores[i];
            }
            item.ValorTotal = movimento.ValorTotal;
            return item;
        }
    }
}
