/*
 * Builds an account ledger report for one accounting account from a filter in one pass of Lista.
 * Lista stores the filter, seeds an initial-balance row and a final-totals row, and fills the
 * header text. It then clears filter lists the account does not need and may compute the opening
 * balance from earlier entries. Detail rows are loaded next, and the totals and running balances
 * are computed from them. The sign of every balance is flipped last unless the account's nature is
 * "CREDORA". Every step reads or writes the shared razao and filtro fields, so the call order
 * inside Lista matters.
 */
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class RazaoContabilReader:BasicReader
    {
        /// <summary>
        /// The razao report object belongs to this instance and is returned as-is, so each call to
        /// Lista on the same reader refills this same object.
        /// </summary>
        readonly IRepositorio repositorio = new Repositorio();
        readonly RazaoContabilDTO razao = new RazaoContabilDTO();
        private FiltroDoRazaoContabilDTO filtro;

        /// <summary>
        /// One ledger entry flattened with the start and end years of its agricultural year, so
        /// queries can filter by year without further joins.
        /// </summary>
        private class Movimento
        {
            public int IdEmpresa { get; set; }
            public int AnoInicial { get; set; }
            public int AnoFinal { get; set; }
            public int IdContaContabil { get; set; }
            public int? IdCentroDeCusto { get; set; }
            public DateTime DataReferencia { get; set; }
            public string Natureza { get; set; }
            public bool IsPrevisao { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Deferred query with inner joins from entries to their posting and on to its agricultural
        /// year, so entries whose posting has no matching year are left out; each access starts a
        /// fresh query that callers narrow with Where.
        /// </summary>
        private IQueryable<Movimento> QueryMovimento
        {
            get
            {
                return Db.GetTable<Domain.entity.PartidaContabil>().Join(Db.GetTable<Entity.LancamentoContabilEntity>(),
                    partida => partida.IdLancamento,
                    lancamento => lancamento.Id,
                    (partida, lancamento) => new
                    {
                        partida, 
                        lancamento
                    })
                    .Join(Db.GetTable<Entity.AnoAgricolaEntity>(),
                    h => h.lancamento.IdAnoAgricola,
                    ano => ano.Id,
                    (h, ano) => new Movimento()
                    {
                        AnoInicial = ano.AnoInicial,
                        AnoFinal = ano.AnoFinal,
                        DataReferencia = h.partida.DataReferencia,
                        IdCentroDeCusto = h.partida.IdCentroDeCusto,
                        IdContaContabil = h.partida.IdContaContabil,
                        IdEmpresa = h.partida.IdEmpresa,
                        IsPrevisao = h.partida.IsPrevisao,
                        Natureza = h.partida.Natureza,
                        Valor = h.partida.Valor
                    });
            }
        }

        public RazaoContabilDTO Lista(FiltroDoRazaoContabilDTO filtro)
        {
            // Stored in a field because every helper reads it; ajustaFiltro also changes this same
            // object, which the caller passed in.
            this.filtro = filtro;

            inicializa();
            carregaCabecalho();
            // Must run after carregaCabecalho, which sets the ContaExige flags it reads; the
            // header therefore still names the lists as they were passed in.
            ajustaFiltro();

            // Otherwise the opening balance keeps the 0 set in inicializa.
            if (filtro.ConsiderarSaldoInicial && (filtro.ConsiderarDataInicial || filtro.IsCalcularSaldoInicialDoAnoAgricola))
            {
                var qSaldoInicial = recuperaSaldoInicial();
                carregaSaldoInicial(qSaldoInicial);
            }

            carregaDetalhes();

            // The totals come before the running balances so the final row is already at the end,
            // which the running-balance loop relies on to skip it.
            calculaSaldoFinal();
            calculaSaldosDosDetalhes();

            inverteSinal();

            return razao;
        }

        private void inicializa()
        {
            // The initial-balance row is at index 0 and the running-balance loop depends on that
            // position.
            razao.Detalhes = new List<RazaoContabilDTO.Detail>() {
                new RazaoContabilDTO.Detail(){IsSaldoInicial = true, Descricao = "Saldo inicial", ValorSaldo = 0},
                new RazaoContabilDTO.Detail(){IsSaldoFinal = true, Descricao = "Totais/Saldo final", ValorDebito = 0, ValorCredito = 0, ValorSaldo = 0 }};
        }

        private void carregaCabecalho()
        {
            var conta = new Repository.ContaContabilRepository().ConsultaConta(filtro.IdContaContabil.Value);
            razao.DescricaoDaContaContabil = $"{conta.Nome} ({conta.CodigoReduzido})";

            razao.ContaExigeCentroDeCustos = conta.ExigeCentroDeCustos;
            razao.ContaExigeUnidadeDeNegocios = conta.ExigeUnidadeDeNegocios;

            var empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);
            // Expects at least one permitted company; three companies show as the first name
            // followed by " + 2".
            razao.NomesDasEmpresas = empresas.Count == 1 ? empresas.First().Nome : string.Format("{0} + {1}", empresas.First().Nome, empresas.Count - 1);

            if (filtro.IdsCentrosDeCustos == null || !filtro.IdsCentrosDeCustos.Any())
                razao.NomesDosCentrosDeCustos = "Qualquer";
            else
            {
                var cdcs = repositorio.CentrosDeCustos.Lista(filtro.IdsCentrosDeCustos);
                razao.NomesDosCentrosDeCustos = cdcs.Count == 1 ? cdcs.First().Nome : string.Format("{0} + {1}", cdcs.First().Nome, cdcs.Count - 1);
            }


            if (filtro.IdsUnidadesDeNegocios == null || !filtro.IdsUnidadesDeNegocios.Any())
                razao.NomesDasUnidadesDeNegocios = "Qualquer";
            else
            {
                var uns = new UnidadeDeNegocioReader().ListaUnidades(filtro.IdsUnidadesDeNegocios);
                razao.NomesDasUnidadesDeNegocios = uns.Count == 1 ? uns.First().Nome : string.Format("{0} + {1}", uns.First().Nome, uns.Count - 1);
            }

            if (filtro.IdsAnosAgricolas == null || !filtro.IdsAnosAgricolas.Any())
                razao.NomesDosAnosAgricolas = "Qualquer";
            else
            {
                var lst = repositorio.AnosAgricolas.ListaAnos(filtro.IdsAnosAgricolas);
                razao.NomesDosAnosAgricolas = lst.Count == 1 ? lst.First().AnoFormatado : string.Format("{0} + {1}", lst.First().AnoFormatado, lst.Count - 1);
            }

            var p = new PeriodoDTO()
            {
                ConsiderarDataFinal = filtro.ConsiderarDataFinal,
                ConsiderarDataInicial = filtro.ConsiderarDataInicial,
                DataFinal = filtro.DataFinal,
                DataInicial = filtro.DataInicial
            };

            razao.Periodo = p.Descricao;
            razao.IncluirPrevisoes = filtro.IncluirPrevisoes ? "Sim" : "Não";
        }

        private void ajustaFiltro()
        {
            if (!razao.ContaExigeCentroDeCustos)
                filtro.IdsCentrosDeCustos = new List<int>(); //não exige cdc, então limpa

            // Business-unit filters are kept if the account needs either cost centers or business
            // units.
            if (!razao.ContaExigeUnidadeDeNegocios && !razao.ContaExigeCentroDeCustos)
                filtro.IdsUnidadesDeNegocios = new List<int>(); //não exige cdc nem udn, então limpa
        }

        private IQueryable<Movimento> recuperaSaldoInicial()
        {
            AnoAgricolaBO menorAnoAgricola = null;
            // The earliest selected year is picked by ordering on its formatted text, so the
            // comparison is by string.
            if (filtro.IsCalcularSaldoInicialDoAnoAgricola && filtro.IsContemAnos)
                menorAnoAgricola = repositorio.AnosAgricolas.ListaAnos()
                    .Where(a => filtro.IdsAnosAgricolas.Contains(a.Id))
                    .OrderBy(a => a.AnoFormatado)
                    .FirstOrDefault();

            var qMovimento = QueryMovimento;

            qMovimento = qMovimento.Where(m => filtro.IdsEmpresas.Contains(m.IdEmpresa));
            qMovimento = qMovimento.Where(m => m.IdContaContabil == filtro.IdContaContabil);

            // Strictly before the start date, so entries on the start date fall in the period
            // itself.
            if (filtro.ConsiderarDataInicial)
                qMovimento = qMovimento.Where(m => m.DataReferencia < filtro.DataInicial);

            // Keeps entries whose year starts or ends before the earliest selected year.
            if (filtro.IsCalcularSaldoInicialDoAnoAgricola && menorAnoAgricola != null)
                qMovimento = qMovimento.Where(m => m.AnoInicial < menorAnoAgricola.AnoInicial || m.AnoFinal < menorAnoAgricola.AnoFinal);

            if (filtro.IdsCentrosDeCustos != null && filtro.IdsCentrosDeCustos.Any())
                qMovimento = qMovimento.Where(m => m.IdCentroDeCusto != null && filtro.IdsCentrosDeCustos.Contains(m.IdCentroDeCusto.Value));

            if (!filtro.IncluirPrevisoes)
                qMovimento = qMovimento.Where(m => !m.IsPrevisao);

            return qMovimento;
        }

        private void carregaSaldoInicial(IQueryable<Movimento> querySaldoInicial)
        {
            try
            {
                // Debits count as negative and credits as positive: 100 debit and 30 credit give
                // -70. On an empty set the SQL SUM returns null, which LINQ to SQL cannot put into
                // a decimal and throws; the catch turns that into zero.
                razao.SaldoInicial.ValorSaldo = querySaldoInicial.Sum(m => m.Natureza == "DEBITO" ? -m.Valor : m.Valor);
            }
            catch (Exception)
            {
                razao.SaldoInicial.ValorSaldo = 0;
            }
        }

        private void calculaSaldoFinal()
        {
            var siniDTO = razao.Detalhes.SingleOrDefault(c => c.IsSaldoInicial);
            var soDTO = razao.Detalhes.SingleOrDefault(c => c.IsSaldoFinal);
            // Adds up the debit and credit columns of all rows in the list at this point.
            soDTO.ValorDebito = razao.Detalhes.Sum(c => c.ValorDebito);
            soDTO.ValorCredito = razao.Detalhes.Sum(c => c.ValorCredito);
            // Uses the same sign convention: an opening -70 with debits 50 and credits 20 gives
            // -100.
            soDTO.ValorSaldo = siniDTO.ValorSaldo - soDTO.ValorDebito + soDTO.ValorCredito;

            //reinsere o saldo total no final da coleção
            razao.Detalhes.Remove(soDTO);
            // Rows added after inicializa land behind the final row, so removing it and adding it
            // again moves it to the last position.
            razao.Detalhes.Add(soDTO);
        }

        private void calculaSaldosDosDetalhes()
        {
            // Starts at 1 to keep the initial balance and stops before the last row, whose balance
            // calculaSaldoFinal already set.
            for (var i = 1; i < razao.Detalhes.Count - 1; i++)
            {
                var ant = razao.Detalhes[i - 1];
                var atu = razao.Detalhes[i];
                // Each balance chains from the row above it, with missing debit or credit read as
                // zero; -70 followed by a debit of 10 gives -80.
                atu.ValorSaldo = ant.ValorSaldo - atu.ValorDebito.GetValueOrDefault() + atu.ValorCredito.GetValueOrDefault();
            }
        }

        private void inverteSinal()
        {
            var conta = new Repository.ContaContabilRepository().ConsultaConta(filtro.IdContaContabil.Value);
            // Credit-nature accounts keep the credit-positive sign. All other accounts flip every
            // row, so -70 is shown as 70.
            if (conta.Natureza == "CREDORA") return;

            foreach (var item in razao.Detalhes)
                item.ValorSaldo = -item.ValorSaldo;
        }
    }
}
