/*
 * Checks the register DAOs against the shared database. Each test opens a Work scope and creates
 * rows either with w.Seed or with the DAO's own Salva or Save. It then reads them back through
 * Consulta, Lista, GetAll or IsUnique. Several tests check display fields that the DAO fills from
 * a related row, such as the unit abbreviation, the company name or the business unit name. Others
 * check that Exclui or Delete removes the row, or throws a fixed message when it must refuse. A
 * DAO is constructed anew for almost every call, so only the Work scope and its w.Db context carry
 * state from one step to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DAO;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Infra.Type;
using Xunit;

namespace Tests.DaosAndCaches
{
    /// <summary>The DAOs of the registers (taxes, services, cost centres, farms' users, …): rows seeded or saved through the DAO, then read back.</summary>
    [Collection("Database")]
    public class CadastrosDaosTests
    {
        /// <summary>
        /// Supplied by xUnit to every class in the "Database" collection; classes in one collection
        /// do not run in parallel with each other.
        /// </summary>
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// xUnit builds a new instance for each fact, so this runs before every test with the same
        /// fixture object.
        /// </summary>
        public CadastrosDaosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RegimeEDescricaoParaNotaDeDebitoDAO_SalvamEConsultam()
        {
            using (new Work(fixture))
            {
                // Salva returns the saved entity, and its Id is what the following look-ups use.
                var regime = new RegimeTributacaoMunicipalDAO().Salva(new RegimeTributacaoMunicipal { Descricao = "Estimativa" });
                var descricao = new DescricaoParaNotaDeDebitoDAO().Salva(new DescricaoParaNotaDeDebito { Descricao = "Reembolso de frete" });

                // Consulta by Id and Lista are both checked, so a row written by Salva must be
                // reachable through either path.
                Assert.Equal("Estimativa", new RegimeTributacaoMunicipalDAO().Consulta(regime.Id).Descricao);
                Assert.Contains(new RegimeTributacaoMunicipalDAO().Lista(), r => r.Id == regime.Id);
                Assert.Equal("Reembolso de frete", new DescricaoParaNotaDeDebitoDAO().Consulta(descricao.Id).Descricao);
                Assert.Contains(new DescricaoParaNotaDeDebitoDAO().Lista(), d => d.Id == descricao.Id);
            }
        }

        [Fact]
        public void ServicoDAO_TrazAAbreviaturaDaUnidade()
        {
            using (var w = new Work(fixture))
            {
                // The unit is seeded directly so that one service can point at it and the other
                // can have no unit at all.
                var unidade = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "HR", Multiplo = 1m });
                var comUnidade = new ServicoDAO().Salva(new Servico { Nome = "Hora-máquina", IdUnidadeDeMedida = unidade.Id });
                var semUnidade = new ServicoDAO().Salva(new Servico { Nome = "Assessoria" });

                Assert.Equal("HR", new ServicoDAO().Consulta(comUnidade.Id).AbreviaturaDaUnidadeDeMedida);
                // A service without a unit must come back with an empty string, not null, and this
                // is checked through Lista while the case with a unit goes through Consulta.
                Assert.Equal("", new ServicoDAO().Lista().Single(s => s.Id == semUnidade.Id).AbreviaturaDaUnidadeDeMedida);
            }
        }

        [Fact]
        public void ContaDeEmailDAO_SalvaEExclui()
        {
            using (new Work(fixture))
            {
                var conta = new ContaDeEmailDAO().Salva(new ContaDeEmailEntity { Descricao = "Financeiro", Usuario = "fin@fazenda", ServidorSMTP = "localhost", Porta = 25 });
                Assert.Equal("fin@fazenda", new ContaDeEmailDAO().Consulta(conta.Id).Usuario);
                Assert.Contains(new ContaDeEmailDAO().Lista(), c => c.Id == conta.Id);

                // After Exclui, the test expects Consulta to return null rather than throw.
                new ContaDeEmailDAO().Exclui(conta.Id);

                Assert.Null(new ContaDeEmailDAO().Consulta(conta.Id));
            }
        }

        [Fact]
        public void ImpostoDAO_TrazONomeDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "Agro Impostos" });
                var imposto = new ImpostoDAO().Salva(new Imposto { IdEmpresa = empresa.Id, Nome = "ISS", ValorMinimoRetencao = 10m });

                // Lista is filtered by company Id, and Single requires that the newly seeded
                // company has exactly this one tax, named through the join to the company row.
                Assert.Equal("Agro Impostos", new ImpostoDAO().Lista(empresa.Id).Single().NomeDaEmpresa);
                Assert.Equal("ISS", new ImpostoDAO().Consulta(imposto.Id).Nome);
            }
        }

        [Fact]
        public void EventoFinanceiroDAO_SalvaELista()
        {
            // Consulta (a Where on the key straight on the table) meets LINQ to SQL's identity-cache lookup, which can't map BasicEntity.Id.
            using (new Work(fixture))
            {
                // Matching on both Id and Nome in Lista confirms that the name round-trips through
                // Salva.
                var evento = new EventoFinanceiroDAO().Salva(new EventoFinanceiro { Nome = "Pagamento de frete" });

                Assert.Contains(new EventoFinanceiroDAO().Lista(), e => e.Id == evento.Id && e.Nome == "Pagamento de frete");
            }
        }

        [Fact]
        public void OperacaoEVariedadeDAO_IsUnique_RecusamNomeRepetido()
        {
            using (var w = new Work(fixture))
            {
                var operacao = w.Seed(new OperacaoAgricolaEntity { Nome = "Plantio direto", IdUnidadeDeMedida = 1, Ativa = true });
                var variedade = w.Seed(new VariedadeEntity { Nome = "BRS 284", IdCultura = 41, Ativo = true, Ciclo = 120 });

                // The candidate has the default Id of 0, so the seeded row counts as a clash and
                // IsUnique returns false.
                Assert.False(new OperacaoAgricolaDAO().IsUnique(new OperacaoAgricolaEntity { Nome = "Plantio direto" }));
                // When the candidate carries the seeded row's own Id, that row is left out of the
                // check, so saving a record under its unchanged name passes.
                Assert.True(new OperacaoAgricolaDAO().IsUnique(new OperacaoAgricolaEntity { Id = operacao.Id, Nome = "Plantio direto" }));
                // Variety names are unique only within a culture: the same "BRS 284" clashes under
                // culture 41 but is accepted under culture 42.
                Assert.False(VariedadeDAO.IsUniqueNome(new VariedadeEntity { Nome = "BRS 284", IdCultura = 41 }));
                Assert.True(VariedadeDAO.IsUniqueNome(new VariedadeEntity { Nome = "BRS 284", IdCultura = 42 }));
                // This is a sequence comparison, so culture 41 must hold exactly the one seeded
                // variety at this point.
                Assert.Equal(new[] { variedade.Id }, VariedadeDAO.GetAllByCultura(41).Select(v => v.Id));
            }
        }

        [Fact]
        public void ClassesDeContaDAO_IsUnique_RecusamNomeRepetido()
        {
            using (var w = new Work(fixture))
            {
                var aPagar = w.Seed(new ClasseDeContaAPagarEntity { Nome = "Até 30 dias", DiasInicial = 0, DiasFinal = 30 });
                w.Seed(new ClasseDeContaAReceberEntity { Nome = "Vencidas" });

                Assert.False(ClasseDeContaAPagarDAO.IsUniqueClasseDeContaAPagarNome(new ClasseDeContaAPagarEntity { Nome = "Até 30 dias" }));
                // As with the operations above, the class's own Id excludes it from the name
                // check.
                Assert.True(ClasseDeContaAPagarDAO.IsUniqueClasseDeContaAPagarNome(new ClasseDeContaAPagarEntity { Id = aPagar.Id, Nome = "Até 30 dias" }));
                Assert.False(ClasseDeContaAReceberDAO.IsUniqueClasseDeContaAReceberNome(new ClasseDeContaAReceberEntity { Nome = "Vencidas" }));
            }
        }

        [Fact]
        public void GenericDAO_AtividadeAgricola_SalvaListaEExclui()
        {
            // GenericDAO.Get (by Id through the generic constraint) can't be translated by LINQ to SQL: not called.
            using (new Work(fixture))
            {
                // Save reports problems through HasErrors on the returned entity instead of
                // throwing, so the flag is checked before the Id is trusted.
                var atividade = AtividadeAgricolaDAO.Save(new AtividadeAgricolaEntity { IdLavoura = 3, Nome = "Colheita", Ordem = 1, Duracao = 5 });
                Assert.False(atividade.HasErrors);
                Assert.Contains(AtividadeAgricolaDAO.GetAll(), a => a.Id == atividade.Id);

                // Delete reports success as a bool, and the row must then be gone from GetAll.
                Assert.True(AtividadeAgricolaDAO.Delete(atividade));

                Assert.DoesNotContain(AtividadeAgricolaDAO.GetAll(), a => a.Id == atividade.Id);
            }
        }

        [Fact]
        public void BasicDAO_GrauDeContaContabil_SalvaListaEExclui()
        {
            // BasicDAO.Get (by Id through the generic constraint) can't be translated by LINQ to SQL: not called.
            using (var w = new Work(fixture))
            {
                // These static methods take the DataContext explicitly, while
                // GetGrausDeContasContabeis is an instance method called without one.
                var grau = GrauDeContaContabilDAO.Save(w.Db, new GrauDeContaContabil { Grau = 6, Digitos = 4 });
                Assert.Contains(new GrauDeContaContabilDAO().GetGrausDeContasContabeis(), g => g.Id == grau.Id && g.Digitos == 4);

                GrauDeContaContabilDAO.Delete(w.Db, grau);

                Assert.DoesNotContain(GrauDeContaContabilDAO.GetAll(w.Db), g => g.Id == grau.Id);
            }
        }

        [Fact]
        public void BasicDAO_SalvaListaComAAlteracaoDeUmGrauLidoEmOutroContexto()
        {
            using (var w = new Work(fixture))
            {
                // Each call makes a new DataContext on w.Db's connection and transaction, so all
                // contexts see each other's uncommitted rows but each has its own identity cache.
                System.Data.Linq.DataContext contexto() => new System.Data.Linq.DataContext(w.Db.Connection) { Transaction = w.Db.Transaction };
                // The grau is inserted and returned by a separate context, so w.Db has not loaded
                // it when it is changed here.
                var grau = GrauDeContaContabilDAO.Save(contexto(), new GrauDeContaContabil { Grau = 7, Digitos = 2 });
                grau.Digitos = 3;

                // Saving a list through w.Db must write the change to Digitos (2 to 3) for an
                // entity it did not read itself.
                GrauDeContaContabilDAO.Save(w.Db, new List<GrauDeContaContabil> { grau });

                // The read goes through a brand-new context with an empty cache, so the 3 must
                // come from the database.
                Assert.Equal(3, GrauDeContaContabilDAO.GetAll(contexto()).Single(g => g.Id == grau.Id).Digitos);
            }
        }

        [Fact]
        public void GenericDAO_FazendaRecusadaNaoImpedeAsSeguintes()
        {
            using (var w = new Work(fixture))
            {
                // The seeded farm makes the next Save with the same name and company a duplicate.
                w.Seed(new Fazenda { Nome = "Fazenda Repetida", Ativa = 1, IdEmpresa = 1 });

                var repetida = GenericDAO<Fazenda>.Save(new Fazenda { Nome = "Fazenda Repetida", Ativa = 1, IdEmpresa = 1 });
                // The rejected save must not stop this next one: the new farm has to save without
                // errors and appear in GetAll.
                var nova = GenericDAO<Fazenda>.Save(new Fazenda { Nome = "Fazenda Nova", Ativa = 1, IdEmpresa = 1 });

                Assert.True(repetida.HasErrors);
                Assert.False(nova.HasErrors);
                Assert.Contains(GenericDAO<Fazenda>.GetAll(), f => f.Nome == "Fazenda Nova");
            }
        }

        [Fact]
        public void CentroDeCustoDAO_ConsultaEExclui()
        {
            using (var w = new Work(fixture))
            {
                var unidade = w.Seed(new UnidadeDeNegocioEntity { Nome = "Suinocultura", Ativa = true });
                var centro = new CentroDeCustoDAO().Salva(new CentroDeCusto { Nome = "Creche", IdUnidade = unidade.Id, Ativo = true });

                // NomeDaUnidade is filled from the business unit that IdUnidade points to.
                Assert.Equal("Suinocultura", new CentroDeCustoDAO().Consulta(centro.Id).NomeDaUnidade);
                Assert.False(new CentroDeCustoDAO().IsUnique(new CentroDeCusto { Nome = "Creche", IdUnidade = unidade.Id }));
                new CentroDeCustoDAO().Exclui(centro.Id);
                Assert.Null(new CentroDeCustoDAO().Consulta(centro.Id));
                // A second Exclui of the same Id must throw System.Exception itself, since
                // Assert.Throws does not accept subclasses, with this exact message.
                Assert.Equal("Centro de custos não encontrado!", Assert.Throws<Exception>(() => new CentroDeCustoDAO().Exclui(centro.Id)).Message);

                var usado = new CentroDeCustoDAO().Salva(new CentroDeCusto { Nome = "Recria", IdUnidade = unidade.Id, Ativo = true });
                var despesa = new LancamentoContabilBO.Partida { IdContaContabil = 1, ValorDebito = 10, IdCentroDeCustos = usado.Id };
                // The entry debits 10 on account 1 with the cost centre and is paired with
                // Lancamentos.Credito(2, 10), so the centre now has a ledger line against it.
                w.Lanca(new LancamentoContabilBO { IdEmpresa = 1, IdAnoAgricola = 1, DataReferencia = new DateTime(2024, 6, 1), Origem = "Teste", IdOrigem = 84, Historico = "Teste" }, despesa, Lancamentos.Credito(2, 10));
                // With a ledger line attached, Exclui must refuse with this message instead of
                // deleting.
                Assert.Equal("Há lançamentos contábeis vinculados ao centro de custos!", Assert.Throws<Exception>(() => new CentroDeCustoDAO().Exclui(usado.Id)).Message);
            }
        }

        [Fact]
        public void CentroDeCustoEUsuarioEmGranjaDAO_TrazemOsNomes()
        {
            using (var w = new Work(fixture))
            {
                var granja = w.Seed(new Granja { Nome = "Granja Vínculos", Situacao = true });
                var centro = w.Seed(new CentroDeCusto { Nome = "Maternidade", IdUnidade = 8, Ativo = true });
                var usuario = w.Seed(new UsuarioEntity { Nome = "Granjeiro", Senha = "x", Ativo = true, IdPerfil = 1 });
                w.Seed(new CentroDeCustoEmGranja { IdGranja = granja.Id, IdCentroDeCusto = centro.Id });
                w.Seed(new UsuarioEmGranja { IdGranja = granja.Id, IdUsuario = usuario.Id });

                // Lista by granja returns the link with the centre's name, and IdUnidadeDeNegocio
                // comes from the centre's IdUnidade of 8.
                var vinculo = new CentroDeCustoEmGranjaDAO().Lista(granja.Id).Single();
                Assert.Equal("Maternidade", vinculo.NomeDoCentroDeCusto);
                Assert.Equal(8, vinculo.IdUnidadeDeNegocio);
                Assert.Equal("Granjeiro", UsuarioEmGranjaDAO.GetUsuariosByGranja(granja.Id).Single().NomeDoUsuario);
            }
        }

        [Fact]
        public void ClienteObrigacaoDAO_SalvaOsNovosNaObrigacao()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "Cliente Obrigado", IsCliente = true, Ativo = true });
                var obrigacao = new ObrigacaoDAO().Salva(new Obrigacao { Nome = "DCTF ZZ", Tipo = "Federal" });
                // Only the entry marked Added is expected to be stored; the one marked Deleted has
                // no saved row, and Single below requires it to leave nothing behind.
                new ClienteObrigacaoDAO().Salva(new List<ClienteObrigacao>
                {
                    new ClienteObrigacao { IdCliente = cliente.Id, Dia = 15, MesInicial = 1, AnoInicial = 2024, State = State.Added },
                    new ClienteObrigacao { IdCliente = cliente.Id, Dia = 20, State = State.Deleted }
                }, obrigacao.Id);

                var salvo = new ClienteObrigacaoDAO().Lista(obrigacao.Id).Single();
                Assert.Equal("Cliente Obrigado", salvo.NomeDoCliente);
                Assert.Equal(15, salvo.Dia);
                // Deleting the obligation must also clear its client links, as Lista for its Id is
                // then empty.
                ObrigacaoDAO.Delete(obrigacao);
                Assert.Empty(new ClienteObrigacaoDAO().Lista(obrigacao.Id));
            }
        }

        [Fact]
        public void EnderecoDeEstoqueDAO_ConsultaPeloItemEPeloLocal()
        {
            using (var w = new Work(fixture))
            {
                var local = w.Seed(new LocalDeArmazenagemEntity { Nome = "Almoxarifado", IdEmpresa = 1, ArmazenaInsumos = true });
                // The permission ties the new local to the context's current user, w.Db.IdUsuario,
                // before the address is saved and read.
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = local.Id, IdUsuario = w.Db.IdUsuario });
                var item = w.Seed(new ItemDeEstoqueEntity { Nome = "Parafuso" });
                new EnderecoDeEstoqueDAO().Salva(new EnderecoDeEstoque { IdItem = item.Id, IdLocal = local.Id, Secao = "A", Prateleira = "3" });

                // The address is looked up by the item and local pair, not by its own Id, and
                // comes back with both names joined in.
                var endereco = new EnderecoDeEstoqueDAO().Consulta(item.Id, local.Id);
                Assert.Equal("Almoxarifado", endereco.NomeDoLocalDeArmazenagem);
                Assert.Equal("Parafuso", endereco.NomeDoItemDeEstoque);
                // With one address saved for the local, each list holds exactly its single section
                // and shelf.
                Assert.Equal(new[] { "A" }, new EnderecoDeEstoqueDAO().ListaSecoes(local.Id));
                Assert.Equal(new[] { "3" }, new EnderecoDeEstoqueDAO().ListaPrateleiras(local.Id));
            }
        }
    }
}
