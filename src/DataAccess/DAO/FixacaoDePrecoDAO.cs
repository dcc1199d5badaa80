/*
 * Stores and queries price fixings that belong to a sales contract. Each public static method
 * creates a new DAO instance and hands off to a private instance method, which works through the
 * inherited Save or the db table. Saving turns a violation of the named unique constraint into a
 * readable message, and IsUnique lets callers check the same rule before saving.
 */
using Domain.entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.DAO {
    public class FixacaoDePrecoDAO : DAO<FixacaoDePreco> {
        //
        // métodos de classe
        //
        public static FixacaoDePreco SaveFixacaoDePreco(FixacaoDePreco fixacaoDePreco) {
            return new FixacaoDePrecoDAO().saveFixacaoDePreco(fixacaoDePreco);
        }

        public static List<FixacaoDePreco> GetFixacoesDePrecos(int idContrato) {
            return new FixacaoDePrecoDAO().getFixacoesDePrecos(idContrato);
        }

        public static bool IsUnique(FixacaoDePreco fixacaoDePreco) {
            return new FixacaoDePrecoDAO().isUnique(fixacaoDePreco);
        }


        //
        // métodos de instância
        //
        private FixacaoDePreco saveFixacaoDePreco(FixacaoDePreco fixacaoDePreco) {
            try {
                return Save(fixacaoDePreco);
            } catch (Exception e) {
                // The message is upper-cased first, so the constraint name matches in any case.
                // Only this constraint gets the friendly text; any other failure is rethrown
                // unchanged with its original stack trace.
                if (e.Message.ToUpper().Contains("FIXACAODEPRECO_UQ01"))
                    throw new Exception("Já existe um contrato de fixação com este número neste contrato de venda.");
                throw;
            }
        }

        private List<FixacaoDePreco> getFixacoesDePrecos(int idContrato) {
            var query = from fixacao in db.GetTable<FixacaoDePreco>()
                        where fixacao.IdContrato == idContrato
                        orderby fixacao.Id
                        select fixacao;
            return query.ToList();
        }

        /// <summary>
        /// True when no other fixing (one with a different Id) in the same contract has the same
        /// non-blank number. Stored numbers that are null or only whitespace are left out, so a
        /// fixing with a blank number is always reported unique.
        /// </summary>
        private bool isUnique(FixacaoDePreco fixacaoDePreco) {
            var query = from fixacao in db.GetTable<FixacaoDePreco>()
                        where
                            fixacao.Id != fixacaoDePreco.Id &&
                            fixacao.IdContrato == fixacaoDePreco.IdContrato &&
                            fixacao.NumeroDoContratoDeFixacao != null &&
                            fixacao.NumeroDoContratoDeFixacao.Trim().Length > 0 &&
                            fixacao.NumeroDoContratoDeFixacao == fixacaoDePreco.NumeroDoContratoDeFixacao
                        select fixacao;
            return !query.Any();
        }

    }
}
