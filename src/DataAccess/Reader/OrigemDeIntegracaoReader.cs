/*
 * Lists integration origins with every setting the DTO holds. These include discount rates,
 * invoice due-day rules, linked account, cost center and business unit ids, document counters, and
 * the server, database, port, user and password fields. QueryOrigens is public, so callers can add
 * their own filters before it runs, while ListaOrigens runs it as it is.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class OrigemDeIntegracaoReader : BasicReader
    {
        public IQueryable<OrigemDeIntegracaoDTO> QueryOrigens
        {
            get
            {
                var query =
                    from origem in Db.GetTable<OrigemDeIntegracaoEntity>().OrderBy(origem => origem.Id)

                    select new OrigemDeIntegracaoDTO
                    {
                        DescontoContratualPecas = origem.DescontoContratualPecas,
                        DescontoContratualServicos = origem.DescontoContratualServicos,
                        DiasVencimentoFaturas = origem.DiasVencimentoFaturas,
                        Id = origem.Id,
                        IdCentroDeCustos = origem.IdCentroDeCustos,
                        IdCliente = origem.IdCliente,
                        IdContaCreditoFornecedores = origem.IdContaCreditoFornecedores,
                        IdContaCreditoRebates = origem.IdContaCreditoRebates,
                        IdContaDebito = origem.IdContaDebito,
                        IdUnidadeDeNegocio = origem.IdUnidadeDeNegocio,
                        IdContaDebitoValorNaoReembolsavel = origem.IdContaDebitoValorNaoReembolsavel,
                        IdCentroDeCustoValorNaoReembolsavel = origem.IdCentroDeCustoValorNaoReembolsavel,
                        IsNomearXmlComChaveDeAcesso = origem.IsNomearXmlComChaveDeAcesso,
                        IsNotificarFornecedores = origem.IsNotificarFornecedores,
                        MetodoDeCalculoVencimentoFaturas = origem.MetodoDeCalculoVencimentoFaturas,
                        NomeDoBancoDeDados = origem.NomeDoBancoDeDados,
                        NomeDoServidor = origem.NomeDoServidor,
                        NomeDoUsuario = origem.NomeDoUsuario,
                        NumeroDeOrcamentos = origem.NumeroDeOrcamentos,
                        NumeroDeOrdensDeServico = origem.NumeroDeOrdensDeServico,
                        NumeroDeTaxasAdm = origem.NumeroDeTaxasAdm,
                        Porta = origem.Porta,
                        Senha = origem.Senha
                    };

                return query;
            }
        }

        /// <summary>
        /// Returns every origin in the table, ordered by Id, with no paging.
        /// </summary>
        public List<OrigemDeIntegracaoDTO> ListaOrigens()
        {
            return QueryOrigens.ToList();
        }
    }
}
