/*
 * Checks the outgoing invoice repository and a few related supplier-invoice and transport-document
 * operations. The main test saves one note with items, a crop of origin, a duplicata, a volume, an
 * event and a referenced note, and then attaches two fatura items. It then reads the note back,
 * checks that the new keys reached every child row, and checks the receivable built from the
 * duplicata. It saves the note again with fewer children and finally deletes it. The other tests
 * trace the amount that VinculaContaAPagar integrates, the removal of the notes that a purchase
 * note references, and a transport document read with an empty accounting classification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Outgoing invoices: a note with its items, origin crops, duplicatas and the faturas that bill it.</summary>
    [Collection("Database")]
    public class NotaFiscalDeSaidaTests
    {
        /// <summary>
        /// The fixture that xUnit injects for the "Database" collection, kept for each test's Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// xUnit creates one instance for each test and passes the collection's fixture in.
        /// </summary>
        public NotaFiscalDeSaidaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Covers a full round trip of a note. Zero codes come back as null, repeated faturas
        /// collapse, and keys spread to the children. Resaving drops the children that were
        /// removed, and deleting removes every dependent table.
        /// </summary>
        [Fact]
        public void NotaSalvaComItensEDuplicatasVoltaComAsChavesEAsFaturas()
        {
            using (var w = new Work(fixture))
            {
                // Pais takes name and key pairs, and fatura 777 is the one both seeded fatura
                // items point at.
                w.Pais("ClienteFornecedor", 0, "Empresa", 0, "Fatura", 777);
                var lavoura = new NotaFiscalDeSaidaBO.LavouraDeOrigem { IdLavoura = 8, Percentagem = 100, Quantidade = 10 };
                // CfopSaida 0 on this item is expected to come back as null, while its credit
                // coding with account 41 comes back intact.
                var item = new NotaFiscalDeSaidaBO.Item { CfopSaida = 0, IdItem = 4, Quantidade = 10, ValorUnitario = 12, ValorTotal = 120, ValorLiquido = 120, CodificacaoDoCredito = new CodificacaoContabilBO { IdContaContabil = 41, IdCentroDeCusto = 2 }, LavourasDeOrigem = new List<NotaFiscalDeSaidaBO.LavouraDeOrigem> { lavoura } };
                // The debit coding has account 0, and the whole coding is expected to read back as
                // null.
                var semConta = new NotaFiscalDeSaidaBO.Item { CfopSaida = 5101, IdItem = 5, Quantidade = 1, ValorTotal = 30, ValorLiquido = 30, CodificacaoDoDebito = new CodificacaoContabilBO { IdContaContabil = 0 } };
                var duplicata = new NotaFiscalDeSaidaBO.Duplicata { NumeroParcela = "1", DataVencimento = new DateTime(2024, 4, 10), ValorPrincipal = 150 };
                var nota = new NotaFiscalDeSaidaBO
                {
                    Tipo = TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura, NumeroNotaFiscal = "123", SerieNotaFiscal = "1 ", DataDeEmissao = new DateTime(2024, 3, 10, 14, 30, 0), DataDeSaida = new DateTime(2024, 3, 10),
                    IdCliente = 7, IdEmpresa = 3, IdAnoAgricola = 5, IdInscricaoEstadual = 9031, IdNaturezaDeOperacao = 1, SituacaoNFe = "Autorizada", Observacoes = "Venda de soja", ValorTotalDosProdutos = 150, ValorLiquido = 150,
                    Itens = { item, semConta }, Duplicatas = { duplicata }, Volumes = { new NotaFiscalDeSaidaBO.Volume { Especie = "Granel", PesoLiquido = 600 } },
                    Eventos = { new NotaFiscalDeSaidaBO.Evento { NomeEvento = "Autorização", DataEHora = new DateTime(2024, 3, 10) } }, NotasReferenciadas = { new NotaFiscalDeSaidaBO.NotaReferenciada { ChaveDeAcesso = "41240311222333000181550010000001231000001234" } }
                };
                var repositorio = new NotaFiscalDeSaidaRepository();
                repositorio.Salva(nota);
                w.Db.SubmitChanges();
                // Two identical fatura items point at the same note, and IdsFaturas must still
                // list 777 only once.
                w.Seed(new ItemDeFaturaEntity { IdFatura = 777, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = nota.Id });
                w.Seed(new ItemDeFaturaEntity { IdFatura = 777, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = nota.Id });

                var lida = new NotaFiscalDeSaidaRepository().Consulta(nota.Id);
                // Same checks reference identity, so the value object read back must be the same
                // static instance.
                Assert.Same(TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura, lida.Tipo);
                Assert.Equal(new[] { 777 }, lida.IdsFaturas);
                // The items come back in their saved order, under the keys that Salva wrote into
                // the item objects.
                Assert.Equal(new[] { item.Id, semConta.Id }, lida.Itens.Select(i => i.Id));
                Assert.All(lida.Itens, i => Assert.Equal(nota.Id, i.IdNota));
                Assert.Null(lida.Itens[0].CfopSaida);
                Assert.Equal(41, lida.Itens[0].CodificacaoDoCredito.IdContaContabil);
                Assert.Null(lida.Itens[1].CodificacaoDoDebito);
                // The crop of origin carries the new key of its own item.
                Assert.Equal(item.Id, lida.Itens[0].LavourasDeOrigem.Single().IdItemDeNota);
                Assert.Equal(nota.Id, lida.Volumes.Single().IdNota);
                var conta = w.Db.GetTable<ContaAReceber>().Where(c => c.IdOrigem == nota.Id).ToList().Single();
                // A single receivable comes from the single duplicata. The number is formed as 123
                // plus "/" plus the trimmed series, with origin "NF Saída", the date part of the
                // emission and the principal of 150. The duplicata keeps the receivable's key.
                Assert.Equal(new object[] { duplicata.IdContaAReceber, "NF Saída", "123/1", new DateTime(2024, 3, 10), 150m }, new object[] { conta.Id, conta.Origem, conta.NumeroDocumento, conta.DataEmissao, conta.ValorPrincipal });
                Assert.Equal(duplicata.IdContaAReceber, lida.Duplicatas.Single().IdContaAReceber);

                // Lista filters by inscription 9031, by the March date range and by situation
                // "Autorizada", and fills IdsFaturas just as Consulta does.
                var doPeriodo = repositorio.Lista(9031, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), new[] { "Autorizada" }).Single();
                Assert.Equal(new[] { 777 }, doPeriodo.IdsFaturas);

                // re-saved without its second item and its duplicata: both go away
                lida.Itens.RemoveAt(1);
                // Saving the note read back, with one item and no duplicatas, must delete the
                // missing item row and the receivable.
                lida.Duplicatas.Clear();
                repositorio.Salva(lida);
                w.Db.SubmitChanges();
                Assert.Equal(new[] { item.Id }, w.Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>().Where(i => i.IdNota == nota.Id).Select(i => i.Id));
                Assert.False(w.Db.GetTable<ContaAReceber>().Any(c => c.Origem == "NF Saída" && c.IdOrigem == nota.Id));

                // deleted: its items, their origin crops, its volumes, events and referenced notes go
                Assert.Equal((1, 1), (lida.Eventos.Count, lida.NotasReferenciadas.Count));
                repositorio.Exclui(nota.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<EventoNotaFiscalDeSaidaEntity>().Any(e => e.IdNota == nota.Id) || w.Db.GetTable<NotaFiscalDeSaidaReferenciadaEntity>().Any(n => n.IdNota == nota.Id));
                Assert.False(w.Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>().Any(i => i.IdNota == nota.Id) || w.Db.GetTable<VolumeDeNotaFiscalDeSaidaEntity>().Any(v => v.IdNota == nota.Id));
                // The crops of origin hang off the item, not the note, so they are checked by the
                // item key.
                Assert.False(w.Db.GetTable<LavouraDeOrigemDeNotaFiscalDeSaidaEntity>().Any(l => l.IdItemDeNota == item.Id));
            }
        }

        /// <summary>
        /// Traces the amount that VinculaContaAPagar integrates. The note has 1000 net minus 100 of
        /// retentions minus 200 already integrated, leaving 700, and the account still has 800 to
        /// integrate. So 700 is integrated: the note's integrated total becomes 900, the account's
        /// balance drops to 100 and the note has 0 left.
        /// </summary>
        [Fact]
        public void NotaDeFornecedorIntegraSoOSaldoLiquidoDasRetencoes()
        {
            using (var w = new Work(fixture))
            {
                var nota = new DataTransfer.DTO.NotaFiscalDeFornecedorDTO { Id = 61, ValorLiquido = 1000, ValorTotalDasRetencoes = 100, ValorIntegrado = 200 };
                var conta = new ContaAPagar { Id = 62, ValorPrincipal = 900, SaldoAIntegrar = 800, DataVencimento = new DateTime(2024, 4, 1) };
                new NotaFiscalDeFornecedorRepository().VinculaContaAPagar(new[] { nota }, conta, Guid.NewGuid());

                var integracao = w.Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>().Where(i => i.IdNotaFiscal == 61).ToList().Single();
                // The inferred array type is decimal, so IdObjeto is compared as 62m.
                // ValorDoObjeto is the account's principal of 900.
                Assert.Equal(new[] { 700m, 900m, 62m }, new[] { integracao.Valor, integracao.ValorDoObjeto, integracao.IdObjeto });
                // VinculaContaAPagar changes both the note DTO and the account object in place.
                Assert.Equal(new[] { 900m, 100m, 0m }, new[] { nota.ValorIntegrado, conta.SaldoAIntegrar, nota.SaldoAIntegrarComFinanceiro });
            }
        }

        /// <summary>
        /// A purchase note referencing outgoing note 7 is saved through
        /// NotaFiscalDeCompraRepository and deleted through NotaFiscalDeFornecedorRepository. The
        /// delete must also remove the reference rows.
        /// </summary>
        [Fact]
        public void NotaDeFornecedorExcluidaSemAsNotasQueReferencia()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, "ClienteFornecedor", 1);
                var nota = new Domain.Compras.NotaFiscalDeCompraBO { NumeroNotaFiscal = 4456, SerieNotaFiscal = "1", IdFornecedor = 1, IdEmpresa = 1, DataDeEmissao = new DateTime(2024, 2, 1), DataDeEntrada = new DateTime(2024, 2, 2) };
                nota.NotasReferenciadas.Add(new Domain.Compras.NotaFiscalDeCompraBO.NotaReferenciada { IdNotaDeSaidaReferenciada = 7 });
                new NotaFiscalDeCompraRepository().Salva(nota);
                w.Db.SubmitChanges();
                // Confirms the reference row exists first, so its absence after the delete is
                // meaningful.
                Assert.True(w.Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>().Any(n => n.IdNota == nota.Id));

                new NotaFiscalDeFornecedorRepository().ExcluiNota(nota.Id);
                Assert.False(w.Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>().Any(n => n.IdNota == nota.Id));
            }
        }

        /// <summary>
        /// A transport document with no accounting entry is found by its origin name and key. Its
        /// classification takes the company from the document and has one item with no account yet,
        /// and a key with no document gives null.
        /// </summary>
        [Fact]
        public void ConhecimentoDeUmaNotaSemLancamentoTemUmaClassificacaoAFazer()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new ConhecimentoDeTransporteEntity { IdEmpresa = 3, IdAnoAgricola = 5, DataDeEmissao = new DateTime(2024, 3, 1), DataDeEntrada = new DateTime(2024, 3, 2), Origem = "Nota Fiscal de Fornecedor", IdOrigem = 63, ValorTotalLiquido = 450 });

                var conhecimento = new DataAccess.Reader.ConhecimentoDeTransporteReader().ConsultaConhecimento("Nota Fiscal de Fornecedor", 63);
                Assert.Equal(450m, conhecimento.ValorTotalLiquido);
                Assert.Equal(3, conhecimento.ClassificacaoContabil.IdEmpresa);
                Assert.Null(conhecimento.ClassificacaoContabil.Itens.Single().IdContaContabil);
                // Key 64 has no document under that origin, so the reader returns null instead of
                // throwing.
                Assert.Null(new DataAccess.Reader.ConhecimentoDeTransporteReader().ConsultaConhecimento("Nota Fiscal de Fornecedor", 64));
            }
        }
    }
}
