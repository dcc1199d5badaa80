/*
 * Builds a statement of the advances booked to one advance account within a period, with a running
 * balance. Consulta first loads the period's movements, then prepends an opening-balance row
 * computed from everything dated before the period, and finally walks the list once to fill each
 * row's balance. The result lives in an instance field, so each call replaces its Itens and
 * returns the same object.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Certificado;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.functions;
using DataAccess.Tabelas;
using DataTransfer.DTO;
using DataTransfer.interfaces;
using DataTransfer.Util;
using Domain;
using Domain.entity;
using Domain.enums;
using KeyValuePair = DataTransfer.Util.KeyValuePair;

namespace DataAccess.Reader {
    public class AdiantamentosAFornecedorReader : BasicReader {
        /// <summary>
        /// Shared by Consulta and calculaSaldos; calculaSaldos reads and writes its Itens in place.
        /// </summary>
        private readonly AdiantamentosAFornecedorDTO adiantamentos = new AdiantamentosAFornecedorDTO();

        public AdiantamentosAFornecedorDTO Consulta(int idContaDeAdiantamento, BasicPeriodoDTO periodo) {
            adiantamentos.Itens = recuperaAdiantamentos(idContaDeAdiantamento, periodo);
            var saldoInicial = recuperaSaldoInicial(idContaDeAdiantamento, periodo.DataInicial);
            // The opening row must sit at index 0 before calculaSaldos runs, since that method
            // seeds the running balance from the first item's Saldo.
            adiantamentos.Itens.Insert(0, new AdiantamentosAFornecedorDTO.Item {
                Data = periodo.DataInicial,
                Historico = "SALDO INICIAL",
                Saldo = saldoInicial
            });

            calculaSaldos();

            return adiantamentos;
        }

        private List<AdiantamentosAFornecedorDTO.Item> recuperaAdiantamentos(int idContaDeAdiantamento, BasicPeriodoDTO periodo) {
            // DateTime.MinValue on either bound means that side of the period is open and is not
            // filtered.
            var isConsiderarDataInicial = periodo.DataInicial > DateTime.MinValue;
            var isConsiderarDataFinal = periodo.DataFinal > DateTime.MinValue;
            var itens =
            Db.GetTable<Domain.entity.Adiantamento>().Where(adiantamento => adiantamento.IdContaDeAdiantamento == idContaDeAdiantamento &&
                ( ! isConsiderarDataInicial || adiantamento.Data >= periodo.DataInicial) &&
                ( ! isConsiderarDataFinal   || adiantamento.Data <= periodo.DataFinal  )).OrderBy(adiantamento => adiantamento.Data).ThenBy(adiantamento => adiantamento.Id)
                .Select(adiantamento => new AdiantamentosAFornecedorDTO.Item {
                    Data = adiantamento.Data,
                    Historico = adiantamento.Historico,
                    Id = adiantamento.Id,
                    NumeroDocumento = adiantamento.NumeroDocumento,
                    Tipo = adiantamento.Tipo,
                    ValorCredito = adiantamento.Natureza == "CREDITO" ? (decimal?) adiantamento.Valor : null,
                    ValorDebito = adiantamento.Natureza == "DEBITO" ? (decimal?) adiantamento.Valor : null
                });
            return itens.ToList();
        }

        private decimal recuperaSaldoInicial(int idContaDeAdiantamento, DateTime dataInicial) {
            var isConsiderarDataInicial = dataInicial > DateTime.MinValue;
            // With no start date the statement covers all movements, so nothing precedes it and
            // the opening balance is 0.
            if ( ! isConsiderarDataInicial) return 0;
            var valores =
                Db.GetTable<Domain.entity.Adiantamento>().Where(adiantamento => adiantamento.IdContaDeAdiantamento == idContaDeAdiantamento && adiantamento.Data < dataInicial)
                    .Select(adiantamento => adiantamento.Natureza == "CREDITO" ? adiantamento.Valor : -adiantamento.Valor);
            // Any exception from the sum, such as one raised when no earlier rows exist, is turned
            // into an opening balance of 0.
            try {
                return valores.Sum();
            }
            catch (Exception) {
                return 0;
            }
        }

        /// <summary>
        /// Running balance: each row's balance is the previous balance plus its credit minus its
        /// debit. The opening row has no values, so it keeps its own balance. For example, opening
        /// 100, then credit 50, then debit 30 gives 100, 150, 120.
        /// </summary>
        private void calculaSaldos() {
            decimal? saldoAnterior = adiantamentos.Itens.First().Saldo;
            foreach (var adiantamento in adiantamentos.Itens) {
                adiantamento.Saldo = saldoAnterior + (adiantamento.ValorCredito ?? 0) - (adiantamento.ValorDebito ?? 0);
                saldoAnterior = adiantamento.Saldo.GetValueOrDefault();
            }
        }
    }
}
