/*
 * Keeps the chart of accounts in a per-database cache and serves lookups from it, while writes go
 * through the data context table. The cache property loads every account once through the
 * QueryContas projection and keeps it in the context that CacheProvider returns for the current
 * database name. The query methods filter that in-memory list or use its lookups by id and by
 * reduced code, and the "SemUsarCache" variants go to the database instead. The save and delete
 * methods only queue changes on the table and leave the cache as it is. AtualizaCache clears it,
 * so the next read reloads from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using Domain.ContabilidadeGerencial;
using DataAccess.Entity;
using Constants;
using DataAccess.Cache;

namespace DataAccess.Repository
{
    public class ContaContabilRepository : RepositoryBase, IContaContabilRepository
    {
        #region Propriedades

        /// <summary>
        /// Deferred query that maps each account row onto a business object, so each enumeration
        /// runs a new database query. The cache loader and the uncached lookups use it.
        /// </summary>
        private IQueryable<ContaContabilBO> QueryContas
        {
            get
            {
                var query = from conta in Db.GetTable<ContaContabilEntity>()
                            select new ContaContabilBO
                            {
                                Ativa = conta.Ativa,
                                CodigoReduzido = conta.CodigoReduzido,
                                Grau = conta.Grau,
                                GrupoDeOrcamentoAgricola = conta.GrupoDeOrcamentoAgricola,
                                Id = conta.Id,
                                IdContaDaDfc = conta.IdContaDaDfc,
                                IdContaMae = conta.IdContaMae,
                                IdContaIRPF = conta.IdContaIRPF,
                                IsEbitda = conta.IsEbitda,
                                Natureza = conta.Natureza,
                                Nome = conta.Nome,
                                GrupoDoDRE = conta.GrupoDoDRE,
                                SequenciaClassificacao = conta.SequenciaClassificacao,
                                TipoDeCustoVariavel = conta.TipoDeCustoVariavel,
                                Classificacao = conta.Classificacao,
                                ClassificacaoDestino = conta.ClassificacaoDestino,
                                TimeStamp = conta.TimeStamp,
                            };
                return query;
            }
        }
        /// <summary>
        /// Keyed by the connection's database name, so each database gets its own account list. On
        /// first access ContasContabeis is null and the whole table is read and stored. Later calls
        /// reuse it until AtualizaCache sets it back to null.
        /// </summary>
        private ContaContabilCache cache
        {
            get
            {                
                var context = CacheProvider.RecuperaCache(Db.Connection.Database);
                return context.ContasContabeis ?? (context.ContasContabeis = new ContaContabilCache(QueryContas.ToList()));
            }
        }

        #endregion
        #region Métodos de consulta
        
        public List<ContaContabilBO> ListaContas()
        {
            return cache.Contas;
        }
        public List<ContaContabilBO> ListaContas(IEnumerable<int> ids)
        {
            return cache.Contas.Where(c => ids.Contains(c.Id)).ToList();
        }
        /// <summary>
        /// Keeps the report groups of the result statement at the deepest level only. For example,
        /// if the maximum Grau is 5, a grade-3 account in a report group is left out. Max throws on
        /// an empty cache.
        /// </summary>
        public List<ContaContabilBO> ListaContasDoDRE()
        {
            var grau = cache.Contas.Max(c => c.Grau);
            return cache.Contas.Where(c => Constants.Constants.GruposDoDRE.GruposParaRelatorio.Contains(c.GrupoDoDRE) && c.Grau == grau).ToList();
        }
        /// <summary>
        /// Reads the table directly, so rows written after the cache was filled are included.
        /// </summary>
        public List<ContaContabilBO> ListaContasSemUsarCache()
        {
            return  QueryContas.ToList();
        }

        public ContaContabilBO ConsultaConta(int idConta)
        {
            // Returns null instead of throwing when the id is unknown.
            return cache.ContasPorId.ContainsKey(idConta) ? cache.ContasPorId[idConta] : null;
        }
        public ContaContabilBO ConsultaContaSemUsarCache(int idConta)
        {
            return QueryContas.FirstOrDefault(c => c.Id == idConta);
        }
        public ContaContabilBO ConsultaContaPeloCodigoReduzido(int codigoReduzido)
        {
            return cache.ContasPorCodigo.ContainsKey(codigoReduzido) ? cache.ContasPorCodigo[codigoReduzido] : null;
        }
 
        /// <summary>
        /// The parameter value is treated as a reduced code, not an Id, and the lookup goes through
        /// the cache's by-code map. The result is null when no account has that code.
        /// </summary>
        public ContaContabilBO ConsultaContaParametrizada(string nomeDoParametro)
        {
            ParametroDeSistemaRepository repPrm = new ParametroDeSistemaRepository();
            int idConta = repPrm.ValorDeParametroAsInt(nomeDoParametro);

            return ConsultaContaPeloCodigoReduzido(idConta);
        }
 
        public List<ContaContabilBO> ConsultaContasParametrizadas(string nomeDoParametro)
        {
            ParametroDeSistemaRepository repPrm = new ParametroDeSistemaRepository();
            var codigosReduzidos = repPrm.ValorDeParametroAsIntList(nomeDoParametro);

            // A missing or empty parameter list gives an empty list rather than every account.
            if (codigosReduzidos == null || !codigosReduzidos.Any())
                return new List<ContaContabilBO>();

            var query = from conta in cache.Contas
                        where codigosReduzidos.Contains(conta.CodigoReduzido)
                        select conta;
            return query.ToList();
        }

        /// <summary>
        /// Maps each "CONTA_CONTABIL_" parameter name to its account. For example, with X=15 and
        /// Y=0, only 15 goes into codigosReduzidos. Y is then skipped because no filtered account
        /// has code 0. A parameter whose code matches no account is also skipped.
        /// </summary>
        public Dictionary<string, ContaContabilBO> ListaContasParametrizadas()
        {
            ParametroDeSistemaRepository repPrm = new ParametroDeSistemaRepository();
            var todasAsContasPrm = from prm in repPrm.ListaParametros() where prm.Nome.StartsWith("CONTA_CONTABIL_") && prm.Valor != null select prm;
            var listaContasPrm = todasAsContasPrm.ToList();
            var codigosReduzidos = listaContasPrm.Where(p => p.ValorAsInt > 0).Select(p => p.ValorAsInt).ToList();
            var contas = cache.Contas.Where(c => codigosReduzidos.Contains(c.CodigoReduzido)).ToList();
            var dict = new Dictionary<string, ContaContabilBO>();
            foreach (var parametro in listaContasPrm)
            {
                var conta = contas.Where(c => c.CodigoReduzido == parametro.ValorAsInt).FirstOrDefault();
                if (conta == null)
                    continue;
                dict.Add(parametro.Nome, conta);
            }
            return dict;
        }

        /// <summary>
        /// Throws when the cache holds no accounts, unlike ConsultaMaiorCodigoReduzido.
        /// </summary>
        public int ConsultaMaiorGrau()
        {
            return cache.Contas.Max(c => c.Grau);
        }

        public int ConsultaMaiorCodigoReduzido()
        {
            //caso não tenha nenhuma conta na base, pega a exceção e retorna 0 como default
            try
            {
                return cache.Contas.Max(c => c.CodigoReduzido);
            }
            catch
            {
                return 0;
            }
        }

        #endregion
        #region Métodos de alteração

        /// <summary>
        /// Id 0 marks a new account, which is queued for insert. Any other Id must already exist in
        /// the table, or an exception names the account. Changes stay pending because nothing here
        /// submits them, and the cache is not reset.
        /// </summary>
        public void Salva(ContaContabilBO conta)
        {
            if (conta.Id == 0)
            {
                ContaContabilEntity entity = new ContaContabilEntity();
                // Hooks the business object to the entity's change notifications so it can see
                // values the entity takes, such as the generated key after insert.
                entity.PropertyChanged += conta.EntityChanged;
                adapta(conta, entity);
                Db.GetTable<ContaContabilEntity>().InsertOnSubmit(entity);
            }
            else
            {
                ContaContabilEntity entity = Db.GetTable<ContaContabilEntity>().Cast<ContaContabilEntity>().Where(c => c.Id == conta.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Conta " + conta.Nome + " não encontrada!");
                adapta(conta, entity);
                entity.PropertyChanged += conta.EntityChanged;
            }
        }
        /// <summary>
        /// Loads the whole table into a dictionary once, so each existing account is found without
        /// a query per item. An unknown Id throws partway through, and the accounts handled before
        /// it stay queued.
        /// </summary>
        public void Salva(IEnumerable<ContaContabilBO> contas)
        {
            var entities = Db.GetTable<ContaContabilEntity>().Select(c => c).ToDictionary(c => c.Id);
            foreach(var conta in contas)
            {
                if (conta.Id == 0)
                {
                    ContaContabilEntity entity = new ContaContabilEntity();
                    adapta(conta, entity);
                    entity.PropertyChanged += conta.EntityChanged;
                    Db.GetTable<ContaContabilEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    if (!entities.ContainsKey(conta.Id)) throw new Exception("Conta " + conta.Nome + " não encontrada!");

                    var entity = entities[conta.Id];
                    entity.PropertyChanged += conta.EntityChanged;
                    adapta(conta, entity);
                }
            }
        }

        /// <summary>
        /// Throws when the id does not exist. The delete is only queued, and the cache keeps the
        /// account until AtualizaCache runs.
        /// </summary>
        public void Exclui(int idConta)
        {
            ContaContabilEntity entity = Db.GetTable<ContaContabilEntity>().Cast<ContaContabilEntity>().Where(c => c.Id == idConta).FirstOrDefault();
            if (entity == null) throw new Exception("Conta não encontrada!");       
            Db.GetTable<ContaContabilEntity>().DeleteOnSubmit(entity);
        }
        /// <summary>
        /// Clearing the reference is enough, because the cache property rebuilds the list on its
        /// next read.
        /// </summary>
        public void AtualizaCache()
        {
            var context = CacheProvider.RecuperaCache(Db.Connection.Database);
            context.ContasContabeis = null;
        }

        /// <summary>
        /// Copies every mapped field, including Id, from the business object onto the entity. The
        /// shared field mapping for inserts and updates lives here.
        /// </summary>
        private void adapta(ContaContabilBO bo, ContaContabilEntity entity)
        {
            entity.Ativa = bo.Ativa;
            entity.Classificacao = bo.Classificacao;
            entity.CodigoReduzido = bo.CodigoReduzido;
            entity.GrupoDoDRE = bo.GrupoDoDRE;
            entity.Grau = bo.Grau;
            entity.GrupoDeOrcamentoAgricola = bo.GrupoDeOrcamentoAgricola;
            entity.Id = bo.Id;
            entity.IdContaDaDfc = bo.IdContaDaDfc;
            entity.IdContaMae = bo.IdContaMae;
            entity.IdContaIRPF = bo.IdContaIRPF;
            entity.IsEbitda = bo.IsEbitda;
            entity.Natureza = bo.Natureza;
            entity.Nome = bo.Nome;
            entity.SequenciaClassificacao = bo.SequenciaClassificacao;
            entity.TipoDeCustoVariavel = bo.TipoDeCustoVariavel;
            entity.ClassificacaoDestino = bo.ClassificacaoDestino;
            // TimeStamp goes through Copia rather than plain assignment.
            Copia(bo.TimeStamp,  entity.TimeStamp);
        }

        #endregion
    }
}
