/*
 * Builds a cash book for a set of companies and a date range: a header with the company names and
 * the period, one row per cash entry with account, counterpart, business unit and cost center
 * text, and running balances. MontaLivro stores the filter and a new book in fields, and the
 * private steps then read and fill them in a fixed order. calculaSaldos must come last because it
 * walks the rows loaded before it and adds the opening and closing rows around them.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;
using Infra.TypeExtension;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Reader
{
    public class LivroCaixaReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Per-call state shared by the steps; each MontaLivro call replaces both.
        /// </summary>
        private LivroCaixaDTO.Filtro filtro;
        private LivroCaixaDTO livro;

        public LivroCaixaDTO MontaLivro(LivroCaixaDTO.Filtro filtroDoLivro)
        {
            filtro = filtroDoLivro;
            livro = new LivroCaixaDTO();
            livro.Detalhes = new BindingList<LivroCaixaDTO.Detalhe>();

            atribuiNomesDasEmpresas();
            atribuiPeriodo();
            carregaLancamentos();
            calculaSaldos();

            return livro;
        }

        private void atribuiNomesDasEmpresas()
        {
            var empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);
            var nomes = empresas.OrderBy(empresa => empresa.Nome).Select(empresa => empresa.Nome).ToList();
            // Names of the permitted companies, sorted alphabetically and joined by FromList with
            // ", ".
            livro.NomesDasEmpresas = nomes.FromList(", ");
        }

        private void atribuiPeriodo()
        {
            // Both dates use a two-digit year and are joined with " a ".
            livro.Periodo = string.Format("{0:dd/MM/yy} a {1:dd/MM/yy}", filtro.DataInicial, filtro.DataFinal);
        }

        private void carregaLancamentos()
        {
            // The transfer account is found by the reduced code held in a system parameter; if no
            // account is found, 0 is passed to Lista as its id.
            var CODIGO_REDUZIDO_CONTA_TRANSFERENCIAS = new ParametroDeSistemaRepository().ValorDeParametroAsInt("CONTA_CONTABIL_TRANSFERENCIAS");
            var contaDeTransferencias = new ContaContabilRepository().ConsultaContaPeloCodigoReduzido(CODIGO_REDUZIDO_CONTA_TRANSFERENCIAS);
            var idContaTransferencias = contaDeTransferencias == null ? 0 : contaDeTransferencias.Id;

            var CODIGO_REDUZIDO_CONTA_EXPORTACAO_LIVRO_CAIXA = new ParametroDeSistemaRepository().ValorDeParametroAsInt("CONTA_CONTABIL_EXPORTACAO_LIVRO_CAIXA");
            // A parameter value of 0 skips the lookup; when an export account is found, it
            // replaces the counterpart code, classification and name on every row.
            var contaDeExportacaoLivroCaixa = CODIGO_REDUZIDO_CONTA_EXPORTACAO_LIVRO_CAIXA == 0 ? null : new ContaContabilRepository().ConsultaContaPeloCodigoReduzido(CODIGO_REDUZIDO_CONTA_EXPORTACAO_LIVRO_CAIXA);

            var lancamentos = new LancamentoCaixaReader().Lista(filtro.IdsEmpresas, filtro.DataInicial, filtro.DataFinal, idContaTransferencias);

            // Units and cost centers are loaded once into dictionaries keyed by id, so each entry
            // needs only a lookup.
            var unidades = new UnidadeDeNegocioReader().ListaUnidades().ToDictionary(u => u.Id);
            var centros = QueryTable<CentroDeCusto>().Select(c => c).ToDictionary(c => c.Id);

            foreach (var lancamento in lancamentos)
            {
                // A missing or unknown unit or center id leaves that name empty.
                var unidade = lancamento.IdUnidadeDeNegocio.HasValue && unidades.ContainsKey(lancamento.IdUnidadeDeNegocio.Value) ? unidades[lancamento.IdUnidadeDeNegocio.Value] : null;
                var centro = lancamento.IdCentroDeCusto.HasValue && centros.ContainsKey(lancamento.IdCentroDeCusto.Value) ? centros[lancamento.IdCentroDeCusto.Value] : null;

                var detalhe = new LivroCaixaDTO.Detalhe();
                detalhe.IdLancamentoContabil = lancamento.IdLancamentoContabil;
                detalhe.DataReferencia = lancamento.DataReferencia;
                detalhe.NomeFavorecido = lancamento.NomeFavorecido;

                detalhe.CodigoReduzidoDaContaContabil = lancamento.CodigoReduzido;
                detalhe.ClassificacaoContabil = lancamento.Classificacao;
                // Shown as "Classificacao - Nome (CodigoReduzido)"; the counterpart and export
                // account texts use the same pattern.
                detalhe.NomeDaContaContabil = string.Format("{0} - {1} ({2})", lancamento.Classificacao, lancamento.NomeDaContaContabil, lancamento.CodigoReduzido);

                detalhe.CodigoReduzidoDaContraPartida = contaDeExportacaoLivroCaixa == null ? lancamento.CodigoReduzidoDaContraPartida : contaDeExportacaoLivroCaixa.CodigoReduzido;
                detalhe.ClassificacaoDaContraPartida = contaDeExportacaoLivroCaixa == null ? lancamento.ClassificacaoContraPartida : contaDeExportacaoLivroCaixa.Classificacao;
                detalhe.NomeDaContraPartida = contaDeExportacaoLivroCaixa == null ? string.Format("{0} - {1} ({2})", lancamento.ClassificacaoContraPartida, lancamento.NomeDaContraPartida, lancamento.CodigoReduzidoDaContraPartida) : string.Format("{0} - {1} ({2})", contaDeExportacaoLivroCaixa.Classificacao, contaDeExportacaoLivroCaixa.Nome, contaDeExportacaoLivroCaixa.CodigoReduzido);

                detalhe.NomeDaUnidadeDeNegocio = unidade == null ? string.Empty : string.Format("{0} - {1}", lancamento.IdUnidadeDeNegocio.Value, unidade.Nome);
                detalhe.NomeDoCentroDeCusto = centro == null ? string.Empty : string.Format("{0} - {1}", lancamento.IdCentroDeCusto.Value, centro.Nome);

                detalhe.Historico = lancamento.Historico;
                detalhe.ValorEntrada = lancamento.ValorEntrada;
                detalhe.ValorSaida = lancamento.ValorSaida;

                livro.Detalhes.Add(detalhe);
            }
        }

        private void calculaSaldos()
        {
            // Running balance in entry order, with a null in or out counted as 0: in 100, then out
            // 30, then out 20 gives balances of 100, 70 and 50.
            var saldo = 0M;
            foreach (var detalhe in livro.Detalhes)
            {
                var entrada = !detalhe.ValorEntrada.HasValue ? 0 : detalhe.ValorEntrada.Value;
                var saida = !detalhe.ValorSaida.HasValue ? 0 : detalhe.ValorSaida.Value;
                detalhe.ValorSaldo = saldo + entrada - saida;
                saldo = detalhe.ValorSaldo;
            }

            var saldoInicial = new LivroCaixaDTO.Detalhe();
            saldoInicial.DataReferencia = filtro.DataInicial;
            saldoInicial.Historico = "SALDO INICIAL";
            // The opening row always shows 0 and is inserted after the loop, so the running
            // balances start from zero and this row does not change them.
            saldoInicial.ValorSaldo = 0;

            livro.Detalhes.Insert(0, saldoInicial);

            var saldoFinal = new LivroCaixaDTO.Detalhe();
            saldoFinal.DataReferencia = filtro.DataFinal;
            saldoFinal.Historico = "SALDO ATUAL";
            // The closing balance equals the last running balance, or 0 when there are no entries.
            saldoFinal.ValorSaldo = saldo;

            livro.Detalhes.Add(saldoFinal);
        }
    }
}
