/*
 * Checks that LCDPRReader turns one producer's bank movements into the cash-book entries for a
 * year, with a running balance, a summary per month, the rural property it works with its partner,
 * and the company's own record. The test seeds state, municipality, producer, partner company,
 * head-office address, farm and the two 50% explorations first, because each movement and the
 * property block refer to them. Movements go through local helpers that open a new current account
 * per entry. The database-named cache is cleared after seeding and again in the finally block, so
 * cached data from before or during the test is not carried past it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N for the rural producer's cash book (LCDPR): entries, running balance, monthly summary, properties and company.</summary>
    [Collection("Database")]
    public class LivroCaixaDoProdutorTests
    {
        private readonly DatabaseFixture fixture;

        public LivroCaixaDoProdutorTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LCDPRSomaOsLancamentosCalculaSaldosEResumoMensal()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "QL", Nome = "Estado QL" });
                    var municipio = w.Seed(new MunicipioEntity { Nome = "Vila QL", CodigoIBGE = "9990002", IdEstado = uf.Id });
                    var produtor = w.Seed(new EmpresaEntity { Nome = "Produtor QL", RazaoSocial = "João QL", CnpjCpf = "123.456.789-01", Ativa = true, Email = "joao@ql" });
                    var parceira = w.Seed(new EmpresaEntity { Nome = "Parceira QL", RazaoSocial = "Parceira QL Ltda", CnpjCpf = "11.222.333/0001-44", Ativa = true });
                    w.Seed(new EnderecoDeEmpresaEntity { IdEmpresa = produtor.Id, Logradouro = "Rua QL", Numero = "5", Cep = "85.000-000", IdMunicipio = municipio.Id, IsSede = true });
                    var fazenda = w.Seed(new ImovelRuralEntity { Nome = "Fazenda QL", Nirf = "1.234.567-8", Cep = "85001-000", IdMunicipio = municipio.Id, IsHabilitadoParaLancamentos = true });
                    w.Seed(new ExploracaoDeImovelRuralEntity { IdImovel = fazenda.Id, IdEmpresa = produtor.Id, DataInicial = new DateTime(2023, 1, 1), CodigoDoTipoDeExploracao = 2, PercentagemDeParticipacao = 50m });
                    w.Seed(new ExploracaoDeImovelRuralEntity { IdImovel = fazenda.Id, IdEmpresa = parceira.Id, DataInicial = new DateTime(2023, 1, 1), CodigoDoTipoDeExploracao = 2, PercentagemDeParticipacao = 50m });
                    var comprador = w.Seed(new ClienteFornecedorEntity { Nome = "Comprador QL", Cnpj = "99.888.777/0001-66", Juridica = true, IsCliente = true, Ativo = true }).Id;
                    var semDocumento = w.Seed(new ClienteFornecedorEntity { Nome = "Avulso QL", Cpf = "000.000.000-00", IsFornecedor = true, Ativo = true }).Id;
                    // Builds one credit of the given value on account 1, tied to the farm; an
                    // idClifor of 0 means the default buyer, so only the loose entry passes
                    // another client.
                    Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida partida(decimal valor, int idClifor = 0) { var p = Lancamentos.Credito(1, valor); p.IdImovelRural = fazenda.Id; p.IdClienteFornecedor = idClifor == 0 ? comprador : idClifor; return p; }
                    // Opens a fresh current account for the given company and records one movement
                    // of the given nature and date holding the partidas, returning the movement's
                    // Id so the entries can be matched by it.
                    int lancamento(EmpresaEntity e, DateTime data, string natureza, params Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida[] partidas) =>
                        w.Movimenta(w.Seed(new ContaCorrenteEntity { IdEmpresa = e.Id, Nome = "Banco QL", IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" }), natureza, data, partidas).Id;
                    // Two partidas of 600 and 400 make one January entry of 1000, the first
                    // balance.
                    var janeiro = lancamento(produtor, new DateTime(2024, 1, 10), "ENTRADA", partida(600m), partida(400m));
                    var avulso = lancamento(produtor, new DateTime(2024, 1, 20), "SAIDA", partida(300m, semDocumento));
                    var marco = lancamento(produtor, new DateTime(2024, 3, 5), "SAIDA", partida(200m));
                    // The partner's entry and the 2025 entry are control rows: one belongs to
                    // another company, the other falls outside the 2024 period, so neither may
                    // appear in the book.
                    lancamento(parceira, new DateTime(2024, 2, 5), "ENTRADA", partida(999m));
                    lancamento(produtor, new DateTime(2025, 1, 5), "ENTRADA", partida(50m));
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    // The filter names only the producer and the calendar year 2024.
                    var livro = new LCDPRReader().Consulta(new FiltroDoLCDPRDTO { IdsEmpresas = new List<int> { produtor.Id }, Periodo = new PeriodoDTO(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)) });

                    Assert.Equal(new int?[] { janeiro, avulso, marco }, livro.Itens.Select(i => i.IdMovimentacaoFinanceira));
                    // The buyer's CNPJ comes back with its punctuation removed.
                    Assert.Equal("99888777000166", livro.Itens[0].CnpjCpfDoClienteFornecedor);
                    // Running balance traced: entry of 1000 gives 1000, the SAIDA of 300 gives
                    // 700, the SAIDA of 200 gives 500.
                    Assert.Equal(new[] { 1000m, 700m, 500m }, livro.Itens.Select(i => i.Saldo));
                    Assert.Equal("12345678901", livro.Itens[1].CnpjCpfDoClienteFornecedor); // a blank document takes the company's
                    // February has no entry of the producer yet still gets a summary row.
                    Assert.Equal(new[] { 1, 2, 3 }, livro.ResumosDosMeses.Select(r => r.Mes));
                    // February repeats January's closing 700, then March falls to 500 after the
                    // 200 outflow.
                    Assert.Equal(new[] { 700m, 700m, 500m }, livro.ResumosDosMeses.Select(r => r.Saldo));
                    Assert.Equal(300m, livro.ResumosDosMeses[0].ValorSaida);

                    // Only the one farm is listed, with the state's abbreviation and its CEP in
                    // digits only.
                    var imovel = Assert.Single(livro.ImoveisRurais);
                    Assert.Equal("QL", imovel.SiglaDoEstado);
                    Assert.Equal("85001000", imovel.Cep);
                    Assert.Equal(50m, imovel.PercentagemDeParticipacao);
                    // The partner exploring the same farm is the single counterpart, a legal
                    // entity shown by its CNPJ in digits.
                    var contraparte = Assert.Single(imovel.Contrapartes);
                    Assert.Equal("JURIDICA", contraparte.Natureza);
                    Assert.Equal("11222333000144", contraparte.CnpjCpfDaEmpresa);

                    var empresa = Assert.Single(livro.Empresas);
                    Assert.Equal("12345678901", empresa.CnpjCpf);
                    Assert.Equal("QL", empresa.Endereco.SiglaDoEstado);
                    Assert.Equal("9990002", empresa.Endereco.CodigoIbgeDoMunicipio);
                    Assert.Equal("85000000", empresa.Endereco.Cep);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
