/*
 * Builds a ledger report for one account over a date range and a set of companies. ConsultaRazao
 * runs the steps in a fixed order: it fills the header, loads the account's entry lines in date
 * order with their counterpart account codes, and prepends an opening balance row. It then appends
 * a totals row and gives each row a running balance. All steps read the filtro field and write
 * into the shared razao object, so the helpers only make sense after ConsultaRazao has set filtro.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using Domain.IRPF;
using Infra.TypeExtension;

#endregion

namespace DataAccess.Reader
{
    public partial class RazaoIRPFReader : BasicReader
    {

        /// <summary>
        /// Every step fills this shared result object, and ConsultaRazao returns this same
        /// instance.
        /// </summary>
        RazaoIRPFDTO razao = new RazaoIRPFDTO();
        IRepositorio repositorio = new Repositorio();

        FiltroDoRazaoIRPFDTO filtro;


        public RazaoIRPFDTO ConsultaRazao(FiltroDoRazaoIRPFDTO filtro)
        {
            this.filtro = filtro;

            carregaCabecalho();

            var queryPartidas = recuperaPartidas();

            // Both queries stay deferred until carregaPartidasEContraPartidas materializes them.
            var queryContraPartidas = recuperaContraPartidas(queryPartidas);

            carregaPartidasEContraPartidas(queryPartidas, queryContraPartidas);


            // Loads the stored opening balances, one container per selected company.
            var saldosPorEmpresa = new SaldoInicialIRPFRepository().ListaSaldos(filtro.IdsEmpresas); // 1 para cada empresa.

            // A single opening figure can only combine companies whose stored balances share one
            // reference date.
            if ( saldosPorEmpresa.Any() && saldosPorEmpresa.Select(s => s.DataDeReferencia).Distinct().Count() > 1 )
                throw new Exception("Empresas com saldos iniciais em datas diferentes!");

            // With no stored balance, the start date itself becomes the reference date, so the
            // earlier movement below covers no days.
            var dataDeReferencia = saldosPorEmpresa.Any() ? saldosPorEmpresa.First().DataDeReferencia : filtro.DataInicial;

            if ( filtro.DataInicial < dataDeReferencia )
                throw new Exception(string.Format("Data inicial inferior à data de implantação dos saldos ({0:dd/MM/yyyy})", dataDeReferencia));

                                                                                 
            // The opening figure is the sum of the stored balances for this account.
            var saldoInicial = dataDeReferencia <= filtro.DataInicial ? calculaSaldoInicial(saldosPorEmpresa) : 0;

            // Covers movement strictly after the reference date and before the start date. For
            // example, with reference 01/01 and start 01/03, entries from 02/01 to 28/02 are
            // included.
            var movimentoAnterior = recuperaMovimentoAnterior(dataDeReferencia);

            // The opening row sits at index 0 so that calculaSaldosDosDetalhes can start its
            // running balance from it.
            razao.Partidas.Insert(0, new RazaoIRPFDTO.Partida
            {
                IsSaldoInicial = true,
                Historico = "Saldo inicial",
                ValorSaldo = saldoInicial + movimentoAnterior
            });

            // Must run before calculaSaldosDosDetalhes, whose loop treats the last row as the
            // totals row and skips it.
            calculaSaldoFinal();

            calculaSaldosDosDetalhes();

            return razao;
        }

        void carregaCabecalho()
        {
            var conta = repositorio.ContasIRPF.ConsultaConta(filtro.IdContaContabil);
            if ( conta == null )
                throw new Exception("Conta contábil não encontrada!");

            razao.DescricaoDaContaContabil = string.Format("{0} - {1} ({2})", conta.Classificacao, conta.Nome, conta.CodigoReduzido);

            if (!filtro.IdsEmpresas.Any() )
                throw new Exception("Nenhuma empresa selecionada!");

            List<EmpresaBO> empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);

            // With four or more companies only the first name is shown, followed by "e outras".
            // Otherwise all names are joined with commas.
            if(empresas.Count > 3)
            {
                var primeira = empresas.Select(e => e.Nome).FirstOrDefault();
                razao.NomesDasEmpresas = primeira + " e outras";
            }
            else
            {
                List<string> nomesEmpresas = empresas.Select(e => e.Nome).ToList();
                razao.NomesDasEmpresas = nomesEmpresas.FromList(", ");
            }

            var de = filtro.DataInicial.ToString("dd/MM/yyyy");
            var ate = filtro.DataFinal.ToString("dd/MM/yyyy");
            razao.Periodo = "De " + de + " a " + ate;
            
        }

        IQueryable<RazaoIRPFDTO.Partida> recuperaPartidas()
        {
            var lancamentos = Db.GetTable<LancamentoIRPFEntity>();
            var partidas = Db.GetTable<PartidaIRPFEntity>();

            // Entries that close the fiscal year are left out unless the filter asks for them.
            // Ordering by date and then Id gives the fixed row order the running balance depends
            // on.
            var query =
                from l in lancamentos
                join p in partidas on l.Id equals p.IdLancamento
                where p.IdContaIRPF == filtro.IdContaContabil
                   && filtro.IdsEmpresas.Contains(l.IdEmpresa)
                   && l.DataReferencia >= filtro.DataInicial
                   && l.DataReferencia <= filtro.DataFinal
                   &&( filtro.IsConsiderarEncerramentoExercicio || !l.IsEncerramentoDeExercicio)
                orderby l.DataReferencia, l.Id
                select new
                {
                    lancamento = l,
                    partida = p
                };

            // Only one of the two value columns is filled, chosen by Natureza, and the other stays
            // null. The entry's history is joined with the line's history.
            return
                query.Select(q => new RazaoIRPFDTO.Partida
                {
                    Data = q.lancamento.DataReferencia,
                    IdContaIRPF = q.partida.IdContaIRPF,
                    IdLancamentoBaixa = q.lancamento.IdOrigem,
                    IdLancamento = q.partida.IdLancamento,
                    IdPartida = q.partida.Id,
                    Natureza = q.partida.Natureza,
                    NumeroDocumento = q.lancamento.NumeroDocumento,
                    Historico = q.lancamento.Historico + " " + (q.partida.Historico ?? " "),
                    ValorCredito = q.partida.Natureza == "CREDITO" ? q.partida.Valor : (decimal?)null,
                    ValorDebito = q.partida.Natureza == "DEBITO" ? q.partida.Valor : (decimal?)null
                });

        }

        void carregaPartidasEContraPartidas(IQueryable<RazaoIRPFDTO.Partida> queryPartidas, IQueryable<ContraPartida> queryContraPartidas)
        {

            razao.Partidas = queryPartidas.ToList();

            // Groups counterpart codes by entry id. A single code is shown alone, and several
            // codes are joined with commas.
            var contraPartidaPorIdLancamento = queryContraPartidas.ToLookup(c => c.IdLancamento);

            foreach ( var partida in razao.Partidas )
            {
                // Lines whose entry has no counterpart keep ContraPartidas unset.
                if ( !contraPartidaPorIdLancamento.Contains(partida.IdLancamento) )
                    continue;

                var codigosDaContraPartida = contraPartidaPorIdLancamento[partida.IdLancamento].Select(c => c.CodigoReduzido).ToList();
                partida.ContraPartidas = codigosDaContraPartida.Count == 1 ? codigosDaContraPartida.First().ToString() : codigosDaContraPartida.FromList(", ");
            }

            

        }

        /// <summary>
        /// Holds one counterpart account code together with the entry it belongs to.
        /// </summary>
        class ContraPartida
        {
            public int IdLancamento { get; set; }
            public int CodigoReduzido { get; set; }
        }

        decimal calculaSaldoInicial(IEnumerable<SaldosIniciaisIRPFContainerDTO> saldosPorEmpresa)
        {
            var saldos = saldosPorEmpresa.Select(s => s.SaldoDaConta(filtro.IdContaContabil));

            // Each company adds debit minus credit, and companies with no balance for this account
            // are skipped. For example, debit 500 and credit 200 give 300.
            return saldos.Where(s => s != null).Sum(s => s.ValorDebito.GetValueOrDefault() - s.ValorCredito.GetValueOrDefault());
        }

        decimal recuperaMovimentoAnterior(DateTime dataDoSaldoInicial)
        {
            // Any failure of the query is reported as zero earlier movement.
            try // Quando o saldo inicial é o menor valor, dá exceção.
            {
                IQueryable<decimal> query =

                    from l in Db.GetTable<LancamentoIRPFEntity>()
                    join p in Db.GetTable<PartidaIRPFEntity>() on l.Id equals p.IdLancamento
                    where p.IdContaIRPF == filtro.IdContaContabil
                       && filtro.IdsEmpresas.Contains(l.IdEmpresa)
                       && l.DataReferencia < filtro.DataInicial
                       && l.DataReferencia > dataDoSaldoInicial

                    select p.Natureza == "DEBITO" ? p.Valor : -p.Valor;


                return query.Sum();
            }
            catch ( Exception )
            {
                return 0;
            }
        }
        
        void calculaSaldoFinal()
        {
            razao.Partidas.Add(new RazaoIRPFDTO.Partida
            {
                IsSaldoFinal = true,
                Historico = "Totais/Saldo final",
                ValorDebito = 0,
                ValorCredito = 0,
                ValorSaldo = 0
            });

            // Both special rows are found by their flags. The opening row was inserted by
            // ConsultaRazao before this step runs.
            var partidaSaldoInicial = razao.Partidas.SingleOrDefault(c => c.IsSaldoInicial);
            var partidaTotais = razao.Partidas.SingleOrDefault(c => c.IsSaldoFinal);

            // Null values are ignored by the sums, and the totals row still holds 0 at this point,
            // so only the detail rows count. For example, opening 100 with debits 50 and credits
            // 30 gives a final balance of 120.
            partidaTotais.ValorDebito = razao.Partidas.Sum(c => c.ValorDebito);
            partidaTotais.ValorCredito = razao.Partidas.Sum(c => c.ValorCredito);

            partidaTotais.ValorSaldo = partidaSaldoInicial.ValorSaldo + partidaTotais.ValorDebito - partidaTotais.ValorCredito;

            razao.Partidas.Remove(partidaTotais); // Para manter o saldo final pro final da lista.
            razao.Partidas.Add(partidaTotais);
        }

        void calculaSaldosDosDetalhes()
        {
           
            // Index 0 (opening) and the last index (totals) are skipped. For example, opening 100,
            // then a debit of 50 gives 150, then a credit of 30 gives 120, which matches the
            // totals row.
            for ( int i = 1 ; i < razao.Partidas.Count - 1 ; i++ )
            {
                var saldoAnterior = razao.Partidas[i-1]; 
                var detalhe = razao.Partidas[i];

                detalhe.ValorSaldo = saldoAnterior.ValorSaldo + detalhe.ValorDebito.GetValueOrDefault() - detalhe.ValorCredito.GetValueOrDefault();

            }
        }
    }
}
