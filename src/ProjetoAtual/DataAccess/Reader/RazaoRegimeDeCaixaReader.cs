/*
 * Builds a cash-basis ledger report for one accounting account, returning a RazaoRegimeDeCaixaDTO
 * with header text and a list of detail rows. ConsultaRazao fixes the order of steps: the header
 * is filled from the filter, carregaDetalhes fills the rows, calculaSaldoFinal adds an opening and
 * a closing row, calculaSaldosDosDetalhes computes running balances between them, and inverteSinal
 * flips every balance unless the account is credit-natured. Each step works on the same DTO
 * instance, so each one depends on what the steps before it left in razao.Detalhes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class RazaoRegimeDeCaixaReader:BasicReader
    {
        #region Atributos
        private readonly IRepositorio repositorio = new Context.Repositorio();
        #endregion

        #region Propriedades
        /// <summary>
        /// Expression-bodied, so ValorDeParametroAsBool is called again on every read of this
        /// property.
        /// </summary>
        private bool IsIncluirAdiantamentos => repositorio.ParametrosDeSistema.ValorDeParametroAsBool("INCLUIR_ADIANTAMENTOS_NO_RESULTADO_REGIME_DE_CAIXA");
        #endregion

        #region Métodos Públicos
        public RazaoRegimeDeCaixaDTO ConsultaRazao(FiltroDoRazaoRegimeDeCaixaDTO filtro)
        {
            var razao = new RazaoRegimeDeCaixaDTO();
            
            carregaCabecalho(razao, filtro);
            // calculaSaldoFinal and calculaSaldosDosDetalhes must run after this call, because
            // they need the detail rows loaded here. The sign inversion must come last so that
            // balances are first computed as credit minus debit.
            carregaDetalhes(razao, filtro);
            calculaSaldoFinal(razao);
            calculaSaldosDosDetalhes(razao);
            inverteSinal(razao, filtro);
            
            return razao;
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Throws if the account is not found or if the filter lists no companies. Otherwise it
        /// fills the description, names and period shown at the top of the report.
        /// </summary>
        private void carregaCabecalho(RazaoRegimeDeCaixaDTO razao, FiltroDoRazaoRegimeDeCaixaDTO filtro)
        {
            var conta = new ContaContabilRepository().ConsultaConta(filtro.IdContaContabil);
            if (conta is null)
                throw new Exception("Conta contábil não encontrada!");
            
            razao.DescricaoDaContaContabil = $"{conta.Classificacao} - {conta.Nome} ({conta.CodigoReduzido})";

            if (!filtro.IdsEmpresas.Any())
                throw new Exception("Nenhuma empresa selecionada!");
            
            var empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);
            // When more than three permitted companies come back, only the first name is shown,
            // with " e outras" appended. For example, five companies give "Empresa A e outras".
            // Three or fewer are joined with ", ".
            if (empresas.Count > 3)
            {
                var nomeDaEmpresa = empresas.Select(e => e.Nome).FirstOrDefault();
                
                razao.NomesDasEmpresas = nomeDaEmpresa + " e outras";
            }
            else
            {
                var nomesDasEmpresas = empresas.Select(e => e.Nome).ToList();
                
                razao.NomesDasEmpresas = nomesDasEmpresas.FromList(", ");
            }
            
            if (filtro.IdsUnidadesDeNegocios.Any())
            {
                var unidades = new UnidadeDeNegocioReader().ListaUnidades();

                // The count here is taken from the filter's IDs, not from the units that were
                // found. The shortened label uses the name of the first requested ID, which is
                // empty if no unit has that ID.
                if (filtro.IdsUnidadesDeNegocios.Count > 3)
                {
                    var nomeDaUnidade = unidades
                                        .Where(e => e.Id == filtro.IdsUnidadesDeNegocios.First())
                                        .Select (e => e.Nome)
                                        .FirstOrDefault();
                    
                    razao.NomesDasUnidadesDeNegocios = nomeDaUnidade + " e outras";
                }
                else
                {
                    var nomesDasUnidades = unidades
                                           .Where (e => filtro.IdsUnidadesDeNegocios.Contains (e.Id))
                                           .Select (e => e.Nome)
                                           .ToList ();
                    
                    razao.NomesDasUnidadesDeNegocios = nomesDasUnidades.FromList (", ");
                }
            }
            
            if (filtro.IdsCentrosDeCustos.Any())
            {
                if (filtro.IdsCentrosDeCustos.Count > 3)
                {
                    // Cost-centre names come straight from the Db table rather than from a reader,
                    // with the same more-than-three rule as companies and units.
                    var nomeDoCentroDeCusto = Db.GetTable<CentroDeCusto>()
                                               .Where(e => e.Id == filtro.IdsCentrosDeCustos.First())
                                               .Select(e => e.Nome)
                                               .FirstOrDefault();
                    
                    razao.NomesDosCentrosDeCustos = nomeDoCentroDeCusto + " e outras";
                }
                else
                {
                    var nomesDosCentrosDeCustos = Db.GetTable<CentroDeCusto>()
                                                  .Where(e => filtro.IdsCentrosDeCustos.Contains(e.Id))
                                                  .Select(e => e.Nome)
                                                  .ToList();
                    
                    razao.NomesDosCentrosDeCustos = nomesDosCentrosDeCustos.FromList(", ");
                }
            }
            
            // A flag that is off replaces its date with "qualquer data". Dates are formatted as
            // dd/MM/yyyy.
            var dataInicio = filtro.ConsiderarDataInicial ? filtro.DataInicial.ToString ("dd/MM/yyyy") : "qualquer data";
            var dataFinal = filtro.ConsiderarDataFinal ? filtro.DataFinal.ToString ("dd/MM/yyyy") : "qualquer data";
            razao.Periodo = $"De {dataInicio} a {dataFinal}";
        }

        private void calculaSaldoFinal(RazaoRegimeDeCaixaDTO razao)
        {
            // The opening row goes at index 0 with a balance of 0, and the closing row goes last.
            // calculaSaldosDosDetalhes depends on these positions.
            razao.Detalhes.Insert(0, new RazaoRegimeDeCaixaDTO.Detalhe{IsSaldoInicial = true, Historico = "Saldo inicial", ValorSaldo = 0});
            razao.Detalhes.Add(new RazaoRegimeDeCaixaDTO.Detalhe{IsSaldoFinal = true, Historico = "Totais/Saldo final", ValorDebito = 0, ValorCredito = 0, ValorSaldo = 0});
            
            var saldoInicial = razao.Detalhes.SingleOrDefault(c => c.IsSaldoInicial);
            var saldoFinal = razao.Detalhes.SingleOrDefault(c => c.IsSaldoFinal);
            
            // The sums run over every row, including the opening and closing rows. The closing row
            // is still 0 at this point, so the totals equal the sums of the loaded rows.
            saldoFinal.ValorDebito = razao.Detalhes.Sum(c => c.ValorDebito);
            saldoFinal.ValorCredito = razao.Detalhes.Sum(c => c.ValorCredito);
            // Credits raise the balance and debits lower it. For example, an opening of 0 with
            // debits of 100 and credits of 30 gives -70.
            saldoFinal.ValorSaldo = saldoInicial.ValorSaldo - saldoFinal.ValorDebito + saldoFinal.ValorCredito;

            razao.Detalhes.Remove(saldoFinal);
            razao.Detalhes.Add(saldoFinal);
        }

        private void calculaSaldosDosDetalhes(RazaoRegimeDeCaixaDTO razao)
        {
            // Index 0 and the last index are skipped, because the opening and closing balances are
            // already set. Each row takes the previous balance, minus its debit, plus its credit,
            // with null treated as 0. For example, a previous balance of 0 and a debit of 50 gives
            // -50.
            for(var i=1; i<razao.Detalhes.Count-1; i++)
            {
                var elementoAnterior = razao.Detalhes[i-1];
                var elementoAtual = razao.Detalhes[i];

                elementoAtual.ValorSaldo = elementoAnterior.ValorSaldo - elementoAtual.ValorDebito.GetValueOrDefault() + elementoAtual.ValorCredito.GetValueOrDefault();
            }
        }

        private void inverteSinal(RazaoRegimeDeCaixaDTO razao, FiltroDoRazaoRegimeDeCaixaDTO filtro)
        {
            var conta = new ContaContabilRepository().ConsultaConta(filtro.IdContaContabil);
            // Accounts whose Natureza is "CREDORA" keep the computed signs. Every other account
            // has all balances negated, including the opening and closing rows, so -70 becomes 70.
            if (conta.Natureza == "CREDORA")
                return;
            
            foreach (var d in razao.Detalhes)
                d.ValorSaldo = -d.ValorSaldo;
        }
        #endregion
    }
}
