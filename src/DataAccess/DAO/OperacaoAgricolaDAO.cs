/*
 * Checks whether an agricultural operation's name is free by looking for any other record, told
 * apart by Id, that has the same Nome. It returns true only when no such record exists, so for a
 * new entity with Id 0, every stored record with that name counts.
 */
using System.Linq;
using Domain.entity;
using DataAccess.Context;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class OperacaoAgricolaDAO : GenericDAO<OperacaoAgricolaEntity>
    {
        public bool IsUnique(OperacaoAgricolaEntity pOperacao)
        {
            var db = WorkingUnit.GetDb();

            var queryOperacoes = from operacao in db.GetTable<OperacaoAgricolaEntity>()
                                 where operacao.Nome == pOperacao.Nome && operacao.Id != pOperacao.Id
                                 select operacao;

            return !queryOperacoes.Any();
        }
    }
}
