/*
 * Saves fleet service orders through OrdemDeServicoFrotasRepository for two customers and one
 * registered supplier. OrdensDeServicosFrotasReader.ListaOrdens is then checked with a filter on
 * customer, entry period and pendency, and for the exceptions on a filter that is too broad or has
 * the OS number alone. The cached customer/supplier list is cleared before the reads and again at
 * the end. SalvaOrdem builds each order, one budget per unregistered CNPJ, and is internal static
 * so other tests can use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Compras;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over the fleet workshop's service orders (DORNEVO).</summary>
    [Collection("Database")]
    public class OrdensDeServicosFrotasTests
    {
        private readonly DatabaseFixture fixture;

        public OrdensDeServicosFrotasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void OrdensDoClienteNoPeriodoComPendenciasENomesDoFornecedor()
        {
            using (var w = new Work(fixture))
            {
                var prefeitura = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Prefeitura", NomeFantasia = "OZ Pref", IsCliente = true, Ativo = true });
                var outro = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Outro", NomeFantasia = "OZ Outro", IsCliente = true, Ativo = true });
                var oficina = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Oficina Ltda", NomeFantasia = "OZ Oficina", Cnpj = "33333333000133", IsFornecedor = true, Ativo = true });
                // Each pendency becomes one unregistered CNPJ, "9900000000000" followed by its
                // index, and the day becomes DataDeFaturamento in May 2024.
                void ordem(int os, int dia, int cliente, int pendencias) => SalvaOrdem(w, cliente, os, new DateTime(2024, 5, dia), oficina.Id, Enumerable.Range(1, pendencias).Select(i => "9900000000000" + i).ToArray());
                // OS 31 (20 May, 2 pendencies) and OS 30 (10 May) match the filter. OS 29 belongs
                // to another customer, and OS 28 (28 May) falls after the period end of 25 May.
                ordem(31, 20, prefeitura.Id, 2);
                ordem(30, 10, prefeitura.Id, 0);
                ordem(29, 12, outro.Id, 1);
                ordem(28, 28, prefeitura.Id, 0);
                // Fetches the cache object for this database so that its customer/supplier list
                // can be cleared here and at the end.
                var caches = CacheProvider.RecuperaCache(w.Db.Connection.Database);
                caches.ClientesFornecedores = null; // the cache reloads with the seeded customers and supplier
                // The two flags pick which pendency states pass: both true keeps every order, and
                // one true keeps only that kind.
                FiltroDeOrdensDeServicosFrotasDTO filtro(bool com, bool sem) => new FiltroDeOrdensDeServicosFrotasDTO
                {
                    IsFiltrarClientes = true, IdsClientes = new List<int> { prefeitura.Id }, IsFiltrarDataDeEntrada = true, PeriodoDeEntrada = new PeriodoDTO(new DateTime(2024, 5, 1), new DateTime(2024, 5, 25)),
                    IsFiltrarPendencias = true, IsConsiderarOrdensComPendencias = com, IsConsiderarOrdensSemPendencias = sem
                };

                var todas = new OrdensDeServicosFrotasReader().ListaOrdens(filtro(true, true)).Ordens;
                // OS 31 was saved first, but the result is expected in ascending OS number.
                Assert.Equal(new[] { 30, 31 }, todas.Select(o => o.NumeroDaOS));
                Assert.Equal(new[] { 0, 2 }, todas.Select(o => o.NumeroDePendencias));
                Assert.Equal("OZ Pref", todas[0].NomeFantasiaDoCliente);
                Assert.Equal("OZ Oficina Ltda", todas[1].NomeDoFornecedor);
                Assert.Equal("33333333000133", todas[1].CnpjDoFornecedor);
                // Each order nets 100 in parts plus 50 in services, and the two matching orders
                // give 300.
                Assert.Equal(300m, todas.Sum(o => o.ValorLiquidoOSPecas + o.ValorLiquidoOSServicos));
                Assert.Equal(new[] { 31 }, new OrdensDeServicosFrotasReader().ListaOrdens(filtro(true, false)).Ordens.Select(o => o.NumeroDaOS));
                Assert.Equal(new[] { 30 }, new OrdensDeServicosFrotasReader().ListaOrdens(filtro(false, true)).Ordens.Select(o => o.NumeroDaOS));
                // Clears the cached list again before the work ends, so it is not left holding
                // this test's customers.
                caches.ClientesFornecedores = null;
            }
        }

        /// <summary>Saves a fleet service order of R$ 150 (100 in parts) through its repository: a first budget from the supplier, then one budget
        /// per CNPJ of an unregistered supplier (each a pendency).</summary>
        internal static OrdemDeServicoFrotasBO SalvaOrdem(Work w, int cliente, int os, DateTime data, int? fornecedor, params string[] cnpjsNaoCadastrados)
        {
            // The total of 150 is 100 in parts plus 50 in services, and each order gets a new Uid.
            var ordem = new OrdemDeServicoFrotasBO { Uid = Guid.NewGuid(), IdCliente = cliente, NumeroDaOS = os, DataDeFaturamento = data, SituacaoOS = "Fechada", ValorDasPecas = 100, ValorDosServicos = 50, ValorTotal = 150 };
            // Budget 1 always points at the given supplier id, which may be null.
            ordem.Orcamentos.Add(new OrdemDeServicoFrotasBO.Orcamento { IdFornecedor = fornecedor, NumeroDaOS = os, NumeroDoOrcamento = 1, ValorTotal = 150 });
            // Budgets for unregistered CNPJs are numbered from 2 with Sequencia from 1. For two
            // CNPJs that gives budgets 2 and 3, with sequences 1 and 2.
            ordem.Orcamentos.AddRange(cnpjsNaoCadastrados.Select((cnpj, i) => new OrdemDeServicoFrotasBO.Orcamento { CnpjDoFornecedor = cnpj, NumeroDaOS = os, NumeroDoOrcamento = 2 + i, Sequencia = 1 + i }));
            // The repository saves the order, and the work's context is submitted afterwards.
            new OrdemDeServicoFrotasRepository().SalvaOrdem(ordem);
            w.Db.SubmitChanges();
            return ordem;
        }

        [Fact]
        public void FiltroAmploOuSoPeloNumeroDaOSERecusado()
        {
            using (var w = new Work(fixture))
            {
                // A three-month entry period with no other filter is expected to throw a plain
                // Exception whose message contains "muito ampla".
                var amplo = new FiltroDeOrdensDeServicosFrotasDTO { IsFiltrarDataDeEntrada = true, PeriodoDeEntrada = new PeriodoDTO(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31)) };
                Assert.Contains("muito ampla", Assert.Throws<Exception>(() => new OrdensDeServicosFrotasReader().ListaOrdens(amplo)).Message);
                // Filtering by OS number with only the pendency flag is expected to throw, asking
                // for an additional filter.
                var soNumero = new FiltroDeOrdensDeServicosFrotasDTO { IsConsiderarOrdensComPendencias = true, IsFiltrarNumeroDaOS = true, NumeroDaOS = 31 };
                Assert.Contains("informe adicionalmente", Assert.Throws<Exception>(() => new OrdensDeServicosFrotasReader().ListaOrdens(soNumero)).Message);
            }
        }
    }
}
