/*
 * Serves ContaCorrenteBO records from a cache kept per database, and queues their inserts, updates
 * and deletes on the data context. The first read through Cache loads every account row and every
 * permission row, attaches each account's authorized user ids, and stores the result in that
 * database's cache context. Later reads filter that in-memory list, and the permitted-account
 * methods match it against Db.IdUsuario. Salva writes the account fields first and then reconciles
 * the permission rows against IdsUsuariosAutorizados.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using Domain;
using Domain.entity;
using Domain.Financeiro;
using Domain.interfaces;

namespace DataAccess.Repository
{
   public class ContaCorrenteRepository : RepositoryBase, IContaCorrenteRepository
   {
      /// <summary>
      /// Deferred projection of account rows into ContaCorrenteBO. It sets no authorized users, so
      /// results from here carry only the IdsUsuariosAutorizados list a new ContaCorrenteBO starts
      /// with.
      /// </summary>
      private IQueryable<ContaCorrenteBO> QueryContas
        {
         get
         {
            return Db.GetTable<ContaCorrenteEntity>().Select(c => new ContaCorrenteBO
            {
               AceitarRepeticaoDeNomeDeRetorno = c.AceitarRepeticaoDeNomeDeRetorno,
               AceitarRepeticaoDeSequenciaDeRetorno = c.AceitarRepeticaoDeSequenciaDeRetorno,
               Aceite = c.Aceite,
               CobrancaRegistrada = c.CobrancaRegistrada,
               CodigoAgencia = c.CodigoAgencia,
               CodigoAgenciaBeneficiarioFinal = c.CodigoAgenciaBeneficiarioFinal,
               CodigoDaCarteiraDeCobranca = c.CodigoDaCarteiraDeCobranca,
               CodigoDoCedente = c.CodigoDoCedente,
               CodigoDoConvenioDePagamentos = c.CodigoDoConvenioDePagamentos,
               CodigoTransmissaoCobranca = c.CodigoTransmissaoCobranca,
               DiaDeVencimento = c.DiaDeVencimento,
               Id = c.Id,
               IdBanco = c.IdBanco,
               IdBeneficiarioFinal = c.IdBeneficiarioFinal,
               IdContaContabil = c.IdContaContabil,
               IdContaCorrenteVinculada = c.IdContaCorrenteVinculada,
               IdEmpresa = c.IdEmpresa,
               IdUnidadeDeNegocio = c.IdUnidadeDeNegocio,
               InstrucoesCaixa = c.InstrucoesCaixa,
               Nome = c.Nome,
               NomeLogotipoBoleto = c.NomeLogotipoBoleto,
               Numero = c.Numero,
               NumeroContaBeneficiarioFinal = c.NumeroContaBeneficiarioFinal,
               NumeroDoArquivoDePagamentos = c.NumeroDoArquivoDePagamentos,
               PossuiCobranca = c.PossuiCobranca,
               ProximoNossoNumero = c.ProximoNossoNumero,
               Situacao = c.Situacao,
               TimeStamp = c.TimeStamp,
               TipoDeConta = c.TipoDeConta
            });
            }
         }

      /// <summary>
      /// Deferred projection of permission rows into account/user pairs, used only when the cache
      /// is built.
      /// </summary>
      private IQueryable<Permissao> QueryPermissoes
        {
         get
         {
            return Db.GetTable<PermissaoDeContaCorrenteEntity>().Select(p => new Permissao
            {
               IdConta = p.IdContaCorrente,
               IdUsuario = p.IdUsuario
            });
            }
         }

      private ContaCorrenteCache Cache
      {
         get
         {
            var contexto = CacheProvider.RecuperaCache(Db.Connection.Database);
            // The cache context is keyed by the connection's database name. The first access for
            // that database builds the account cache and stores it, and later accesses reuse the
            // stored one.
            var cache = contexto.ContasCorrentes == null ? contexto.ContasCorrentes = montaCache() : contexto.ContasCorrentes;
           return cache;
        }
      }

      public List<int> ListaIdsDasContasCorrentesPermitidas()
      {
         // An account counts as permitted when the current user's id is among its cached
         // authorized user ids.
         var idsContasPermitidas = Cache.Contas.Where(conta => conta.IdsUsuariosAutorizados.Contains(Db.IdUsuario)).Select(conta => conta.Id);
         return idsContasPermitidas.ToList();
      }

      public List<ContaCorrenteBO> ListaContas()
      {
         // Returns the cached list as is, with no permission filter.
         return Cache.Contas;
      }

      public List<ContaCorrenteBO> ListaContasPermitidas()
      {
         var idsDasContasPermitidas = ListaIdsDasContasCorrentesPermitidas();

         // Both sequences come from the same cache, so this returns the permitted accounts as full
         // objects, in cache order.
         return Cache.Contas.Where(c => idsDasContasPermitidas.Contains(c.Id)).ToList();
      }

      public List<ContaCorrenteBO> ListaContas(IEnumerable<int> idsContasCorrentes)
      {
         // The loop runs over the cache, so repeated ids in the input do not repeat accounts. For
         // example, ids {3, 3, 7} yield accounts 3 and 7 once each, and ids not in the cache are
         // ignored.
         var contas = Cache.Contas.Where(conta => idsContasCorrentes.Contains(conta.Id));
         return contas.ToList();
      }

      public List<ContaCorrenteBO> ListaContasDasEmpresas(IEnumerable<int> idsEmpresas)
      {
         var contas = Cache.Contas.Where(conta => idsEmpresas.Contains(conta.IdEmpresa));
         return contas.ToList();
      }

      public ContaCorrenteBO ConsultaConta(int idConta)
      {
         // Returns null for an unknown id instead of throwing.
         return Cache.ContasPorId.ContainsKey(idConta) ? Cache.ContasPorId[idConta] : null;
      }

      public ContaCorrenteBO ConsultaContaSemUsarCache(int idConta)
      {
         // Queries the database directly and returns null when no row has this id.
         return QueryContas.FirstOrDefault(c => c.Id == idConta);
      }

      public void Salva(ContaCorrenteBO conta)
      {
         salvaConta(conta);
         // The order matters: the account is adapted or queued first, then its permissions are
         // reconciled. With Table methods, both steps only queue changes for the context's next
         // submit.
         salvaPermissoes(conta);
      }

        public void Exclui(int idConta)
        {
            // Throws when no row has this id. Otherwise the delete is only queued.
            var contaExcluir = Db.GetTable<ContaCorrenteEntity>().Cast<ContaCorrenteEntity>().Where(c => c.Id == idConta).FirstOrDefault();
            if (contaExcluir == null)
                throw new System.Exception("Conta corrente não encontrada!");

            Db.GetTable<ContaCorrenteEntity>().DeleteOnSubmit(contaExcluir);
        }

        private ContaCorrenteCache montaCache()
      {
         var contas = QueryContas.ToList();
         // In the lookup, an account with no permission rows gets an empty group, so AddRange adds
         // nothing. For example, rows (1,10), (1,12) and (2,10) give account 1 users [10,12],
         // account 2 user [10], and account 3 none.
         var permissoes = QueryPermissoes.ToLookup(p => p.IdConta);

         foreach (var conta in contas)
         {
            conta.IdsUsuariosAutorizados.AddRange
               (
               permissoes[conta.Id].Select(p => p.IdUsuario).ToList()
               );
         }

         var cache = new ContaCorrenteCache(contas);
         return cache;
      }

      private void salvaConta(ContaCorrenteBO conta)
      {
         // An Id of 0 marks an account not yet stored, so a new entity is queued for insert
         // instead of loading an existing row.
         if (conta.Id == 0)
         {
            var novaConta = new ContaCorrenteEntity();

            adapta(conta, novaConta);

            // Subscribes the business object to the new entity's property change notifications.
            novaConta.PropertyChanged += conta.EntityChanged;

            Db.GetTable<ContaCorrenteEntity>().InsertOnSubmit(novaConta);
         }

         else
         {
            var contaCorrente = Db.GetTable<ContaCorrenteEntity>().Cast<ContaCorrenteEntity>().Where(c => c.Id == conta.Id).FirstOrDefault();

            if (contaCorrente == null)
               throw new System.Exception("Conta corrente não cadastrada!");

            // Copying onto the entity loaded through the context lets the context track the
            // changed fields as an update. A missing row throws instead.
            adapta(conta, contaCorrente   );

            contaCorrente.PropertyChanged += conta.EntityChanged;
         }
      }

      private void salvaPermissoes(ContaCorrenteBO conta)
      {
         var repositorioPermissoes = Db.GetTable<PermissaoDeContaCorrenteEntity>();

         // ToDictionary throws if one account has two rows for the same user.
         var permissoesExistentes =
            repositorioPermissoes
                  .Where(p => p.IdContaCorrente == conta.Id)
                  .ToDictionary(c => c.IdUsuario);

         // Each authorized user already in the dictionary is removed from it and kept, and each
         // one not found gets a new row. For example, existing {10,12} and authorized [10,15] keep
         // 10, insert 15 and leave 12 for deletion.
         foreach (var idUsuario in conta.IdsUsuariosAutorizados)
         {
            if (permissoesExistentes.ContainsKey(idUsuario))
               permissoesExistentes.Remove(idUsuario);

            else
            {
               var permissaoNova = new PermissaoDeContaCorrenteEntity
               {
                  IdContaCorrente = conta.Id,
                  IdUsuario = idUsuario
               };

               // For a new account, conta.Id is still 0 here. The new permission row is subscribed
               // to the business object's PropertyChanged.
               conta.PropertyChanged += permissaoNova.ContaCorrenteBOChanged;

               Db.GetTable<PermissaoDeContaCorrenteEntity>().InsertOnSubmit(permissaoNova);
            }
         }

         // Rows still in the dictionary belong to users no longer authorized, so they are queued
         // for deletion.
         if (permissoesExistentes.Any())
            Db.GetTable<PermissaoDeContaCorrenteEntity>().DeleteAllOnSubmit(permissoesExistentes.Values);
      }

        /// <summary>
        /// Copies each business field onto the entity, Id included.
        /// </summary>
        private void adapta(ContaCorrenteBO conta, ContaCorrenteEntity entity)
        {
            entity.AceitarRepeticaoDeSequenciaDeRetorno = conta.AceitarRepeticaoDeSequenciaDeRetorno;
            entity.AceitarRepeticaoDeNomeDeRetorno = conta.AceitarRepeticaoDeNomeDeRetorno;
            entity.Aceite = conta.Aceite;
            entity.CobrancaRegistrada = conta.CobrancaRegistrada;
            entity.CodigoAgencia = conta.CodigoAgencia;
            entity.CodigoAgenciaBeneficiarioFinal = conta.CodigoAgenciaBeneficiarioFinal;
            entity.CodigoDaCarteiraDeCobranca = conta.CodigoDaCarteiraDeCobranca;
            entity.CodigoDoCedente = conta.CodigoDoCedente;
            entity.CodigoDoConvenioDePagamentos = conta.CodigoDoConvenioDePagamentos;
            entity.CodigoTransmissaoCobranca = conta.CodigoTransmissaoCobranca;
            entity.DiaDeVencimento = conta.DiaDeVencimento;
            entity.Id = conta.Id;
            entity.IdBanco = conta.IdBanco;
            entity.IdBeneficiarioFinal = conta.IdBeneficiarioFinal;
            entity.IdContaContabil = conta.IdContaContabil;
            entity.IdContaCorrenteVinculada = conta.IdContaCorrenteVinculada;
            entity.IdEmpresa = conta.IdEmpresa;
            entity.IdUnidadeDeNegocio = conta.IdUnidadeDeNegocio;
            entity.InstrucoesCaixa = conta.InstrucoesCaixa;
            entity.Nome = conta.Nome;
            entity.NomeLogotipoBoleto = conta.NomeLogotipoBoleto;
            entity.Numero = conta.Numero;
            entity.NumeroContaBeneficiarioFinal = conta.NumeroContaBeneficiarioFinal;
            entity.NumeroDoArquivoDePagamentos = conta.NumeroDoArquivoDePagamentos;
            entity.PossuiCobranca = conta.PossuiCobranca;
            entity.ProximoNossoNumero = conta.ProximoNossoNumero;
            entity.Situacao = conta.Situacao;
            entity.TipoDeConta = conta.TipoDeConta;
            // TimeStamp is not assigned. It is passed to the inherited Copia together with the
            // entity's TimeStamp.
            Copia(conta.TimeStamp, entity.TimeStamp);
     }

      /// <summary>
      /// Pair type used only to group permission rows by account when the cache is built.
      /// </summary>
      private class Permissao
      {
         public int IdConta { get; set; }
         public int IdUsuario { get; set; }
      }

   }
}
