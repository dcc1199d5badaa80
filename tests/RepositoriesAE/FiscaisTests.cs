/*
 * Checks repositories for fiscal records: NSU control, SPED participant and item changes,
 * obligation assignments, accountants, transport documents, accounting accounts and delivery
 * confirmations. Each test builds business objects, saves them through a repository, calls
 * w.Db.SubmitChanges to write the pending changes, and reads them back through a fresh repository
 * instance. Several tests also check that saving or deleting an Id that does not exist throws, and
 * that child rows go with their parent or with a removed item.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain;
using Domain.Compras;
using Domain.Vendas;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.Financeiro;
using Domain.IRPF;
using Domain.Obrigacoes;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>NSU control of the documents received and the SPED's record of changed participants.</summary>
    [Collection("Database")]
    public class FiscaisTests
    {
        private readonly DatabaseFixture fixture;

        public FiscaisTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ControleNsuDoDestinatarioAtualizado()
        {
            using (var w = new Work(fixture))
            {
                var controle = new ControleNsuBO { CnpjCpfDestinatario = "99888777000166", UltimoNsu = "000000000000010" };
                // The first save inserts the control. Reading it back and saving it again with a
                // new NSU must update that row, since the query by document number still finds a
                // single control with the new value.
                new ControleNsuRepository().SalvaControleNsu(controle);
                w.Db.SubmitChanges();
                var lido = new ControleNsuRepository().ConsultaControleNsu("99888777000166");
                lido.UltimoNsu = "000000000000042";
                new ControleNsuRepository().SalvaControleNsu(lido);
                w.Db.SubmitChanges();

                Assert.Equal("000000000000042", new ControleNsuRepository().ConsultaControleNsu("99888777000166").UltimoNsu);
                // A business object whose Id matches no row is refused rather than inserted.
                Assert.Throws<Exception>(() => new ControleNsuRepository().SalvaControleNsu(new ControleNsuBO { Id = 999999 }));
            }
        }

        [Fact]
        public void AlteracaoDeParticipanteTrazOConteudoMaisRecenteDoDia()
        {
            using (var w = new Work(fixture))
            {
                var dia = new DateTime(2024, 7, 10);
                AlteracaoParticipanteSpedBO alteracao(DateTime data, string anterior) => new AlteracaoParticipanteSpedBO { IdClienteFornecedor = 901, DataAlteracao = data, NumeroDoCampo = "03", ConteudoAnterior = anterior };
                // Two changes share the same day and a third falls two months later, outside the
                // window queried below.
                new AlteracaoParticipanteSpedRepository().Salva(new[] { alteracao(dia, "Nome antigo"), alteracao(dia, "Nome do meio"), alteracao(dia.AddMonths(2), "Fora") });
                w.Db.SubmitChanges();

                // The window is one day on each side of the change day. Only one row for
                // participant 901 is expected, holding the content of the later of the two
                // same-day changes.
                var lida = new AlteracaoParticipanteSpedRepository().ListaAlteracoes(dia.AddDays(-1), dia.AddDays(1)).Single(a => a.IdClienteFornecedor == 901);
                Assert.Equal("Nome do meio", lida.ConteudoAnterior);
            }
        }

        [Fact]
        public void ObrigacoesAtribuidasAosClientes()
        {
            using (var w = new Work(fixture))
            {
                var dctf = w.Seed(new Obrigacao { Nome = "DCTF ZZ" }).Id;
                var dirf = w.Seed(new Obrigacao { Nome = "DIRF ZZ" }).Id;
                AtribuicaoDeObrigacaoBO atribuicao(int idObrigacao, int idCliente) => new AtribuicaoDeObrigacaoBO { IdObrigacao = idObrigacao, IdCliente = idCliente, Dia = 20, MesInicial = 1, AnoInicial = 2024 };
                new AtribuicaoDeObrigacaoRepository().Salva(atribuicao(dctf, 1));
                new AtribuicaoDeObrigacaoRepository().Salva(atribuicao(dctf, 2));
                new AtribuicaoDeObrigacaoRepository().Salva(atribuicao(dirf, 1));
                w.Db.SubmitChanges();

                // The filter keeps DCTF for clients 1 and 3. Client 2 is dropped by the client
                // filter, DIRF by the obligation filter, and client 3 has no assignment, so a
                // single row remains.
                var lida = new AtribuicaoDeObrigacaoRepository().Lista(new[] { dctf }, new[] { 1, 3 }).Single();
                Assert.Equal(1, lida.IdCliente);
                // The overload taking assignment ids reads back the saved day, 20.
                Assert.Equal(20, new AtribuicaoDeObrigacaoRepository().Lista(new[] { lida.Id }).Single().Dia);
                // Saving an Id that matches no row throws.
                Assert.Throws<Exception>(() => new AtribuicaoDeObrigacaoRepository().Salva(new AtribuicaoDeObrigacaoBO { Id = 999999 }));
            }
        }

        [Fact]
        public void AlteracoesDeItensAExportarNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                // A null DataExportacao marks a change that has not yet been exported.
                AlteracaoItemSpedBO alteracao(int mes, DateTime? exportacao) => new AlteracaoItemSpedBO { IdItemDeEstoque = 901, DataAlteracao = new DateTime(2024, mes, 5), DescricaoAnterior = "Mês " + mes, DataInicial = new DateTime(2024, mes, 1), DataFinal = new DateTime(2024, mes, 28), DataExportacao = exportacao };
                new AlteracaoItemSpedRepository().Salva(alteracao(2, null));
                new AlteracaoItemSpedRepository().Salva(alteracao(1, new DateTime(2024, 1, 31)));
                new AlteracaoItemSpedRepository().Salva(alteracao(6, null));
                w.Db.SubmitChanges();

                // The changes were saved in month order 2, 1, 6, yet come back ordered 1, 2, 6.
                Assert.Equal(new[] { "Mês 1", "Mês 2", "Mês 6" }, new AlteracaoItemSpedRepository().ListaAlteracoes(901).Select(a => a.DescricaoAnterior));
                var aExportar = new AlteracaoItemSpedRepository().ListaAlteracoes(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31)).Where(a => a.IdItemDeEstoque == 901);
                // Month 1 is excluded because it was already exported, and month 6 falls outside
                // the period, leaving only month 2.
                Assert.Equal(new[] { "Mês 2" }, aExportar.Select(a => a.DescricaoAnterior));
            }
        }

        [Fact]
        public void ContabilistasEmOrdemDeCadastro()
        {
            using (var w = new Work(fixture))
            {
                foreach (var nome in new[] { "Contador ZZ B", "Contador ZZ A" }) new ContabilistaRepository().SalvaContabilista(new ContabilistaBO { Nome = nome, Crc = "PR-1", IdMunicipio = 4, Ativo = true });
                w.Db.SubmitChanges();

                var contabilistas = new ContabilistaRepository().ListaContabilistas().Where(c => c.Nome.StartsWith("Contador ZZ")).ToList();
                // B was saved before A and is listed first, so the list follows save order, not
                // name order.
                Assert.Equal(new[] { "Contador ZZ B", "Contador ZZ A" }, contabilistas.Select(c => c.Nome));
                new ContabilistaRepository().ExcluiContabilista(contabilistas[0].Id);
                w.Db.SubmitChanges();
                // Querying a deleted accountant returns null instead of throwing.
                Assert.Null(new ContabilistaRepository().ConsultaContabilista(contabilistas[0].Id));
            }
        }

        [Fact]
        public void ConhecimentosDaAutorizacaoDePagamento()
        {
            using (var w = new Work(fixture))
            {
                // IdOrigem repeats the document number, so the lookup by origin and origin id can
                // find each document.
                ConhecimentoDeTransporteBO conhecimento(int numero, int? idAutorizacao) => new ConhecimentoDeTransporteBO { Numero = numero, Serie = "1", IdEmpresa = 1, IdAnoAgricola = 1, DataDeEmissao = new DateTime(2024, 3, 1), DataDeEntrada = new DateTime(2024, 3, 2), Origem = "Pesagem", IdOrigem = numero, PesoLiquido = 30000, IdAutorizacaoDePagamento = idAutorizacao };
                new ConhecimentoDeTransporteRepository().SalvaConhecimentos(new[] { conhecimento(9001, 901), conhecimento(9002, null) });
                w.Db.SubmitChanges();

                // Only the document linked to authorization 901 is listed; the one without an
                // authorization is not.
                Assert.Equal(new int?[] { 9001 }, new ConhecimentoDeTransporteRepository().ListaConhecimentosVinculadosAAutorizacaoDePagamento(901).Select(c => c.Numero));
                var outro = new ConhecimentoDeTransporteRepository().ConsultaConhecimento("Pesagem", 9002);
                Assert.Equal(30000, outro.PesoLiquido);
                new ConhecimentoDeTransporteRepository().ExcluiConhecimento(outro.Id);
                w.Db.SubmitChanges();
                // Deleting the same document a second time throws, because it no longer exists.
                Assert.Throws<Exception>(() => new ConhecimentoDeTransporteRepository().ExcluiConhecimento(outro.Id));
            }
        }

        [Fact]
        public void ContasContabeisParametrizadasPeloCodigoReduzido()
        {
            using (var w = new Work(fixture))
            {
                // The parameter's value is the reduced code of the first account saved below, and
                // the parametrized lookups resolve it through that code.
                w.Seed(new ParametroDeSistemaEntity { Nome = "CONTA_CONTABIL_ZZ", Valor = "990001" });
                new ContaContabilRepository().Salva(new[] { 990001, 990002 }.Select(c => new ContaContabilBO { Nome = "Conta " + c, CodigoReduzido = c, Classificacao = "9." + c, Grau = 3, Natureza = "D", Ativa = true }));
                w.Db.SubmitChanges();
                // The cache is cleared after the commit so the parameter and the accounts are read
                // fresh. The finally block clears it again so these values do not stay cached for
                // other tests.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    // The expected maximum assumes 990002 is the highest reduced code in the
                    // database.
                    Assert.Equal(990002, new ContaContabilRepository().ConsultaMaiorCodigoReduzido());
                    Assert.Equal("Conta 990001", new ContaContabilRepository().ConsultaContaParametrizada("CONTA_CONTABIL_ZZ").Nome);
                    Assert.Equal("Conta 990001", new ContaContabilRepository().ListaContasParametrizadas()["CONTA_CONTABIL_ZZ"].Nome);
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void ConfirmacaoDeEntregaDaNotaComItensEVolumes()
        {
            using (var w = new Work(fixture))
            {
                var confirmacao = new ConfirmacaoDeEntregaBO { IdNota = 901, DataDaEntrega = new DateTime(2024, 4, 20), NumeroTicketEntrada = "T-1" };
                // The first item carries weights only; the second, built below, also carries a
                // classification reading and an appropriation to a contract.
                confirmacao.Itens.Add(new ConfirmacaoDeEntregaBO.Item { IdNota = 901, IdItemDeNota = 1, PesoBruto = 45000, Tara = 15000, PesoLiquido = 30000 });
                confirmacao.Volumes.Add(new ConfirmacaoDeEntregaBO.Volume { IdNota = 901, IdVolumeDeNota = 1, Quantidade = 500 });
                var classificado = new ConfirmacaoDeEntregaBO.Item { IdNota = 901, IdItemDeNota = 2, PesoLiquido = 100 };
                classificado.ItensDeClassificacao.Add(new ConfirmacaoDeEntregaBO.ItemDeClassificacao { IdVariavel = 1, Leitura = 14 });
                classificado.ApropriacoesAContratos.Add(new ConfirmacaoDeEntregaBO.ApropriacaoPorContrato { IdContrato = 3, Quantidade = 100 });
                confirmacao.Itens.Add(classificado);
                new ConfirmacaoDeEntregaRepository().SalvaConfirmacao(confirmacao);
                w.Db.SubmitChanges();

                var lida = new ConfirmacaoDeEntregaRepository().ConsultaConfirmacaoDaNota(901);
                Assert.Equal("T-1", lida.NumeroTicketEntrada);
                Assert.Equal(30000, lida.Itens.Single(i => i.IdItemDeNota == 1).PesoLiquido);
                Assert.Equal(500, lida.Volumes.Single().Quantidade);

                // saved as read, the classified item keeps its classification
                Assert.Equal(14, lida.Itens.Single(i => i.IdItemDeNota == 2).ItensDeClassificacao.Single().Leitura);
                // Saving the object exactly as it was read must keep the classification, so the
                // read object carries the classification rows back into the save.
                new ConfirmacaoDeEntregaRepository().SalvaConfirmacao(lida);
                w.Db.SubmitChanges();
                // The check uses classificado.Id, so the first save is expected to have filled in
                // the Id of that item object.
                Assert.True(w.Db.GetTable<ItemDeClassificacaoNoDestinoEntity>().Any(i => i.IdItemDeConfirmacaoDeEntrega == classificado.Id));

                // re-saved without the classified item: its classifications and appropriations go
                confirmacao.Itens.Remove(classificado);
                // The original object is saved again without the classified item; that item's
                // classifications and contract appropriations must be removed with it.
                new ConfirmacaoDeEntregaRepository().SalvaConfirmacao(confirmacao);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeClassificacaoNoDestinoEntity>().Any(i => i.IdItemDeConfirmacaoDeEntrega == classificado.Id));
                Assert.False(w.Db.GetTable<ApropriacaoDeEntregaAContratoDeVendaEntity>().Any(a => a.IdItemDeConfirmacaoDeEntrega == classificado.Id));

                // deleted: its items and volumes go
                new ConfirmacaoDeEntregaRepository().ExcluiConfirmacao(confirmacao.Id);
                // After the deletion is submitted, no item or volume row may still point to the
                // confirmation.
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeConfirmacaoDeEntregaEntity>().Any(i => i.IdConfirmacao == confirmacao.Id));
                Assert.False(w.Db.GetTable<VolumeDeConfirmacaoDeEntregaEntity>().Any(v => v.IdConfirmacao == confirmacao.Id));
            }
        }
    }
}
