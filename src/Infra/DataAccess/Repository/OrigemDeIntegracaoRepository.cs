/*
 * Loads and stores integration-origin settings, mapping OrigemDeIntegracaoEntity rows to
 * OrigemDeIntegracaoBO objects and back. Reads share one projection that carries every column,
 * including the server, database, user, port and password fields. SalvaOrigens walks the given
 * objects, queuing inserts for new ones and changing tracked entities for existing ones through
 * Adapta. These changes stay pending on the data context until the caller submits them.
 */
using DataAccess.Entity;
using Domain.Compras;
using Domain.entity;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class OrigemDeIntegracaoRepository : RepositoryBase, IOrigemDeIntegracaoRepository
    {
        /// <summary>
        /// This is a deferred projection. ListaOrigens loads every row, while
        /// ConsultaOrigemRelacionadaAoCliente adds its filter before the query runs.
        /// </summary>
        IQueryable<OrigemDeIntegracaoBO> QueryOrigens {
            get
            {
                return Db.GetTable<OrigemDeIntegracaoEntity>()
                    .Select(origem => new OrigemDeIntegracaoBO
                      {
                          DescontoContratualPecas = origem.DescontoContratualPecas,
                          DescontoContratualServicos = origem.DescontoContratualServicos,
                          DiasVencimentoFaturas = origem.DiasVencimentoFaturas,
                          Id = origem.Id,
                          IdCentroDeCustoValorNaoReembolsavel = origem.IdCentroDeCustoValorNaoReembolsavel,
                          IdCentroDeCustos = origem.IdCentroDeCustos,
                          IdCliente = origem.IdCliente,
                          IdContaCreditoFornecedores = origem.IdContaCreditoFornecedores,
                          IdContaCreditoRebates = origem.IdContaCreditoRebates,
                          IdContaDebito = origem.IdContaDebito,
                          IdContaDebitoValorNaoReembolsavel = origem.IdContaDebitoValorNaoReembolsavel,
                          IdTipoDeEntrada = origem.IdTipoDeEntrada,
                          IdUnidadeDeNegocio = origem.IdUnidadeDeNegocio,
                          IsNomearXmlComChaveDeAcesso = origem.IsNomearXmlComChaveDeAcesso,
                          IsNotificarFornecedores = origem.IsNotificarFornecedores,
                          MetodoDeCalculoVencimentoFaturas = origem.MetodoDeCalculoVencimentoFaturas,
                          NomeDoBancoDeDados = origem.NomeDoBancoDeDados,
                          NomeDoLinkedServer = origem.NomeDoLinkedServer,
                          NomeDoServidor = origem.NomeDoServidor,
                          NomeDoUsuario = origem.NomeDoUsuario,
                          NumeroDeOrcamentos = origem.NumeroDeOrcamentos,
                          NumeroDeOrdensDeServico = origem.NumeroDeOrdensDeServico,
                          NumeroDeTaxasAdm = origem.NumeroDeTaxasAdm,
                          Porta = origem.Porta,
                          Senha = origem.Senha,
                          TimeStamp = origem.TimeStamp,                         
                      });
            }
        }

        public List<OrigemDeIntegracaoBO> ListaOrigens()
        {
            return QueryOrigens.ToList();
        }

        public OrigemDeIntegracaoBO ConsultaOrigemRelacionadaAoCliente(int idCliente)
        {
            // Returns null when the client has no origin. No ordering is applied, so if several
            // rows share an IdCliente, which one comes first is not fixed.
            return QueryOrigens.FirstOrDefault(o => o.IdCliente == idCliente);
        }

        public void SalvaOrigens(IEnumerable<OrigemDeIntegracaoBO> origens)
        {
            // An empty sequence queues nothing.
            foreach (var bo in origens)
            {
                var table = Db.GetTable<OrigemDeIntegracaoEntity>();
                // Each iteration reads the whole table again into a dictionary keyed by Id.
                // Entities queued for insert earlier in the loop are not in the database yet, so
                // they are missing from it.
                var dictionary = table.ToDictionary(e => e.Id);

                // Here an Id of 0, not a null TimeStamp as in the cheque repository, marks a new
                // origin. Adapta never assigns Id, so the new entity keeps its default Id.
                if (bo.Id == 0)
                {
                    var entity = new OrigemDeIntegracaoEntity();
                    // The handler is attached before Adapta runs, so any PropertyChanged the
                    // entity raises while its fields are copied reaches the business object's
                    // EntityChanged.
                    entity.PropertyChanged += bo.EntityChanged;

                    Adapta(bo, entity);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // An unknown non-zero Id throws. Origins earlier in the sequence have already
                    // been queued on the context and stay pending there.
                    if (!dictionary.ContainsKey(bo.Id))
                        throw new System.Exception(string.Format("Origem de integração {0} - {1} não encontrada!", bo.Id, bo.NomeDoLinkedServer));

                    var entity = dictionary[bo.Id];
                    entity.PropertyChanged += bo.EntityChanged;

                    Adapta(bo, entity);
                }
            }                           
        }

        /// <summary>
        /// Copies every mapped field except Id. The entity keeps the Id it was loaded with, or its
        /// default for a new row.
        /// </summary>
        void Adapta(OrigemDeIntegracaoBO bo, OrigemDeIntegracaoEntity entity)
        {
            // TimeStamp goes through Copia instead of being assigned like the other fields.
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DescontoContratualPecas = bo.DescontoContratualPecas;
            entity.DescontoContratualServicos = bo.DescontoContratualServicos;
            entity.DiasVencimentoFaturas = bo.DiasVencimentoFaturas;
            entity.IdCentroDeCustoValorNaoReembolsavel = bo.IdCentroDeCustoValorNaoReembolsavel;
            entity.IdCentroDeCustos = bo.IdCentroDeCustos;
            entity.IdCliente = bo.IdCliente;
            entity.IdContaCreditoFornecedores = bo.IdContaCreditoFornecedores;
            entity.IdContaCreditoRebates = bo.IdContaCreditoRebates;
            entity.IdContaDebito = bo.IdContaDebito;
            entity.IdContaDebitoValorNaoReembolsavel = bo.IdContaDebitoValorNaoReembolsavel;
            entity.IdTipoDeEntrada = bo.IdTipoDeEntrada;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;            
            entity.IsNomearXmlComChaveDeAcesso = bo.IsNomearXmlComChaveDeAcesso;
            entity.IsNotificarFornecedores = bo.IsNotificarFornecedores;
            entity.MetodoDeCalculoVencimentoFaturas = bo.MetodoDeCalculoVencimentoFaturas;
            entity.NomeDoBancoDeDados = bo.NomeDoBancoDeDados;
            entity.NomeDoLinkedServer = bo.NomeDoLinkedServer;
            entity.NomeDoServidor = bo.NomeDoServidor;
            entity.NomeDoUsuario = bo.NomeDoUsuario;
            entity.NumeroDeOrcamentos = bo.NumeroDeOrcamentos;
            entity.NumeroDeOrdensDeServico = bo.NumeroDeOrdensDeServico;
            entity.NumeroDeTaxasAdm = bo.NumeroDeTaxasAdm;
            entity.Porta = bo.Porta;
            entity.Senha = bo.Senha;
        }
    }
}
