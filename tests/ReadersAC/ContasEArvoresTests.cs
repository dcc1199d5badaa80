using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C whose blockers were mappings and constants: asset categories, the tree of grain-sale contracts, current accounts.</summary>
    [Collection("Database")]
    public class ContasEArvoresTests
    {
        private readonly DatabaseFixture fixture;

        public ContasEArvoresTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        private static EmpresaEntity Empresa(Work w)
        {
            var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Contas", Ativa = true });
            CacheProvider.RemoveCache(w.Db.Connection.Database);
            return empresa;
        }

        [Fact]
        public void ArvoreDeContratosDeVendaDeGraosSoDeVendaDasEmpresasPermitidas()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = Empresa(w);
                    var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "ZZ 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true });
                    var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "ZZ Soja", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                    var trading = w.Seed(new ClienteEntity { Nome = "ZZ Trading" });
                    var cerealista = w.Seed(new ClienteEntity { Nome = "ZZ Cerealista" });
                    Action<string, int, int, int> contrato = (numero, cliente, tipo, quantidade) => w.Seed(new ContratoEntity
                    {
                        NumeroContrato = numero, IdEmpresa = empresa.Id, IdAnoAgricola = ano.Id, IdItemDeEstoque = soja.Id, IdCliente = cliente, IdTipoDeContrato = tipo, Quantidade = quantidade
                    });
                    contrato("V1", trading.Id, Domain.Constants.Tipo.Contrato.VendaDeGraos, 1000);
                    contrato("V2", trading.Id, Domain.Constants.Tipo.Contrato.VendaDeGraos, 500);
                    contrato("V3", cerealista.Id, Domain.Constants.Tipo.Contrato.VendaDeGraos, 300);
                    contrato("X1", trading.Id, Domain.Constants.Tipo.Contrato.VendaDeGraos + 1, 999);
                    w.Seed(new ContratoEntity { NumeroContrato = "O1", IdEmpresa = 999999, IdAnoAgricola = ano.Id, IdItemDeEstoque = soja.Id, IdCliente = trading.Id, IdTipoDeContrato = Domain.Constants.Tipo.Contrato.VendaDeGraos, Quantidade = 7 });

                    var noAno = new ArvoreDeContratosDeVendaDeGraosReader().ConsultaArvore().AnosAgricolas.Single(a => a.IdAnoAgricola == ano.Id);
                    Assert.Equal("ZZ 23/24", noAno.Nome);
                    var item = Assert.Single(noAno.ItensDeEstoque);
                    Assert.Equal("ZZ Soja", item.Nome);
                    var clientes = item.Clientes.ToDictionary(c => c.Nome);
                    Assert.Equal(new[] { "V1", "V2" }, clientes["ZZ Trading"].Contratos.Select(c => c.Numero).OrderBy(n => n));
                    Assert.Equal(1500, clientes["ZZ Trading"].Contratos.Sum(c => c.QuantidadeNegociada));
                    Assert.Equal(300, Assert.Single(clientes["ZZ Cerealista"].Contratos).QuantidadeNegociada);
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void ContasCorrentesPermitidasAoUsuarioComSeusAutorizados()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = Empresa(w);
                    Func<string, string, bool, ContaCorrenteEntity> conta = (nome, situacao, cobranca) => w.Seed(new ContaCorrenteEntity
                    {
                        IdEmpresa = empresa.Id, Nome = nome, IdBanco = 1, TipoDeConta = "BANCO CONTA MOVIMENTO", Situacao = situacao, PossuiCobranca = cobranca, Numero = "1", CodigoAgencia = "1"
                    });
                    var cobranca = conta("ZZ Cobranca", "ATIVA", true);
                    var inativa = conta("ZZ Inativa", "INATIVA", true);
                    var semCobranca = conta("ZZ Movimento", "ATIVA", false);
                    var alheia = conta("ZZ Alheia", "ATIVA", true);
                    foreach (var c in new[] { cobranca, inativa, semCobranca })
                        w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = c.Id, IdUsuario = w.Db.IdUsuario });

                    var reader = new ContaCorrenteReader();
                    var permitidas = reader.ListaContasPermitidas().Where(c => c.IdEmpresa == empresa.Id).ToList();
                    Assert.Equal(new[] { "ZZ Cobranca", "ZZ Inativa", "ZZ Movimento" }, permitidas.Select(c => c.Nome));
                    Assert.All(permitidas, c => Assert.Equal(new[] { w.Db.IdUsuario }, c.IdsUsuariosAutorizados));
                    Assert.Equal(new[] { "ZZ Cobranca", "ZZ Movimento" }, reader.ListaContasBancariasAtivas().Where(c => c.IdEmpresa == empresa.Id).Select(c => c.Nome).OrderBy(n => n));
                    w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = DateTime.Now, IdUsuario = w.Db.IdUsuario }); // no grant of option 1053: only the permitted accounts
                    Assert.Equal(new[] { "ZZ Cobranca" }, reader.ListaContasComContratoDeCobranca(empresa.Id).Select(c => c.Nome));
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
