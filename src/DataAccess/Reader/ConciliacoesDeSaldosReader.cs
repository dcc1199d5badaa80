/*
 * Reads balance reconciliations in two shapes. Per account, it returns proxies ordered by Id. For
 * the current view, it joins a database view's IdConciliacao to reconciliation items that carry
 * their current-account data, then wraps the list in a ConciliacoesDeSaldoDTO.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Reader {
    public class ConciliacoesDeSaldosReader : BasicReader {
        private IQueryable<ConciliacaoDeSaldoProxy> QueryConciliacoesProxy {
            get {
                var query =
                    from conciliacao in Db.GetTable<ConciliacaoDeSaldoEntity>().OrderBy(c=>c.Id)
                    select new ConciliacaoDeSaldoProxy {
                        // The proxy takes Data.Value, while Item below copies Data as it is.
                        Data = conciliacao.Data.Value,
                        Id = conciliacao.Id,
                        IdContaCorrente = conciliacao.IdContaCorrente,
                        Saldo = conciliacao.Saldo
                    };
                return query;
            }
        }

        /// <summary>
        /// Inner join on the account, so a reconciliation whose IdContaCorrente matches no account
        /// row is left out.
        /// </summary>
        private IQueryable<ConciliacoesDeSaldoDTO.Item> QueryItens {
            get {
                var query =
                    from conciliacao in Db.GetTable<ConciliacaoDeSaldoEntity>()
                    join conta in Db.GetTable<ContaCorrenteEntity>() on conciliacao.IdContaCorrente equals conta.Id
                    select new ConciliacoesDeSaldoDTO.Item {
                        Data = conciliacao.Data,
                        Id = conciliacao.Id,
                        IdContaCorrente = conciliacao.IdContaCorrente,
                        IdEmpresa = conta.IdEmpresa,
                        IdUnidadeDeNegocio = conta.IdUnidadeDeNegocio,
                        IdUsuario = conciliacao.IdUsuario,
                        NomeDaContaCorrente = conta.Nome,
                        Saldo = conciliacao.Saldo,
                        TimeStamp = conciliacao.TimeStamp,
                        TipoDeConta = conta.TipoDeConta
                    };
                return query;
            }
        }

        /// <summary>
        /// The base query already orders by Id, and this ordering is applied again after the
        /// filter. An account with no reconciliations yields an empty list.
        /// </summary>
        public List<ConciliacaoDeSaldoProxy> ListaConciliacoesDaConta(int idContaCorrente) {
            return QueryConciliacoesProxy.Where(c=>c.IdContaCorrente == idContaCorrente).OrderBy(c => c.Id).ToList();
        }

        /// <summary>
        /// Only reconciliations whose Id appears in the view are returned. The join and the account
        /// data are fetched in the single query run by ToList.
        /// </summary>
        public ConciliacoesDeSaldoDTO ListaConciliacoesAtuais() {
            var conciliacoes =
                from ultimaConciliacao in Db.GetTable<UltimaConciliacaoDeSaldoEmContaCorrenteDBView>()
                join conciliacao in QueryItens on ultimaConciliacao.IdConciliacao equals conciliacao.Id
                select conciliacao;

            var dto =
                new ConciliacoesDeSaldoDTO {
                    Itens = conciliacoes.ToList()
                };
            return dto;
        }
    }
}
