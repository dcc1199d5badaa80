/*
 * Builds a twelve-month result statement as a tree with three levels: result groups, then
 * synthetic accounts, then analytic accounts. Monthly values per account are loaded into the
 * analytic leaves and summed upward, and a RESULTADO line equal to RECEITAS minus DESPESAS is
 * added. When the filter is a group, values tied to a property are first scaled by the summed
 * participation of the selected companies. The tree is then turned into flat DTO rows in one of
 * three layouts. MontaDemonstrativo drives every step, and the helpers share the filtro and
 * demonstrativo fields, so they depend on its call order.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader {
    public partial class DemonstrativoDeResultadoIRPFReader : BasicReader {
        /// <summary>
        /// Created once per reader instance and used for the company list and the rural property
        /// list.
        /// </summary>
        private readonly Domain.interfaces.IRepositorio repositorio = new DataAccess.Context.Repositorio();

        /// <summary>
        /// Per-call state: MontaDemonstrativo replaces both fields, and the private helpers read
        /// the request and the report being built from them instead of taking parameters.
        /// </summary>
        private FiltroDoDemonstrativoDeResultadoIRPFDTO filtro;
        private DemonstrativoDeResultadoIRPFDTO demonstrativo;

        public DemonstrativoDeResultadoIRPFDTO MontaDemonstrativo(FiltroDoDemonstrativoDeResultadoIRPFDTO filtro) {
            this.filtro = filtro;
            // The DTO must exist before montaMeses and montaCabecalho, because both write into it.
            demonstrativo = new DemonstrativoDeResultadoIRPFDTO();

            montaMeses(filtro.Ano);
            montaCabecalho();

            var hierarquia = montaHierarquia();

            // Outside group mode the property list is empty, so the id list passed to
            // recuperaItens is empty too and the participation step is skipped.
            var queryImoveis = filtro.IsGrupo ? recuperaImoveisExplorados() : new List<ImovelExplorado>();
            var imoveisParaConsulta = queryImoveis.Select(i => i.IdImovel).Distinct().ToList();
            var queryItens = recuperaItens(imoveisParaConsulta);

            // This scaling has to come before consolidation. Items still carry IdImovel here, and
            // consolidaItens drops it. The scaled values only reach consolidaItens if enumerating
            // queryItens again returns the same Item objects.
            if(filtro.IsGrupo) calculaValoresPorParticipacao(queryItens, queryImoveis);

            var itens = consolidaItens(queryItens);

            // Order matters: leaves are filled first, then calculaTotais rolls them up, and
            // calculaResultado reads the rolled-up group totals.
            carregaItens(hierarquia, itens);
            calculaTotais(hierarquia);
            calculaResultado(hierarquia);

            // Only these three exact strings are handled. Any other Grau leaves
            // demonstrativo.Detalhes unassigned.
            switch(filtro.Grau) {
                case "Analítico":
                    demonstrativo.Detalhes = montaDetalhesGrauAnalitico(hierarquia);
                    break;
                case "Sintético":
                    demonstrativo.Detalhes = montaDetalhesGrauSintetico(hierarquia);
                    break;
                case "Analítico sem hierarquia":
                    demonstrativo.Detalhes = montaDetalhesGrauAnaliticoSemHierarquia(hierarquia);
                    break;
            }

            return demonstrativo;
        }

        /// <summary>
        /// The header shows the single company's name when exactly one permitted company comes
        /// back. Zero or several both give "Várias".
        /// </summary>
        private void montaCabecalho() {
            var empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);
            demonstrativo.Empresas = empresas.Count == 1 ? empresas.First().Nome : "Várias";

            demonstrativo.Descricoes = new Dictionary<string, string>();
            demonstrativo.Descricoes.Add("Empresas:", demonstrativo.Empresas);
        }

        /// <summary>
        /// Produces twelve month labels padded to two digits: for ano = 2023 they run "01/2023",
        /// "02/2023" … "12/2023".
        /// </summary>
        private void montaMeses(int ano) {
            demonstrativo.Meses = new List<string>();

            for(var i = 1;i <= 12;i++) {
                demonstrativo.Meses.Add(string.Format("{0:00}/{1:0000}", i, ano));
            }
        }

        /// <summary>
        /// Returns a root node (id 0, no name) whose children are one node per result group, in the
        /// order the constant lists them. Each group holds synthetic accounts, which hold analytic
        /// accounts. The analytic grade is the highest grade found, and synthetic accounts are one
        /// grade below it.
        /// </summary>
        private Movimento montaHierarquia() {
            var hierarquia = new Movimento(0, null, null, 0);

            var contas = new ContaIRPFRepository().ListaContas();
            var grauAnalitico = new GrauDeContaContabilRepository().ConsultaMaiorGrau();
            var grauSintetico = grauAnalitico - 1;

            var gruposDeResultado = Constants.Constants.GruposDeResultadoDoIRPF.GruposDeResultado;
            // Accounts with no GrupoDoDRE are left out. An analytic account whose IdContaMae is
            // not one of these synthetic accounts never enters the tree, so its items are never
            // loaded.
            var contasSinteticas = contas.Where(c => c.GrupoDoDRE != null && c.Grau == grauSintetico).ToList();
            var contasAnaliticasPorConta = contas
                .Where(c => c.GrupoDoDRE != null && c.Grau == grauAnalitico)
                .ToLookup(c => c.IdContaMae);

            foreach(var grupo in gruposDeResultado) {
                var movimentoDoGrupo = new Movimento(0, grupo, null, 0);
                hierarquia.Movimentos.Add(movimentoDoGrupo);

                foreach(var contaSintetica in contasSinteticas) {
                    // The 6- and 12-space prefixes indent the names by level. They become part of
                    // Nome, so they also take part in alphabetical ordering.
                    var nome = new string(' ', 6) + contaSintetica.Nome;
                    // A new node is built for every group, because one synthetic account can
                    // appear under several groups with different analytic children.
                    var movimentoDaContaSintetica = new Movimento(contaSintetica.Id, nome, null, contaSintetica.Grau);

                    var contasAnaliticas = contasAnaliticasPorConta[contaSintetica.Id].Where(c => c.GrupoDoDRE == grupo).ToList();

                    // A synthetic account appears under a group only if it has analytic children
                    // in that group. So every synthetic node in the tree has at least one child.
                    if(!contasAnaliticas.Any()) continue;

                    movimentoDoGrupo.Movimentos.Add(movimentoDaContaSintetica);

                    foreach(var contaAnalitica in contasAnaliticas) {
                        nome = new string(' ', 12) + $"{contaAnalitica.Nome} ({contaAnalitica.CodigoReduzido})";
                        // Only analytic nodes carry Natureza. Group and synthetic nodes are built
                        // with null.
                        var movimentoDaContaAnalitica = new Movimento(contaAnalitica.Id, nome, contaAnalitica.Natureza, contaAnalitica.Grau);
                        movimentoDaContaSintetica.Movimentos.Add(movimentoDaContaAnalitica);
                    }
                }
            }

            return hierarquia;
        }

        /// <summary>
        /// Multiplies each item's value by the sum of the percentages of all matching exploration
        /// rows for its property. For example, rows of 30 and 20 give 0.50, so 1000 becomes 500.00.
        /// Items with no property, or with a property not explored, keep their value.
        /// </summary>
        private void calculaValoresPorParticipacao(IEnumerable<Item> itens, IEnumerable<ImovelExplorado> imoveisExplorados) {
            var imoveisExploradosPorImovel = imoveisExplorados.ToLookup(i => i.IdImovel);

            foreach(var item in itens) {
                if(!item.IdImovel.HasValue) continue;
                if(!imoveisExploradosPorImovel.Contains(item.IdImovel.Value)) continue;
                var participacao = imoveisExploradosPorImovel[item.IdImovel.Value].Sum(i => i.Percentagem) / 100m;
                // decimal.Round with two places uses banker's rounding, so a midpoint such as
                // 0.125 becomes 0.12.
                item.Valor = decimal.Round(item.Valor * participacao, 2);
            }
        }

        /// <summary>
        /// Sums values per (account, month) pair and drops the property id. The result is
        /// materialised with ToList, so later lookups do not re-run the grouping.
        /// </summary>
        private IEnumerable<ItemConsolidado> consolidaItens(IEnumerable<Item> itens) {
            var queryItens = from item in itens
                             group item by new { item.IdConta, item.Mes } into grupo
                             select new ItemConsolidado {
                                 IdConta = grupo.Key.IdConta,
                                 Mes = grupo.Key.Mes,
                                 Valor = grupo.Sum(i => i.Valor)
                             };

            return queryItens.ToList();
        }

        /// <summary>
        /// Each consolidated item is added to its analytic leaf. Items for accounts that are not
        /// leaves of the tree are ignored.
        /// </summary>
        private void carregaItens(Movimento hierarquia, IEnumerable<ItemConsolidado> queryItens) {
            var itensPorConta = queryItens.ToLookup(d => d.IdConta);
            foreach(var grupo in hierarquia.Movimentos) {
                foreach(var contaSintetica in grupo.Movimentos) {
                    foreach(var contaAnalitica in contaSintetica.Movimentos) {
                        foreach(var item in itensPorConta[contaAnalitica.IdConta]) {
                            // Only the column matching the month gets the value: an item with Mes
                            // 3 and Valor 50 adds 50 to Valor03 and zero to the rest. A month
                            // outside 1..12 still adds to ValorTotal but to no month column.
                            contaAnalitica.Valor01 += item.Mes == 1 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor02 += item.Mes == 2 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor03 += item.Mes == 3 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor04 += item.Mes == 4 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor05 += item.Mes == 5 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor06 += item.Mes == 6 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor07 += item.Mes == 7 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor08 += item.Mes == 8 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor09 += item.Mes == 9 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor10 += item.Mes == 10 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor11 += item.Mes == 11 ? item.Valor : decimal.Zero;
                            contaAnalitica.Valor12 += item.Mes == 12 ? item.Valor : decimal.Zero;
                            contaAnalitica.ValorTotal += item.Valor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds all twelve monthly values and the total of the lower node into the upper node. The
        /// lower node is left unchanged.
        /// </summary>
        private void acumula(Movimento movimentoSuperior, Movimento movimentoInferior) {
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
        /// Rolls values up from the bottom. Each synthetic node is fully summed from its leaves
        /// before it is added to its group. The root is never totalled. Running this twice would
        /// double every synthetic and group value.
        /// </summary>
        private void calculaTotais(Movimento hierarquia) {
            foreach(var grupo in hierarquia.Movimentos) {
                foreach(var contaSintetica in grupo.Movimentos) {
                    foreach(var contaAnalitica in contaSintetica.Movimentos) {
                        acumula(contaSintetica, contaAnalitica);
                    }
                    // Must come after the inner loop, or the group would receive a partial
                    // synthetic total.
                    acumula(grupo, contaSintetica);
                }
            }
        }

        /// <summary>
        /// Requires groups named exactly "RECEITAS" and "DESPESAS". If either is absent, First
        /// throws InvalidOperationException. For example, receitas 1000 and despesas 400 in a month
        /// give a result of 600.
        /// </summary>
        private void calculaResultado(Movimento hierarquia) {
            var grupoDeReceitas = hierarquia.Movimentos.Where(m => m.Nome == "RECEITAS").First();
            var grupoDeDespesas = hierarquia.Movimentos.Where(m => m.Nome == "DESPESAS").First();

            var resultado = new Movimento(0, "RESULTADO", null, 0);
            // Added after all other groups, so RESULTADO is always the last group row. It has no
            // children, so only its own row is emitted.
            hierarquia.Movimentos.Add(resultado);

            resultado.Valor01 = grupoDeReceitas.Valor01 - grupoDeDespesas.Valor01;
            resultado.Valor02 = grupoDeReceitas.Valor02 - grupoDeDespesas.Valor02;
            resultado.Valor03 = grupoDeReceitas.Valor03 - grupoDeDespesas.Valor03;
            resultado.Valor04 = grupoDeReceitas.Valor04 - grupoDeDespesas.Valor04;
            resultado.Valor05 = grupoDeReceitas.Valor05 - grupoDeDespesas.Valor05;
            resultado.Valor06 = grupoDeReceitas.Valor06 - grupoDeDespesas.Valor06;
            resultado.Valor07 = grupoDeReceitas.Valor07 - grupoDeDespesas.Valor07;
            resultado.Valor08 = grupoDeReceitas.Valor08 - grupoDeDespesas.Valor08;
            resultado.Valor09 = grupoDeReceitas.Valor09 - grupoDeDespesas.Valor09;
            resultado.Valor10 = grupoDeReceitas.Valor10 - grupoDeDespesas.Valor10;
            resultado.Valor11 = grupoDeReceitas.Valor11 - grupoDeDespesas.Valor11;
            resultado.Valor12 = grupoDeReceitas.Valor12 - grupoDeDespesas.Valor12;
            resultado.ValorTotal = grupoDeReceitas.ValorTotal - grupoDeDespesas.ValorTotal;
        }

        /// <summary>
        /// Emits every group row, even one whose values are all zero. Under each group come its
        /// synthetic rows. A synthetic row is skipped when all its leaves total zero, even if
        /// monthly values cancel out within a year.
        /// </summary>
        private List<DemonstrativoDeResultadoIRPFDTO.Item> montaDetalhesGrauSintetico(Movimento hierarquia) {
            var itens = new List<DemonstrativoDeResultadoIRPFDTO.Item>();

            foreach(var grupo in hierarquia.Movimentos) {
                itens.Add(montaDetalhe(grupo));

                foreach(var contaSintetica in ordena(grupo.Movimentos, filtro.Ordem)) {
                    if(!contaSintetica.Movimentos.Any() || contaSintetica.Movimentos.All(m => m.ValorTotal == decimal.Zero)) continue;
                    itens.Add(montaDetalhe(contaSintetica));
                }
            }

            return itens;
        }

        /// <summary>
        /// Same as the synthetic layout, plus the analytic rows under each synthetic row. Analytic
        /// rows are ordered on their own and kept only when ValorTotal is not zero.
        /// </summary>
        private List<DemonstrativoDeResultadoIRPFDTO.Item> montaDetalhesGrauAnalitico(Movimento hierarquia) {
            var itens = new List<DemonstrativoDeResultadoIRPFDTO.Item>();
                
            foreach(var grupo in hierarquia.Movimentos) {
                itens.Add(montaDetalhe(grupo));

                foreach(var contaSintetica in ordena(grupo.Movimentos, filtro.Ordem)) {
                    if(!contaSintetica.Movimentos.Any() || contaSintetica.Movimentos.All(m => m.ValorTotal == decimal.Zero))  continue;

                    itens.Add(montaDetalhe(contaSintetica));

                    foreach(var contaAnalitica in ordena(contaSintetica.Movimentos, filtro.Ordem).Where(m => m.ValorTotal != decimal.Zero)) {
                        itens.Add(montaDetalhe(contaAnalitica));
                    }
                }
            }

            return itens;
        }

        /// <summary>
        /// Drops the synthetic rows. The non-zero analytic leaves of every synthetic account in a
        /// group are gathered into one list and ordered across the whole group, then listed under
        /// the group row.
        /// </summary>
        private List<DemonstrativoDeResultadoIRPFDTO.Item> montaDetalhesGrauAnaliticoSemHierarquia(Movimento hierarquia) {
            var itens = new List<DemonstrativoDeResultadoIRPFDTO.Item>();

            foreach(var grupo in hierarquia.Movimentos) {
                var contasAnaliticas = new List<Movimento>();

                itens.Add(montaDetalhe(grupo));

                foreach(var movimento in grupo.Movimentos) {
                    if(!movimento.Movimentos.Any() || movimento.Movimentos.All(m => m.ValorTotal == decimal.Zero)) continue;

                    foreach(var contaAnalitica in movimento.Movimentos) {
                        if(contaAnalitica.ValorTotal == decimal.Zero) continue;
                        contasAnaliticas.Add(contaAnalitica);
                    }
                }

                contasAnaliticas = ordena(contasAnaliticas, filtro.Ordem);

                foreach(var contaAnalitica in contasAnaliticas) {
                    itens.Add(montaDetalhe(contaAnalitica));
                }
            }

            return itens;
        }

        /// <summary>
        /// "Alfabética" sorts by Nome using the default culture-aware string comparison. "Valor"
        /// sorts by ValorTotal from highest to lowest, and ties keep their tree order. Any other
        /// value returns the same list instance in tree order.
        /// </summary>
        private List<Movimento> ordena(List<Movimento> movimentos, string ordem) {
            switch(ordem) {
                case "Alfabética":
                    return movimentos.OrderBy(m => m.Nome).ToList();
                case "Valor":
                    return movimentos.OrderByDescending(m => m.ValorTotal).ToList();
            }
            return movimentos;
        }

        /// <summary>
        /// Copies the node's identity and its thirteen values into a new output row. The children
        /// are not copied.
        /// </summary>
        private DemonstrativoDeResultadoIRPFDTO.Item montaDetalhe(Movimento movimento) {
            var item = new DemonstrativoDeResultadoIRPFDTO.Item();

            item.IdConta = movimento.IdConta;
            item.NomeConta = movimento.Nome;
            item.Natureza = movimento.Natureza;
            item.Grau = movimento.Grau;
            item.Valor01 = movimento.Valor01;
            item.Valor02 = movimento.Valor02;
            item.Valor03 = movimento.Valor03;
            item.Valor04 = movimento.Valor04;
            item.Valor05 = movimento.Valor05;
            item.Valor06 = movimento.Valor06;
            item.Valor07 = movimento.Valor07;
            item.Valor08 = movimento.Valor08;
            item.Valor09 = movimento.Valor09;
            item.Valor10 = movimento.Valor10;
            item.Valor11 = movimento.Valor11;
            item.Valor12 = movimento.Valor12;
            item.ValorTotal = movimento.ValorTotal;

            return item;
        }

        /// <summary>
        /// Collects, for every rural property, the exploration rows of the selected companies that
        /// are active at filtro.DataFinal. A row is active when it started on or before that date
        /// and has no end or ends on or after it. A property with several matching companies yields
        /// several rows.
        /// </summary>
        private List<ImovelExplorado> recuperaImoveisExplorados() {
            var imoveisExplorados = new List<ImovelExplorado>();

            var imoveis = repositorio.ImoveisRurais.ListaImoveis();

            foreach(var imovel in imoveis) {
                var exploracoes = from e in imovel.Exploracoes
                                  where (filtro.IdsEmpresas.Contains(e.IdEmpresa)) &&
                                        e.DataInicial <= filtro.DataFinal && (e.DataFinal == null || e.DataFinal >= filtro.DataFinal)
                                  select new ImovelExplorado {
                                      IdEmpresa = e.IdEmpresa,
                                      IdImovel = e.IdImovel,
                                      Percentagem = e.PercentagemDeParticipacao
                                  };

                imoveisExplorados.AddRange(exploracoes.ToList());
            }

            return imoveisExplorados;
        }

        /// <summary>
        /// A raw value for one account and month, with an optional property used for participation
        /// scaling.
        /// </summary>
        private class Item {
            public int IdConta { get; set; }
            public int? IdImovel { get; set; }
            public int Mes { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// One summed value per account and month after consolidation.
        /// </summary>
        private class ItemConsolidado {
            public int IdConta { get; set; }
            public int Mes { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// A tree node. The identity fields are fixed at construction. The value fields start at
        /// zero and serve as accumulators. Movimentos is created in the constructor, so it is never
        /// null.
        /// </summary>
        private class Movimento {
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
            public List<Movimento> Movimentos { get; }

            public Movimento(int id, string nome, string natureza, int grau) {
                IdConta = id;
                Nome = nome;
                Natureza = natureza;
                Grau = grau;
                Movimentos = new List<Movimento>();
            }
        }

        /// <summary>
        /// One company's participation percentage in a property. The percentages for a property are
        /// summed and divided by 100 before scaling.
        /// </summary>
        private class ImovelExplorado {
            public int IdImovel { get; set; }
            public int IdEmpresa { get; set; }
            public decimal Percentagem { get; set; }
        }
    }
}
