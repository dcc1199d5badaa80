/*
 * Reads and writes IRPF accounts, serving most reads from a per-database cache and writing through
 * the data context's ContaIRPFEntity table. The cache is built lazily from the QueryContas
 * projection on first access and is shared by every lookup method. Salva and Exclui only queue
 * inserts, updates and deletes on the context. ImportaPlanoDeContasGerencial replaces the whole
 * IRPF plan with a copy of ContaContabil through three raw SQL commands, then drops the cache so
 * the next read reloads it.
 */
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Entity;
using Domain;
using Domain.Administracao;
using Domain.interfaces;
using Domain.IRPF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Linq;
using System.Text;

namespace DataAccess.Repository
{
    public class ContaIRPFRepository : RepositoryBase, IContaIRPFRepository
    {
        #region Queries

        /// <summary>
        /// Deferred projection of every ContaIRPF row into a ContaIRPFBO; nothing runs until it is
        /// enumerated, and each enumeration queries the database again.
        /// </summary>
        private IQueryable<ContaIRPFBO> QueryContas
        {
            get
            {
                var query =
                    from conta in Db.GetTable<ContaIRPFEntity>()
                    select new ContaIRPFBO
                    {
                        Ativa = conta.Ativa,
                        CodigoReduzido = conta.CodigoReduzido,
                        Grau = conta.Grau,
                        Id = conta.Id,
                        IdContaMae = conta.IdContaMae,
                        Natureza = conta.Natureza,
                        Nome = conta.Nome,
                        GrupoDoDRE = conta.GrupoDoDRE,
                        SequenciaClassificacao = conta.SequenciaClassificacao,
                        Classificacao = conta.Classificacao,
                        ClassificacaoDestino = conta.ClassificacaoDestino,
                        TimeStamp = conta.TimeStamp
                    };

                return query;
            }
        }

        /// <summary>
        /// The cache entry is keyed by the database name of Db's connection. On first access it
        /// loads all accounts once and passes the list to Repositorio.Associa. Later accesses
        /// return the same entry until ImportaPlanoDeContasGerencial sets it to null.
        /// </summary>
        private ContaIRPFCache cache
        {
            get
            {
                CacheContext cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
                if (cacheContext.ContasIRPF != null)
                {
                    return cacheContext.ContasIRPF;
                }
                else
                {
                    cacheContext.ContasIRPF = new ContaIRPFCache(QueryContas.ToList());
                    Repositorio repositorio = new Repositorio();
                    repositorio.Associa(cacheContext.ContasIRPF.Contas);
                    return cacheContext.ContasIRPF;
                }
            }
        }

        /// <summary>
        /// The update runs before the delete so that no ContaContabil row still points at a
        /// ContaIRPF row being removed. The command joins the working unit's transaction.
        /// </summary>
        private DbCommand RemoveContasCommand
        {
            get
            {
                StringBuilder querySQL = new StringBuilder();
                querySQL.AppendLine("update ContaContabil set idContaIRPF = null;");
                querySQL.AppendLine("delete from ContaIRPF;");
                AppDataContext db = WorkingUnit.GetDb();
                DbCommand dbCommand = db.Connection.CreateCommand();
                dbCommand.Transaction = db.Transaction;
                dbCommand.CommandText = querySQL.ToString();
                return dbCommand;
            }
        }

        /// <summary>
        /// Copies ContaContabil into ContaIRPF while keeping the same ids, which is why
        /// identity_insert is switched on. Constraints are off during the insert and re-enabled
        /// "with check", which validates the copied rows. The CASE maps each DRE group, e.g.
        /// 'CUSTOS' to 'DESPESAS' and 'RECEITAS NÃO OPERACIONAIS' to 'RECEITAS'; any other value,
        /// null included, becomes 'NÃO SE APLICA'. ClassificacaoDestino is not in the column list.
        /// </summary>
        private DbCommand ImportaContasCommand
        {
            get
            {
                StringBuilder querySQL = new StringBuilder();
                querySQL.AppendLine("alter table ContaIRPF nocheck constraint all;");
                querySQL.AppendLine("set identity_insert ContaIRPF on;");
                querySQL.AppendLine("insert into ContaIRPF (id, idContaMae, natureza, grau, nome, classificacao, sequenciaClassificacao, ativa, codigoReduzido, grupoDoDRE) select id, idContaMae, natureza, grau, nome, classificacao, sequenciaClassificacao, ativa, codigoReduzido, case grupoDoDRE when 'RECEITA BRUTA' then 'RECEITAS' when 'RECEITAS NÃO OPERACIONAIS' then 'RECEITAS' when 'DEDUÇÕES DA RECEITA BRUTA' then 'DESPESAS' when 'CUSTOS' then 'DESPESAS' when 'DESPESAS' then 'DESPESAS' when 'DESPESAS NÃO OPERACIONAIS' then 'DESPESAS' else 'NÃO SE APLICA' end from ContaContabil;");
                querySQL.AppendLine("set identity_insert ContaIRPF off;");
                querySQL.AppendLine("alter table ContaIRPF with check check constraint all;");
                AppDataContext db = WorkingUnit.GetDb();
                DbCommand dbCommand = db.Connection.CreateCommand();
                dbCommand.Transaction = db.Transaction;
                dbCommand.CommandText = querySQL.ToString();
                return dbCommand;
            }
        }

        /// <summary>
        /// Works only because the import reused ContaContabil ids: each accounting account is
        /// linked to the IRPF account with its own id.
        /// </summary>
        private DbCommand VinculaContasCommand
        {
            get
            {
                StringBuilder querySQL = new StringBuilder();
                querySQL.AppendLine("update ContaContabil set idContaIRPF = id;");
                AppDataContext db = WorkingUnit.GetDb();
                DbCommand dbCommand = db.Connection.CreateCommand();
                dbCommand.Transaction = db.Transaction;
                dbCommand.CommandText = querySQL.ToString();
                return dbCommand;
            }
        }

        #endregion

        #region Operações e métodos de consulta de conta IRPF

        public List<ContaIRPFBO> ListaContas()
        {
            // Returns the cached list itself, not a copy, so a caller that changes it changes the
            // cache.
            return cache.Contas;
        }

        public List<ContaIRPFBO> ListaContas(List<int> ids)
        {
            // Order follows the cache, not ids; a repeated id in ids does not repeat an account.
            return cache.Contas.Where(c => ids.Contains(c.Id)).ToList();
        }

        public List<ContaIRPFBO> ListaContasDoDRE()
        {
            // Keeps only the deepest level: if grades run 1 to 4, only grade-4 accounts in a
            // report group are returned. On an empty cache Max throws.
            int grau = cache.Contas.Max(c => c.Grau);
            return cache.Contas.Where(c => Constants.Constants.GruposDoDRE.GruposParaRelatorio.Contains(c.GrupoDoDRE) && c.Grau == grau).ToList();
        }

        public List<ContaIRPFBO> ListaContasSemUsarCache()
        {
            // Bypasses the cache and queries the database on every call.
            return QueryContas.ToList();
        }

        public ContaIRPFBO ConsultaConta(int idConta)
        {
            // Returns null for an unknown id rather than throwing.
            return cache.ContasPorId.ContainsKey(idConta) ? cache.ContasPorId[idConta] : null;
        }

        public ContaIRPFBO ConsultaContaSemUsarCache(int idConta)
        {
            return QueryContas.FirstOrDefault(c => c.Id == idConta);
        }

        public ContaIRPFBO ConsultaContaPeloCodigoReduzido(int codigoReduzido)
        {
            return cache.ContasPorCodigo.ContainsKey(codigoReduzido) ? cache.ContasPorCodigo[codigoReduzido] : null;
        }

        public ContaIRPFBO ConsultaContaParametrizada(string nomeDoParametro)
        {
            var repositorioParametro = new ParametroDeSistemaRepository();
            // The parameter's value is read as a reduced code and resolved through the cache.
            int codigoReduzido = repositorioParametro.ValorDeParametroAsInt(nomeDoParametro);

            return ConsultaContaPeloCodigoReduzido(codigoReduzido);
        }

        public Dictionary<string, ContaIRPFBO> ListaContasParametrizadas()
        {
            // Only parameters named CONTA_CONTABIL_... with a non-null value are considered.
            var parametrosContaContabil = new ParametroDeSistemaRepository().ListaParametros().
                Where(parametro => parametro.Nome.StartsWith("CONTA_CONTABIL_") && parametro.Valor != null);
            var listaParametrosContaContabil = parametrosContaContabil.ToList();
            // Codes of zero or below are dropped here, so their parameters find no account below
            // and are skipped.
            var codigosReduzidos = listaParametrosContaContabil.Where(p => p.ValorAsInt > 0).Select(p => p.ValorAsInt).ToList();
            var contasParam = cache.Contas.Where(c => codigosReduzidos.Contains(c.CodigoReduzido)).ToList();

            Dictionary<string, ContaIRPFBO> dic = new Dictionary<string, ContaIRPFBO>();
            foreach (var parametro in listaParametrosContaContabil)
            {
                // If several accounts share the reduced code, the first in cache order is used;
                // parameters without a matching account are left out of the result.
                var conta = contasParam.Where(c => c.CodigoReduzido == parametro.ValorAsInt).FirstOrDefault();
                if (conta == null)
                    continue;

                // Add throws if two parameters share a name.
                dic.Add(parametro.Nome, conta);
            }

            return dic;
        }

        public int ConsultaMaiorGrau()
        {
            // Throws on an empty cache, since Max has no element to return.
            return cache.Contas.Max(c => c.Grau);
        }

        public int ConsultaMaiorCodigoReduzido()
        {
            // On an empty cache Max throws; any exception here yields 0.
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

        #region Métodos de persistência

        public void Salva(ContaIRPFBO conta)
        {
            ContaIRPFEntity entity;
            // An Id of 0 marks a new account, which is queued for insert; any other Id must
            // already exist in the table.
            if (conta.Id == 0)
            {
                entity = new ContaIRPFEntity();
                adapta(conta, entity);
                // The BO's EntityChanged handler is attached to the entity; here it is attached
                // after copying, while the update path attaches it before.
                entity.PropertyChanged += conta.EntityChanged;
                Db.GetTable<ContaIRPFEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Looks the row up by id in the database, not in the cache, and throws when it is
                // missing.
                entity = Db.GetTable<ContaIRPFEntity>().Cast<ContaIRPFEntity>().Where(c => c.Id == conta.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception("Conta " + conta.Nome + " não encontrada!");

                entity.PropertyChanged += conta.EntityChanged;
                adapta(conta, entity);
            }
        }

        public void Salva(IEnumerable<ContaIRPFBO> contas)
        {
            // Loads the whole table into a dictionary once, so that each account below costs a
            // lookup instead of a query.
            Dictionary<int, ContaIRPFEntity> entities = Db.GetTable<ContaIRPFEntity>().Select(c => c).ToDictionary(c => c.Id);
            foreach (ContaIRPFBO conta in contas)
            {
                ContaIRPFEntity entity;
                if (conta.Id == 0)
                {
                    entity = new ContaIRPFEntity();
                    adapta(conta, entity);
                    entity.PropertyChanged += conta.EntityChanged;
                    Db.GetTable<ContaIRPFEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    if (!entities.ContainsKey(conta.Id))
                        throw new Exception("Conta " + conta.Nome + " não encontrada!");
                    entity = entities[conta.Id];
                    entity.PropertyChanged += conta.EntityChanged;
                    adapta(conta, entity);
                }
            }
        }

        public void Exclui(int idConta)
        {
            Table<ContaIRPFEntity> entities = Db.GetTable<ContaIRPFEntity>();
            // Throws when the id is unknown; the delete is only queued until the context submits.
            ContaIRPFEntity entity = entities.Cast<ContaIRPFEntity>().Where(c => c.Id == idConta).FirstOrDefault();
            if (entity == null)
                throw new Exception("Conta não encontrada!");

            entities.DeleteOnSubmit(entity);
        }

        public void ImportaPlanoDeContasGerencial()
        {
            // Order matters: old rows must be unlinked and deleted before their ids can be
            // inserted again, and linking needs the imported rows to exist.
            RemoveContasCommand.ExecuteNonQuery();
            ImportaContasCommand.ExecuteNonQuery();
            VinculaContasCommand.ExecuteNonQuery();

            //Limpa o cache
            cache.Contas.Clear();
            cache.ContasPorCodigo.Clear();
            cache.ContasPorId.Clear();
            // Nulling the entry makes the next cache access rebuild it from the database.
            CacheProvider.RecuperaCache(Db.Connection.Database).ContasIRPF = null;
        }

        #endregion

        /// <summary>
        /// Copies every mapped field, Id included, so a new account's entity starts with Id 0.
        /// TimeStamp is passed to Copia rather than assigned.
        /// </summary>
        private void adapta(ContaIRPFBO bo, ContaIRPFEntity entity)
        {
            entity.Ativa = bo.Ativa;
            entity.Classificacao = bo.Classificacao;
            entity.ClassificacaoDestino = bo.ClassificacaoDestino;
            entity.CodigoReduzido = bo.CodigoReduzido;
            entity.GrupoDoDRE = bo.GrupoDoDRE;
            entity.Grau = bo.Grau;
            entity.Id = bo.Id;
            entity.IdContaMae = bo.IdContaMae;
            entity.Natureza = bo.Natureza;
            entity.Nome = bo.Nome;
            entity.SequenciaClassificacao = bo.SequenciaClassificacao;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }

    }
}
