/*
 * Checks the fleet and fixed-asset repositories against the shared database. Each test follows the
 * same path. It opens a Work from the injected fixture and prepares rows through Pais or Seed. It
 * saves through a repository and calls SubmitChanges on the Db context after saves that must be
 * written before the read. Then it reads back through a repository and asserts on values, order
 * and the exceptions raised. The deletion tests first pass a batch that also holds the missing key
 * -1 and expect it to throw, then pass a batch of valid keys. The Collection attribute puts the
 * class with the other "Database" classes, and xUnit does not run tests in one collection in
 * parallel.
 */
using System;
using System.Linq;
using DataAccess.Repository;
using DataAccess.Entity;
using Domain.Compras;
using Domain.Frota;
using Domain.Imobilizado;
using Domain.Vendas;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Fleet and fixed assets: maintenance rules, vehicles and owners, hour-meter histories, asset movements and the fleet system's integration (origins, administration fees).</summary>
    [Collection("Database")]
    public class FrotaTests
    {
        /// <summary>
        /// The fixture that xUnit injects for the "Database" collection; it is the only state the
        /// class keeps between the constructor and a test.
        /// </summary>
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets this same fixture but no
        /// instance state from another test.
        /// </summary>
        public FrotaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Two rules point at item 901, and only the first is marked active. The test expects the
        /// active listing to return just the 250-hour rule, and a delete batch that contains a
        /// missing key to throw.
        /// </summary>
        [Fact]
        public void RegrasDeManutencaoAtivas()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeImobilizado", 901);
                new RegraDeManutencaoRepository().Salva(new RegraDeManutencaoBO { IdItemDeImobilizado = 901, IdTipoDeManutencao = 1, TipoDeCiclo = "Horas", Ciclo = 250, IsAtiva = true });
                // IsAtiva is left at its default here, and the Single below expects this 10000 km
                // rule to be absent from the active list.
                new RegraDeManutencaoRepository().Salva(new RegraDeManutencaoBO { IdItemDeImobilizado = 901, IdTipoDeManutencao = 2, TipoDeCiclo = "Km", Ciclo = 10000 });
                // Writes both saved rules before ListaRegrasAtivas reads them back.
                w.Db.SubmitChanges();

                var ativa = new RegraDeManutencaoRepository().ListaRegrasAtivas().Single(r => r.IdItemDeImobilizado == 901);
                Assert.Equal(250, ativa.Ciclo);
                // Assert.Throws matches the exact type Exception. The batch pairs a real key with
                // -1, which no rule has.
                Assert.Throws<Exception>(() => new RegraDeManutencaoRepository().Exclui(new[] { ativa.Id, -1 }));
            }
        }

        /// <summary>
        /// Covers a vehicle's round trip, found by its plate and read back with ConsultaVeiculo,
        /// and a delete that only goes through when every key in the batch exists.
        /// </summary>
        [Fact]
        public void VeiculosExcluidosSoSeTodosExistem()
        {
            using (var w = new Work(fixture))
            {
                new VeiculoRepository().SalvaVeiculo(new VeiculoBO { Placa = "ZZZ9Z99", IdUnidadeDaFederacao = 41, Tara = 8000, CapacidadeM3 = 45, IsAtivo = true });
                w.Db.SubmitChanges();
                var veiculo = new VeiculoRepository().ListaVeiculos().Single(v => v.Placa == "ZZZ9Z99");
                // The capacity of 45 comes back unchanged through ConsultaVeiculo, by the key that
                // the listing found.
                Assert.Equal(45, new VeiculoRepository().ConsultaVeiculo(veiculo.Id).CapacidadeM3);

                // The key -1 matches no vehicle, so the batch throws even though veiculo.Id is
                // valid.
                Assert.Throws<Exception>(() => new VeiculoRepository().ExcluiVeiculos(new[] { veiculo.Id, -1 }));
                new VeiculoRepository().ExcluiVeiculos(new[] { veiculo.Id });
                w.Db.SubmitChanges();
                // After a successful delete, ConsultaVeiculo gives null for the key rather than
                // throwing.
                Assert.Null(new VeiculoRepository().ConsultaVeiculo(veiculo.Id));
            }
        }

        /// <summary>
        /// Hour-meter readings are seeded out of date order, and a zeroing is saved between them.
        /// The history must come back sorted by date, with the zeroing as a 0 reading.
        /// </summary>
        [Fact]
        public void HistoricoDeHorimetroComLeiturasEmOrdem()
        {
            using (var w = new Work(fixture))
            {
                // Seed returns the entity, and its Id is used as the item key by every reading
                // below.
                var trator = w.Seed(new ItemDeImobilizadoEntity { Descricao = "Trator ZZ", CodigoDeFrota = "T-01", DataDeAquisicao = new DateTime(2020, 1, 1), Ativo = true });
                // A local helper that seeds one corrective maintenance on the tractor, carrying
                // the given date and meter value.
                void leitura(DateTime data, int valor) => w.Seed(new ManutencaoDeAtivoFixoEntity { Tipo = "Corretiva", IdItemDeImobilizado = trator.Id, DataReferencia = data, HorimetroOdometro = valor, IdAnoAgricola = 1 });
                // The March reading of 40 is seeded before the February reading of 1100, so the
                // expected order below can only come from sorting by date.
                leitura(new DateTime(2024, 3, 1), 40);
                leitura(new DateTime(2024, 2, 1), 1100);
                // The zeroing falls on 2024-02-15, between the two readings, and appears in the
                // history with value 0.
                new HistoricoDeHorimetroOdometroRepository().SalvaZeramentoDeHorimetroOdometro(trator.Id, new DateTime(2024, 2, 15));

                var historico = new HistoricoDeHorimetroOdometroRepository().ConsultaHistorico(trator.Id);
                Assert.Equal("T-01", historico.Item.CodigoDeFrota);
                // The expected order is 1100 on Feb 1 ("Manutenção"), then 0 on Feb 15
                // ("Zeramento"), then 40 on Mar 1 ("Manutenção"). Each reading's origin tells
                // maintenance readings from the zeroing.
                Assert.Equal(new[] { (1100m, "Manutenção"), (0m, "Zeramento"), (40m, "Manutenção") }, historico.Leituras.Select(l => (l.Valor, l.Origem)));
                // The key -1 is not an item, and ConsultaHistorico throws for it instead of
                // returning an empty history.
                Assert.Throws<Exception>(() => new HistoricoDeHorimetroOdometroRepository().ConsultaHistorico(-1));
            }
        }

        /// <summary>
        /// Two movements of type 2 on item 901 differ only in the agricultural year, the reference
        /// date and the value. The test looks each one up by year and by reference date.
        /// </summary>
        [Fact]
        public void MovimentoDoImobilizadoPorTipoItemEAno()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeImobilizado", 901);
                // The reference date is June 30 of 2023 + idAno, so idAno 1 gives 2024-06-30 and
                // idAno 2 gives 2025-06-30. DataDoMovimento is 2024-07-01 for both movements.
                MovimentoDeImobilizadoBO movimento(int idAno, decimal valor) => new MovimentoDeImobilizadoBO { IdTipo = 2, IdItem = 901, IdAnoAgricola = idAno, DataDeReferencia = new DateTime(2023 + idAno, 6, 30), DataDoMovimento = new DateTime(2024, 7, 1), Valor = valor };
                new MovimentoDeImobilizadoRepository().SalvaMovimentos(new[] { movimento(1, 1000), movimento(2, 900) });
                w.Db.SubmitChanges();

                // The lookup by type 2, item 901 and year 2 must pick the 900 movement.
                var segundo = new MovimentoDeImobilizadoRepository().ConsultaMovimento(2, 901, 2);
                Assert.Equal(900, segundo.Valor);
                // The date 2024-06-30 matches the year-1 movement's reference date, not the shared
                // DataDoMovimento, so the expected value is 1000.
                Assert.Equal(1000, new MovimentoDeImobilizadoRepository().ConsultaMovimento(2, 901, new DateTime(2024, 6, 30)).Valor);
                // A movement whose Id no row has, and whose other fields are empty, makes
                // SalvaMovimentos throw.
                Assert.Throws<Exception>(() => new MovimentoDeImobilizadoRepository().SalvaMovimentos(new[] { new MovimentoDeImobilizadoBO { Id = 999999 } }));
            }
        }

        /// <summary>
        /// The origin for client 901 is saved, read back, changed and saved again. The listing must
        /// then hold a single origin for 901, carrying the changed count.
        /// </summary>
        [Fact]
        public void OrigemDeIntegracaoIncluidaEAlterada()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 901);
                new OrigemDeIntegracaoRepository().SalvaOrigens(new[] { new OrigemDeIntegracaoBO { IdCliente = 901, NomeDoLinkedServer = "FROTAS_ZZ", NumeroDeTaxasAdm = 3 } });
                w.Db.SubmitChanges();
                // The origin is looked up by client rather than by key, and that object is saved
                // again below.
                var origem = new OrigemDeIntegracaoRepository().ConsultaOrigemRelacionadaAoCliente(901);
                origem.NumeroDeOrdensDeServico = 12;
                // The object read back is saved a second time. The Single on the listing expects
                // that to update the row, not add one.
                new OrigemDeIntegracaoRepository().SalvaOrigens(new[] { origem });
                w.Db.SubmitChanges();

                Assert.Equal(12, new OrigemDeIntegracaoRepository().ListaOrigens().Single(o => o.IdCliente == 901).NumeroDeOrdensDeServico);
                // An origin with an Id that no row has is refused with an exception.
                Assert.Throws<Exception>(() => new OrigemDeIntegracaoRepository().SalvaOrigens(new[] { new OrigemDeIntegracaoBO { Id = 999999 } }));
            }
        }

        /// <summary>
        /// Saves the fleet-integration parameters with one origin and reads them back through the
        /// reader. Settings left unset come back as false or null.
        /// </summary>
        [Fact]
        public void ParametrosDaIntegracaoDeFrotasSalvos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 901);
                var origem = new DataTransfer.DTO.ParametrosDeIntegracaoFrotasDTO.Origem { IdCliente = 901, NomeDoServidor = "ZZ" };
                try
                {
                    // Origens gets a list built from the one origin, whose Id is compared with the
                    // one read back below.
                    new ParametrosDeIntegracaoFrotasRepository().SalvaParametros(new DataTransfer.DTO.ParametrosDeIntegracaoFrotasDTO { EmailsANotificar = "frota@zz", IntervaloEntreLeituras = 15, LeituraAtiva = true, Origens = new[] { origem }.ToList() });
                    // The cache entry is removed, keyed by the connection's database name, before
                    // reading, so the reader's result reflects what SalvaParametros just wrote.
                    // The finally removes it again, so a cached copy holding this test's
                    // parameters does not outlive the test, even when an assertion fails.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var lidos = new DataAccess.Reader.ParametrosDeIntegracaoFrotasReader().ConsultaParametros();
                    // NotificacaoAtiva was never set and is expected false, and IdContaDeEmail is
                    // expected null.
                    Assert.Equal(("frota@zz", 15, true, false, null), (lidos.EmailsANotificar, lidos.IntervaloEntreLeituras, lidos.LeituraAtiva, lidos.NotificacaoAtiva, lidos.IdContaDeEmail));
                    // Saving writes the new origin key back into the DTO that was passed in, so
                    // origem.Id matches the origin read back.
                    Assert.Equal(origem.Id, lidos.Origens.Single().Id);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        /// <summary>
        /// Administration fees with sequences 7 and 8 are inserted for client 901. The listing must
        /// return both and raise the origin's counter from 6 to 8, the highest sequence it read.
        /// </summary>
        [Fact]
        public void TaxasDeAdministracaoDoClienteAtualizamASequenciaDaOrigem()
        {
            using (var w = new Work(fixture))
            {
                // ExecuteCommand turns {0} and {1} into command parameters. The same sequence
                // number fills both Sequencia and SequenciaRegistro, and the month of reference is
                // fixed at 2024-06.
                void taxa(int sequencia) => w.Db.ExecuteCommand("INSERT INTO view_frotas_integracao_taxa_de_administracao (IdCliente, MesDeReferencia, DataDeFaturamento, ValorTotal, Sequencia, SequenciaRegistro) VALUES (901, '2024-06', {0}, 300, {1}, {1})", new DateTime(2024, 6, 30), sequencia);
                taxa(7);
                taxa(8);
                // The origin is never saved. Its counter of 6 is below both inserted sequences, so
                // ListaTaxas returns both of them.
                var origem = new OrigemDeIntegracaoBO { IdCliente = 901, NumeroDeTaxasAdm = 6 };

                var taxas = new TaxaDeAdministracaoFrotasRepository().ListaTaxas(origem);
                Assert.Equal(2, taxas.Count);
                // ListaTaxas changes the origin it was given in place, and the counter ends at 8.
                Assert.Equal(8, origem.NumeroDeTaxasAdm);
                new TaxaDeAdministracaoFrotasRepository().IncluiTaxas(taxas);
                w.Db.SubmitChanges();
                // IncluiTaxas plus SubmitChanges stores both listed fees, giving two rows for
                // 2024-06.
                Assert.Equal(2, w.Db.GetTable<TaxaDeAdministracaoFrotasEntity>().Count(t => t.MesDeReferencia == "2024-06"));
                var oitava = w.Db.GetTable<TaxaDeAdministracaoFrotasEntity>().Single(t => t.MesDeReferencia == "2024-06" && t.Sequencia == 8).Id;
                // The fee with Sequencia 8 returns through ConsultaTaxa with SequenciaRegistro 8,
                // which is the value inserted into both columns.
                Assert.Equal(8, new TaxaDeAdministracaoFrotasRepository().ConsultaTaxa(oitava).SequenciaRegistro);
            }
        }

        /// <summary>
        /// Follows the same save, find, consult and delete pattern as the vehicle test, for vehicle
        /// owners found by name.
        /// </summary>
        [Fact]
        public void ProprietariosDeVeiculosExcluidosSoSeTodosExistem()
        {
            using (var w = new Work(fixture))
            {
                new ProprietarioDeVeiculoRepository().SalvaProprietario(new ProprietarioDeVeiculoBO { Nome = "Transportes ZZ", Cnpj = "11222333000144", IdUnidadeDaFederacao = 41, IsAtivo = true, Rntrc = "12345678" });
                w.Db.SubmitChanges();
                var proprietario = new ProprietarioDeVeiculoRepository().ListaProprietarios().Single(p => p.Nome == "Transportes ZZ");
                // The Rntrc is read back unchanged through ConsultaProprietario.
                Assert.Equal("12345678", new ProprietarioDeVeiculoRepository().ConsultaProprietario(proprietario.Id).Rntrc);

                // The presence of -1 is enough to make the whole batch throw.
                Assert.Throws<Exception>(() => new ProprietarioDeVeiculoRepository().ExcluiProprietarios(new[] { proprietario.Id, -1 }));
                new ProprietarioDeVeiculoRepository().ExcluiProprietarios(new[] { proprietario.Id });
                w.Db.SubmitChanges();
                // Once the owner is deleted, ConsultaProprietario returns null.
                Assert.Null(new ProprietarioDeVeiculoRepository().ConsultaProprietario(proprietario.Id));
            }
        }

        /// <summary>
        /// Two scheduled maintenances are saved in one call, at 500 and 750 hours. ConsultaUltimoId
        /// must give the key of the 750 one, the second in the sequence.
        /// </summary>
        [Fact]
        public void ManutencoesAgendadasExcluidasSoSeTodasExistem()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeImobilizado", 901);
                // SalvaManutencoes accepts a lazy Select over the two hour-meter values.
                new ManutencaoAgendadaRepository().SalvaManutencoes(new[] { 500, 750 }.Select(h => new ManutencaoAgendadaBO { IdItemDeImobilizado = 901, IdTipoDeManutencao = 1, TipoDeCiclo = "Horas", HorimetroPrevisto = h }));
                w.Db.SubmitChanges();
                var ultimo = new ManutencaoAgendadaRepository().ConsultaUltimoId();
                Assert.Equal(750, new ManutencaoAgendadaRepository().ConsultaManutencao(ultimo).HorimetroPrevisto);

                // The batch holding -1 throws, and the valid delete on the next line then removes
                // the row.
                Assert.Throws<Exception>(() => new ManutencaoAgendadaRepository().ExcluiManutencoes(new[] { ultimo, -1 }));
                new ManutencaoAgendadaRepository().ExcluiManutencoes(new[] { ultimo });
                w.Db.SubmitChanges();
                Assert.Null(new ManutencaoAgendadaRepository().ConsultaManutencao(ultimo));
            }
        }

        /// <summary>
        /// Saves a maintenance together with one line item and reads both back by the key that the
        /// save put on the business object.
        /// </summary>
        [Fact]
        public void ManutencaoDeAtivoComOsItens()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeImobilizado", 901);
                var manutencao = new ManutencaoDeAtivoFixoBO { IdItemDeImobilizado = 901, IdAnoAgricola = 1, DataReferencia = new DateTime(2024, 8, 1), Tipo = "Corretiva", HorimetroOdometro = 1500 };
                // Itens is already created by the business object, so Add needs no new list.
                manutencao.Itens.Add(new ManutencaoDeAtivoFixoBO.Item { Descricao = "Filtro", Quantidade = 2, Unidade = "UN", Valor = 90 });
                new ManutencaoDeAtivoFixoRepository().SalvaManutencao(manutencao);
                w.Db.SubmitChanges();

                // manutencao.Id holds the key after SalvaManutencao and SubmitChanges.
                var lida = new ManutencaoDeAtivoFixoRepository().ConsultaManutencao(manutencao.Id);
                Assert.Equal(1500, lida.HorimetroOdometro);
                Assert.Equal("Filtro", lida.Itens.Single().Descricao);
                // A batch made only of the missing key -1 throws.
                Assert.Throws<Exception>(() => new ManutencaoDeAtivoFixoRepository().ExcluiManutencoes(new[] { -1 }));
            }
        }

        /// <summary>
        /// An owned fixed-asset item gets three readings. The item must appear among the owned
        /// items of inscription 901, its last reading must be the one with the latest date, and its
        /// service life must be stored.
        /// </summary>
        [Fact]
        public void ItensDeImobilizadoAtivosComComponentesEVidaUtil()
        {
            using (var w = new Work(fixture))
            {
                var trator = new ItemDeImobilizadoBO { Descricao = "Trator ZZ", IdEmpresa = 1, IdCategoria = 1, DataDeAquisicao = new DateTime(2020, 1, 1), Ativo = true, RelacaoDePosse = "Próprio", IdInscricaoEstadual = 901 };
                new ItemDeImobilizadoRepository().Salva(trator);
                w.Db.SubmitChanges();
                // The key is read from the table by the description, which is unique to this test.
                var id = w.Db.GetTable<ItemDeImobilizadoEntity>().Where(i => i.Descricao == "Trator ZZ").Select(i => i.Id).Single();
                // The readings fall on May 1 (5000), May 5 (1235) and May 3 (900), so the highest
                // value, the latest date and the last seeded reading are three different readings.
                foreach (var (dia, valor) in new[] { (1, 5000), (5, 1235), (3, 900) })
                    w.Seed(new ManutencaoDeAtivoFixoEntity { Tipo = "Corretiva", IdItemDeImobilizado = id, DataReferencia = new DateTime(2024, 5, dia), HorimetroOdometro = valor, IdAnoAgricola = 1 });

                Assert.Contains(new ItemDeImobilizadoRepository().ListaItensProprios(901), i => i.Id == id);
                // 1235 is the May 5 reading, the latest by date. It is neither the largest value
                // (5000) nor the last one seeded (900).
                Assert.Equal(1235, new ItemDeImobilizadoRepository().ConsultaUltimaLeituraDeHorimetroOdometro(id));
                // Sets a service life of 10 for each key in the array, here the single tractor.
                new ItemDeImobilizadoRepository().SalvaVidaUtil(new[] { id }, 10);
                Assert.Equal(10, new ItemDeImobilizadoRepository().Consulta(id).VidaUtil);
            }
        }

        /// <summary>
        /// A new item with one new component in Componentes is saved in a single call. It must come
        /// back under its own key with exactly that component.
        /// </summary>
        [Fact]
        public void ItemDeImobilizadoNovoComComponenteFicaComSuaChaveEOComponente()
        {
            using (var w = new Work(fixture))
            {
                var colheitadeira = new ItemDeImobilizadoBO { Descricao = "Colheitadeira ZZ", IdEmpresa = 1, IdCategoria = 1, DataDeAquisicao = new DateTime(2021, 1, 1), Ativo = true };
                colheitadeira.Componentes.Add(new ItemDeImobilizadoBO { Descricao = "Plataforma ZZ", IdEmpresa = 1, IdCategoria = 1, DataDeAquisicao = new DateTime(2021, 1, 1), Ativo = true });
                new ItemDeImobilizadoRepository().Salva(colheitadeira);
                w.Db.SubmitChanges();

                // colheitadeira.Id holds the key after the save, and Consulta loads the components
                // along with the item.
                var lida = new ItemDeImobilizadoRepository().Consulta(colheitadeira.Id);
                Assert.Equal("Colheitadeira ZZ", lida.Descricao);
                Assert.Equal("Plataforma ZZ", Assert.Single(lida.Componentes).Descricao);
            }
        }
    }
}
