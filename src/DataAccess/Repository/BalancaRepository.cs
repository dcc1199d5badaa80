/*
 * Reads and writes scale (balança) records through LINQ to SQL tables taken from the inherited Db
 * context. The list methods pass a query to montaBalancasProxy, which adds the name of the
 * blocking user and projects flat rows. ConsultaBalanca returns a DTO together with the ids of the
 * users allowed on that scale. SalvaBalanca must call salvaBalanca before salvaPermissoes, because
 * new permission rows need the id the database assigns on insert. Constraint violations are turned
 * into Portuguese messages by matching constraint names in the exception text.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using DataAccess.Context;

namespace DataAccess.Repository
{
    public partial class BalancaRepository : RepositoryBase
    {
        public List<BalancaProxy> ListaBalancas()
        {
            return montaBalancasProxy(Db.GetTable<BalancaEntity>().OrderBy(b => b.Id));
        }

        /// <summary>
        /// Returns only active scales that have a permission row for idUsuario. The anonymous-type
        /// join key matches the scale id and the user id together, and Distinct keeps a scale from
        /// appearing more than once when several permission rows match it.
        /// </summary>
        public List<BalancaProxy> ListaBalancasAutorizadas(int idUsuario)
        {
            return montaBalancasProxy((from balanca in Db.GetTable<BalancaEntity>()
                                       join permissao in Db.GetTable<PermissaoDeAcessoABalancaEntity>()
                                           on new { IdBalanca = balanca.Id, IdUsuario = idUsuario } equals new { IdBalanca = permissao.IdBalanca, IdUsuario = permissao.IdUsuario }
                                       where balanca.Ativa
                                       orderby balanca.Id
                                       select balanca
                        )
            .Distinct()
            .AsQueryable());
        }

        /// <summary>
        /// Returns null for an unknown id. Otherwise a second query fills IdsUsuariosAutorizados
        /// from the permission table, so the caller can edit the list and pass it back to
        /// SalvaBalanca.
        /// </summary>
        public BalancaDTO ConsultaBalanca(int id)
        {
            var balanca = montaBalancas(from b in Db.GetTable<BalancaEntity>().Cast<BalancaEntity>()
                                        where b.Id == id
                                        select b)
                .FirstOrDefault();

            if (balanca == null)
                return null;

            balanca.IdsUsuariosAutorizados = (from p in Db.GetTable<PermissaoDeAcessoABalancaEntity>()
                                              where p.IdBalanca == balanca.Id
                                              select p.IdUsuario)
                                             .ToList();
            return balanca;
        }

        /// <summary>
        /// Each step calls SubmitChanges on its own, so a permission error comes after the scale
        /// row has already been saved.
        /// </summary>
        public void SalvaBalanca(BalancaDTO balanca)
        {
            salvaBalanca(balanca);
            salvaPermissoes(balanca);
        }

        /// <summary>
        /// Throws when the id is not found instead of doing nothing. Only the scale row is queued
        /// for deletion here.
        /// </summary>
        public void ExcluiBalanca(int id)
        {
            BalancaEntity balanca = (from b in Db.GetTable<BalancaEntity>().Cast<BalancaEntity>()
                                     where b.Id == id
                                     select b)
                                     .FirstOrDefault();

            if (balanca == null)
                throw new System.Exception(string.Format("Balança {0} não encontrada!", id));

            Db.GetTable<BalancaEntity>().DeleteOnSubmit(balanca);
            Db.SubmitChanges();
        }

        /// <summary>
        /// The group join followed by DefaultIfEmpty is a left join, so a scale with no blocking
        /// user is still listed, with an empty user name. Example: IdUsuarioBloqueador null gives
        /// NomeDoUsuarioBloqueador "". The query runs against the database only at ToList.
        /// </summary>
        private List<BalancaProxy> montaBalancasProxy(IQueryable<BalancaEntity> queryBase)
        {
            var query = from balanca in queryBase
                        join usuario in Db.GetTable<UsuarioEntity>()
                            on balanca.IdUsuarioBloqueador equals usuario.Id into uls
                        from usuario in uls.DefaultIfEmpty()
                        select new BalancaProxy
                        {
                            Id = balanca.Id,
                            Nome = balanca.Nome,
                            Prefixo = balanca.Prefixo,
                            Situacao = balanca.Ativa ? "Ativa" : "Inativa",
                            Comunicacao = balanca.Comunicacao,
                            NomeDoUsuarioBloqueador = usuario == null ? string.Empty : usuario.Nome,
                            DataEHoraDoBloqueio = balanca.DataEHoraDoBloqueio,
                            IdBalancaAuxiliar = balanca.IdBalancaAuxiliar,
                            LayoutTicket = balanca.LayoutTicket,
                        };
            return query.ToList();
        }

        private void salvaBalanca(BalancaDTO balanca)
        {
            try
            {
                BalancaEntity entity;
                // An Id of 0 marks a new scale, which is inserted. Any other id must already
                // exist, or the method throws.
                if (balanca.Id == 0)
                {
                    entity = new BalancaEntity();
                    adapta(balanca, entity);
                    Db.GetTable<BalancaEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    entity = (from b in Db.GetTable<BalancaEntity>().Cast<BalancaEntity>()
                              where b.Id == balanca.Id
                              select b)
                            .FirstOrDefault();

                    if (entity == null)
                        throw new System.Exception(string.Format("Balança {0} não encontrada!", balanca.Id));

                    adapta(balanca, entity);
                }
                // After SubmitChanges the entity holds the database-generated Id and TimeStamp.
                // Copying them back lets salvaPermissoes use the real id, and gives the caller the
                // current timestamp.
                Db.SubmitChanges();

                balanca.Id = entity.Id;
                balanca.TimeStamp = entity.TimeStamp;
            }
            catch (System.Exception ex)
            {
                // ToUpper makes the constraint-name match case-insensitive. Errors that match no
                // known constraint are rethrown with a bare throw, which keeps the original stack
                // trace.
                if (ex.Message.ToUpper().Contains("BALANCA_UK01"))
                    throw new System.Exception("O nome " + balanca.Nome + " pertence a outra balança!");

                if (ex.Message.ToUpper().Contains("BALANCA_UK02"))
                    throw new System.Exception("O prefixo " + balanca.Prefixo + " pertence a outra balança!");

                if (ex.Message.ToUpper().Contains("BALANCA_FK01"))
                    throw new System.Exception("Empresa não cadastrada!");

                if (ex.Message.ToUpper().Contains("BALANCA_FK02"))
                    throw new System.Exception("Usuário bloqueador não cadastrado!");

                throw;
            }
        }

        private void salvaPermissoes(BalancaDTO balanca)
        {
            try
            {
                // Stored permissions are keyed by user id. ToDictionary throws if the same user
                // appears twice for this scale.
                var permissoesEmBanco = Db.GetTable<PermissaoDeAcessoABalancaEntity>()
                    .Where(e => e.IdBalanca == balanca.Id)
                    .ToDictionary(e => e.IdUsuario);

                foreach (var idUsuario in balanca.IdsUsuariosAutorizados)
                {
                    PermissaoDeAcessoABalancaEntity permissao;
                    // A matched permission is removed from the dictionary, so whatever remains
                    // afterwards is no longer wanted. Example: stored users {1,2,3} and DTO users
                    // {2,4} keep 2, insert 4, and delete 1 and 3.
                    if (permissoesEmBanco.ContainsKey(idUsuario))
                    {
                        permissao = permissoesEmBanco[idUsuario];
                        permissoesEmBanco.Remove(idUsuario);
                    }
                    else
                    {
                        permissao = new PermissaoDeAcessoABalancaEntity();
                        permissao.IdBalanca = balanca.Id;
                        permissao.IdUsuario = idUsuario;
                        Db.GetTable<PermissaoDeAcessoABalancaEntity>().InsertOnSubmit(permissao);
                    }
                }

                // The guard skips queuing a deletion when every stored permission was matched.
                if (permissoesEmBanco.Count > 0)
                    Db.GetTable<PermissaoDeAcessoABalancaEntity>().DeleteAllOnSubmit(permissoesEmBanco.Values);

                Db.SubmitChanges();
            }
            catch (System.Exception ex)
            {
                if (ex.Message.ToUpper().Contains("PERMISSAODEACESSOABALANCA_UK"))
                    throw new System.Exception("Permissão já consta no sistema!");

                if (ex.Message.ToUpper().Contains("PERMISSAODEACESSOABALANCA_FK01"))
                    throw new System.Exception(string.Format("Balança {0} inexistente!", balanca.Id));

                if (ex.Message.ToUpper().Contains("PERMISSAODEACESSOABALANCA_FK02"))
                    throw new System.Exception("Usuário inexistente!");

                throw;
            }
        }

        /// <summary>
        /// Copies every field from the DTO onto the entity, including Id, which stays 0 for a new
        /// scale. Serial fields and network fields are copied whatever the value of Comunicacao.
        /// </summary>
        private void adapta(BalancaDTO bo, BalancaEntity entity)
        {
            entity.Id = bo.Id;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.Nome = bo.Nome;
            entity.Prefixo = bo.Prefixo;
            entity.Ativa = bo.Ativa;

            entity.Comunicacao = bo.Comunicacao;
            entity.Porta = bo.Porta;
            entity.TaxaDeTransmissao = bo.TaxaDeTransmissao;
            entity.BitsDeDados = bo.BitsDeDados;
            entity.Paridade = bo.Paridade;
            entity.BitsDeParada = bo.BitsDeParada;
            entity.ControleDeFluxo = bo.ControleDeFluxo;

            entity.EnderecoIP = bo.EnderecoIP;
            entity.NumeroDaPorta = bo.NumeroDaPorta;
            entity.PadraoDeLeitura = bo.PadraoDeLeitura;

            entity.IdUsuarioBloqueador = bo.IdUsuarioBloqueador;
            entity.DataEHoraDoBloqueio = bo.DataEHoraDoBloqueio;

            entity.IdBalancaAuxiliar = bo.IdBalancaAuxiliar;
            entity.CoeficienteDeCorrecao = bo.CoeficienteDeCorrecao;

            entity.LayoutTicket = bo.LayoutTicket;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
