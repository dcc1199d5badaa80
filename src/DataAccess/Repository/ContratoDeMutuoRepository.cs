/*
 * Stores and reads contract records that link an IdCedente to an IdFavorecido. A projection query
 * serves lookups. Saves and deletes go through the contract table from Db, and each one ends in
 * SubmitChanges. SalvaContratoDTO inserts when the DTO Id is 0 and updates otherwise, copying
 * fields with adapta and writing the stored Id and TimeStamp back into the caller's DTO. Both
 * write methods turn database errors that name known constraint fragments into Portuguese messages
 * for the user and rethrow anything else unchanged.
 */
namespace DataAccess.Repository
{
    using System;
    using System.Linq;
    using DataAccess.Entity;
    using Domain.Financeiro;
    using Domain.interfaces;
    using DataTransfer.DTO;

    public partial class ContratoDeMutuoRepository : RepositoryBase, IContratoDeMutuoRepository
    {
        #region IQueriable

        /// <summary>
        /// Builds the entity-to-BO projection without running it, so filters that callers add, as
        /// in ConsultaContrato, become part of the same query.
        /// </summary>
        private IQueryable<ContratoDeMutuoBO> QueryContratosBO => (from contrato in Db.GetTable<ContratoDeMutuoEntity>()
                                                                   select new ContratoDeMutuoBO
                                                                   {
                                                                       Ativo = contrato.Ativo,
                                                                       Data = contrato.Data,
                                                                       Id = contrato.Id,
                                                                       IdCedente = contrato.IdCedente,
                                                                       IdFavorecido = contrato.IdFavorecido,
                                                                       IdContaContabilCedente = contrato.IdContaContabilCedente,
                                                                       IdContaContabilFavorecido = contrato.IdContaContabilFavorecido,
                                                                       IdContaCorrentePagamentos = contrato.IdContaCorrentePagamentos,
                                                                       PermitePagamentos = contrato.PermitePagamentos,
                                                                       TimeStamp = contrato.TimeStamp
                                                                   });

        #endregion IQueriable


        #region Metodos Publicos

        public ContratosDeMutuoContainerDTO ListaContratosDTO()
        {
            var container = new ContratosDeMutuoContainerDTO();

            // The list is loaded before Normalize, which is then called on the filled container.
            container.Contratos = QueryContratosDTO.ToList();
            container.Normalize();

            return container;
        } // ListaContratos

        public ContratoDeMutuoBO ConsultaContrato(int idCedente, int idFavorecido)
        {
            // Returns null when no contract has this IdCedente and IdFavorecido pair; if several
            // match, only the first row the query yields is returned.
            return QueryContratosBO.FirstOrDefault(c => c.IdCedente == idCedente && c.IdFavorecido == idFavorecido);
        } // ConsultaContrato

        public void SalvaContratoDTO(ContratoDeMutuoDTO contrato)
        {
            try
            {
                // An Id of 0 marks a new contract; any other value must match an existing row or
                // the method throws.
                if (contrato.Id == 0)
                {
                    var entity = new ContratoDeMutuoEntity();

                    adapta(contrato, entity);
                    Db.GetTable<ContratoDeMutuoEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    // Id and TimeStamp are read back after SubmitChanges so the caller's DTO
                    // matches the stored row and a later save of it takes the update branch.
                    contrato.Id = entity.Id;
                    contrato.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    // Loads the entity from the table so that the values adapta sets on it are
                    // sent by the following SubmitChanges.
                    var entity = Db.GetTable<ContratoDeMutuoEntity>().Cast<ContratoDeMutuoEntity>().Where(t => t.Id == contrato.Id).FirstOrDefault();
                    // The exception thrown here is also caught below; its message contains none of
                    // the checked fragments, so it is rethrown as is.
                    if (entity == null)
                        throw new Exception(String.Format("Contrato {0} não cadastrado!", contrato.Id));

                    adapta(contrato, entity);
                    Db.SubmitChanges();
                    contrato.TimeStamp = entity.TimeStamp;
                }
            }
            catch (Exception ex)
            {
                // Matching is by substring on the upper-cased message, so case does not matter and
                // the first check that hits decides the text; for example, a message naming a
                // constraint ending in _FK03 yields the message about the Cedente's accounting
                // account.
                if (ex.Message.ToUpper().Contains("_UK"))
                    throw new Exception("O contrato entre cedente e favorecido já existe!");
                if (ex.Message.ToUpper().Contains("_FK01"))
                    throw new Exception("Cedente não consta no cadastro de empresas!");
                if (ex.Message.ToUpper().Contains("_FK02"))
                    throw new Exception("Favorecido não consta no cadastro de empresas!");
                if (ex.Message.ToUpper().Contains("_FK03"))
                    throw new Exception("Conta contábil do cedente não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK04"))
                    throw new Exception("Conta contábil do favorecido não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK05"))
                    throw new Exception("Conta corrente de pagamentos não cadastrada!");
                // A bare throw rethrows the original exception with its stack trace when no
                // fragment matches.
                throw;
            }
        } // SalvaContratoDTO

        public void ExcluiContrato(int idContrato)
        {
            try
            {
                var p = Db.GetTable<ContratoDeMutuoEntity>();
                var entity = p.Cast<ContratoDeMutuoEntity>().Where(c => c.Id == idContrato).FirstOrDefault();
                if (entity == null)
                    throw new Exception(String.Format("Contrato {0} não cadastrado!", idContrato));

                p.DeleteOnSubmit(entity);
                Db.SubmitChanges();
            }
            catch (Exception ex)
            {
                // Any message containing _FK is reported as the contract having history, whichever
                // foreign key was involved.
                if (ex.Message.ToUpper().Contains("_FK"))
                    throw new Exception("O contrato não pode ser excluído porque possui histórico!");
                throw;
            }
        } // ExcluiContrato

        #endregion

        #region Metodos Privados

        /// <summary>
        /// Copies every field from the DTO onto the entity, Id included, and is used for both
        /// insert and update; the TimeStamp is passed to Copia rather than assigned.
        /// </summary>
        private void adapta(ContratoDeMutuoDTO dto, ContratoDeMutuoEntity entity)
        {
            entity.Ativo = dto.Ativo;
            entity.Data = dto.Data;
            entity.Id = dto.Id;
            entity.IdCedente = dto.IdCedente;
            entity.IdContaContabilCedente = dto.IdContaContabilCedente;
            entity.IdContaContabilFavorecido = dto.IdContaContabilFavorecido;
            entity.IdContaCorrentePagamentos = dto.IdContaCorrentePagamentos;
            entity.IdFavorecido = dto.IdFavorecido;
            entity.PermitePagamentos = dto.PermitePagamentos;
            Copia(dto.TimeStamp, entity.TimeStamp);
        } // adapta

        #endregion
    }
}
