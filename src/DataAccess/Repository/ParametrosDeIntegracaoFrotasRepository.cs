/*
 * Reads and saves the fleet-integration settings: one set of system parameters plus the rows of
 * OrigemDeIntegracaoEntity. Two deferred LINQ to SQL queries project those rows into DTOs, one
 * with only the accounting accounts and cost centers, the other with the full origin settings.
 * SalvaParametros writes the system parameters first, through a separate
 * ParametroDeSistemaRepository, and then brings the origin table in line with the list it is
 * given. Matching Ids are updated, unknown Ids are inserted and rows missing from the list are
 * deleted, all in one SubmitChanges. Generated Ids are then copied back into the caller's DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using Domain.Administracao;

namespace DataAccess.Repository
{
    public class ParametrosDeIntegracaoFrotasRepository : RepositoryBase, IParametrosDeIntegracaoFrotasRepository
    {
        /// <summary>
        /// Deferred projection of every origin row into its accounting rule. It has no ordering,
        /// and nothing runs against the database until a caller enumerates it or applies
        /// FirstOrDefault.
        /// </summary>
        private IQueryable<RegraDeContabilizacaoDeComprasJMKDTO> QueryRegrasDeContabilizacao
        {
            get
            {
                var query = from origem in Db.GetTable<OrigemDeIntegracaoEntity>()
                            select new RegraDeContabilizacaoDeComprasJMKDTO()
                            {
                                IdCentroDeCustos = origem.IdCentroDeCustos,
                                IdCliente = origem.IdCliente,
                                IdContaCreditoFornecedores = origem.IdContaCreditoFornecedores,
                                IdContaCreditoRebates = origem.IdContaCreditoRebates,
                                IdContaDebito = origem.IdContaDebito,
                                IdUnidadeDeNegocio = origem.IdUnidadeDeNegocio,
                                IdContaDebitoValorNaoReembolsavel = origem.IdContaDebitoValorNaoReembolsavel,
                                IdCentroDeCustoValorNaoReembolsavel = origem.IdCentroDeCustoValorNaoReembolsavel,
                                TimeStamp = origem.TimeStamp
                            };

                return query;
            }
        }

        /// <summary>
        /// Deferred projection of the full origin settings, ordered by Id, including connection
        /// fields and the three counters that adapta never lets decrease.
        /// </summary>
        private IQueryable<ParametrosDeIntegracaoFrotasDTO.Origem> QueryOrigens
        {
            get
            {
                var query = from origem in Db.GetTable<OrigemDeIntegracaoEntity>().OrderBy(origem => origem.Id)
                            select new ParametrosDeIntegracaoFrotasDTO.Origem()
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

        public List<RegraDeContabilizacaoDeComprasJMKDTO> ListaRegrasDeContabilizacaoDeCompras()
        {
            return QueryRegrasDeContabilizacao.ToList();
        }

        /// <summary>
        /// Returns null when no origin has this IdCliente. If several origins share it, the row
        /// returned is not fixed, because the underlying query has no ordering.
        /// </summary>
        public RegraDeContabilizacaoDeComprasJMKDTO ConsultaRegraDeContabilizacaoDeCompras(int idCliente)
        {
            return QueryRegrasDeContabilizacao.FirstOrDefault(r => r.IdCliente == idCliente);
        }

        public List<ParametrosDeIntegracaoFrotasDTO.Origem> ListaOrigens()
        {
            return QueryOrigens.ToList();
        }

        /// <summary>
        /// The system parameters are saved before the origins; salvaOrigens also writes the
        /// generated Ids back into parametros.Origens.
        /// </summary>
        public void SalvaParametros(ParametrosDeIntegracaoFrotasDTO parametros)
        {
            salvaParametros(parametros);
            salvaOrigens(parametros.Origens);
        }

        private void salvaParametros(ParametrosDeIntegracaoFrotasDTO parametros)
        {
            ParametroDeSistemaRepository repo = new ParametroDeSistemaRepository();
            // Each value is stored as text. Booleans become "Sim" or "Não", and missing nullable
            // Ids become null; for example IdContaDeEmail 5 is stored as "5".
            repo.ConsultaParametro("DORNEVO_EMAILS_A_NOTIFICAR").Valor = parametros.EmailsANotificar;
            repo.ConsultaParametro("DORNEVO_RETORNO_FORNECEDORES_ATIVO").Valor = parametros.RetornoFornecedoresAtivo ? "Sim" : "Não";
            repo.ConsultaParametro("DORNEVO_RETORNO_CLIENTES_ATIVO").Valor = parametros.RetornoClientesAtivo ? "Sim" : "Não";
            repo.ConsultaParametro("DORNEVO_ID_CONTA_DE_EMAIL").Valor = !parametros.IdContaDeEmail.HasValue ? null : parametros.IdContaDeEmail.Value.ToString();
            repo.ConsultaParametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS").Valor = !parametros.IdItemDeEstoquePecas.HasValue ? null : parametros.IdItemDeEstoquePecas.Value.ToString();
            repo.ConsultaParametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS").Valor = !parametros.IdItemDeEstoqueServicos.HasValue ? null : parametros.IdItemDeEstoqueServicos.Value.ToString();
            // Intervals are written with ToString, so a value of 30 is stored as "30".
            repo.ConsultaParametro("DORNEVO_INTERVALO_ENTRE_RETORNOS_FORNECEDORES").Valor = parametros.IntervaloEntreRetornosFornecedores.ToString();
            repo.ConsultaParametro("DORNEVO_INTERVALO_ENTRE_RETORNOS_CLIENTES").Valor = parametros.IntervaloEntreRetornosClientes.ToString();
            repo.ConsultaParametro("DORNEVO_INTERVALO_ENTRE_LEITURAS").Valor = parametros.IntervaloEntreLeituras.ToString();
            repo.ConsultaParametro("DORNEVO_LEITURA_ATIVA").Valor = parametros.LeituraAtiva ? "Sim" : "Não";
            repo.ConsultaParametro("DORNEVO_NOTIFICACAO_ATIVA").Valor = parametros.NotificacaoAtiva ? "Sim" : "Não";

            // The same eleven parameter names are looked up again and passed together to
            // repo.SalvaParametros, which does the persisting.
            List<ParametroDeSistemaBO> parametrosBO = new List<ParametroDeSistemaBO>()
            {
                repo.ConsultaParametro("DORNEVO_EMAILS_A_NOTIFICAR"),
                repo.ConsultaParametro("DORNEVO_RETORNO_FORNECEDORES_ATIVO"),
                repo.ConsultaParametro("DORNEVO_RETORNO_CLIENTES_ATIVO"),
                repo.ConsultaParametro("DORNEVO_ID_CONTA_DE_EMAIL"),
                repo.ConsultaParametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS"),
                repo.ConsultaParametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS"),
                repo.ConsultaParametro("DORNEVO_INTERVALO_ENTRE_RETORNOS_FORNECEDORES"),
                repo.ConsultaParametro("DORNEVO_INTERVALO_ENTRE_RETORNOS_CLIENTES"),
                repo.ConsultaParametro("DORNEVO_INTERVALO_ENTRE_LEITURAS"),
                repo.ConsultaParametro("DORNEVO_LEITURA_ATIVA"),
                repo.ConsultaParametro("DORNEVO_NOTIFICACAO_ATIVA")
            };

            repo.SalvaParametros(parametrosBO);
        }

        private void salvaOrigens(List<ParametrosDeIntegracaoFrotasDTO.Origem> origens)
        {
            try
            {
                // Loads all existing origins keyed by Id. Matched keys are removed in the loop, so
                // whatever remains afterwards is exactly the set of rows absent from the incoming
                // list.
                Dictionary<Int32, OrigemDeIntegracaoEntity> entities = Db.GetTable<OrigemDeIntegracaoEntity>().ToDictionary(i => i.Id);
                List<OrigemDeIntegracaoEntity> origensAtualizadas = new List<OrigemDeIntegracaoEntity>();

                foreach (ParametrosDeIntegracaoFrotasDTO.Origem bo in origens)
                {
                    OrigemDeIntegracaoEntity entity;

                    // Example: the table holds Ids 1, 2 and 3 and the list holds Ids 1 and 0. Then
                    // 1 is updated, 0 is inserted as a new row, and 2 and 3 are deleted.
                    if (entities.ContainsKey(bo.Id))
                    {
                        entity = entities[bo.Id];
                        // Removing the key keeps the row from being deleted. If the same Id
                        // appears twice in the list, the second occurrence no longer finds it and
                        // is inserted as a new entity.
                        entities.Remove(bo.Id);
                    }
                    else
                    {
                        entity = new OrigemDeIntegracaoEntity();
                        // The new entity is registered before adapta fills it; its values are only
                        // sent when SubmitChanges runs.
                        Db.GetTable<OrigemDeIntegracaoEntity>().InsertOnSubmit(entity);
                    }

                    adapta(bo, entity);

                    // This list is filled in the same order as origens, so index i in both refers
                    // to the same origin; the copy-back loop relies on that.
                    origensAtualizadas.Add(entity);
                }

                // Rows left in the dictionary were not sent by the caller, so they are removed
                // from the table.
                if (entities.Any())
                    Db.GetTable<OrigemDeIntegracaoEntity>().DeleteAllOnSubmit(entities.Values);

                // One submit applies all inserts, updates and deletes together.
                Db.SubmitChanges();
                
                // After the submit, inserted entities carry their database Ids, which are copied
                // back by position into the caller's DTOs.
                for (int indice = 0; indice < origens.Count; indice++)
                {
                    origens[indice].Id = origensAtualizadas[indice].Id;
                }
            }
            catch (Exception e)
            {
                // A violation of constraint ORIGEMDEINTEGRACAO_FK01 is reported as "Cliente
                // inexistente!". Uppercasing the message makes the match case-insensitive, and any
                // other error is rethrown unchanged by throw.
                if (e.Message.ToUpper().Contains("ORIGEMDEINTEGRACAO_FK01"))
                    throw new Exception("Cliente inexistente!");

                throw;
            }
        }

        /// <summary>
        /// Copies every DTO field onto the entity, including Id. The three counters instead keep
        /// the larger of the incoming and stored values. For example, a stored NumeroDeOrcamentos
        /// of 120 with 100 incoming stays 120, while 130 incoming becomes 130.
        /// </summary>
        private void adapta(ParametrosDeIntegracaoFrotasDTO.Origem bo, OrigemDeIntegracaoEntity entity)
        {
            entity.DescontoContratualPecas = bo.DescontoContratualPecas;
            entity.DescontoContratualServicos = bo.DescontoContratualServicos;
            entity.DiasVencimentoFaturas = bo.DiasVencimentoFaturas;
            entity.Id = bo.Id;
            entity.IdCentroDeCustos = bo.IdCentroDeCustos;
            entity.IdCentroDeCustoValorNaoReembolsavel = bo.IdCentroDeCustoValorNaoReembolsavel;
            entity.IdCliente = bo.IdCliente;
            entity.IdContaDebitoValorNaoReembolsavel = bo.IdContaDebitoValorNaoReembolsavel;
            entity.IdContaCreditoFornecedores = bo.IdContaCreditoFornecedores;
            entity.IdContaCreditoRebates = bo.IdContaCreditoRebates;
            entity.IdContaDebito = bo.IdContaDebito;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.IsNotificarFornecedores = bo.IsNotificarFornecedores;
            entity.IsNomearXmlComChaveDeAcesso = bo.IsNomearXmlComChaveDeAcesso;
            entity.MetodoDeCalculoVencimentoFaturas = bo.MetodoDeCalculoVencimentoFaturas;
            entity.NomeDoBancoDeDados = bo.NomeDoBancoDeDados;
            entity.NomeDoServidor = bo.NomeDoServidor;
            entity.NomeDoUsuario = bo.NomeDoUsuario;
            entity.Porta = bo.Porta;
            entity.Senha = bo.Senha;
            entity.NumeroDeOrcamentos = bo.NumeroDeOrcamentos > entity.NumeroDeOrcamentos ? bo.NumeroDeOrcamentos : entity.NumeroDeOrcamentos;
            entity.NumeroDeOrdensDeServico = bo.NumeroDeOrdensDeServico > entity.NumeroDeOrdensDeServico ? bo.NumeroDeOrdensDeServico : entity.NumeroDeOrdensDeServico;
            entity.NumeroDeTaxasAdm = bo.NumeroDeTaxasAdm > entity.NumeroDeTaxasAdm ? bo.NumeroDeTaxasAdm : entity.NumeroDeTaxasAdm;
        }
    }
}
