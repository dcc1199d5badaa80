/*
 * Reads and replaces the set of checking accounts a company has selected for deposits, using LINQ
 * to SQL tables from the inherited Db context. Lista returns one company's rows as DTOs. Salva
 * treats the incoming list as the full desired set: it inserts unknown Ids, deletes stored rows
 * missing from the list, and submits both together.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Repository
{
    public class ContaCorrenteParaDepositoRepository : RepositoryBase
    {
        public List<ContaCorrenteParaDepositoDTO> Lista(int idEmpresa)
        {
            var contas = Db.GetTable<ContaCorrenteParaDepositoEntity>().Where(conta => conta.IdEmpresa == idEmpresa);
            return montaContas(contas);
        }

        /// <summary>
        /// Rows already stored are kept as they are, not updated. Example: stored Ids {1, 2} and
        /// incoming [2, 0] insert the Id 0 item, delete 1 and keep 2.
        /// </summary>
        public void Salva(int idEmpresa, List<ContaCorrenteParaDepositoDTO> contas)
        {
            // Each DTO is validated before any query runs, so one invalid item stops the save with
            // nothing queued.
            foreach (var conta in contas)
            {
                conta.Valida();
            }

            try
            {
                Dictionary<int, ContaCorrenteParaDepositoEntity> existentes = Db
                    .GetTable<ContaCorrenteParaDepositoEntity>()
                    .Where(conta => conta.IdEmpresa == idEmpresa)
                    .ToDictionary(c => c.Id);

                foreach (var conta in contas)
                {
                    // Any Id not among this company's rows is inserted, including 0 for new items.
                    if (existentes.ContainsKey(conta.Id))
                        continue;

                    var entity = new ContaCorrenteParaDepositoEntity();
                    adapta(conta, entity);
                    Db.GetTable<ContaCorrenteParaDepositoEntity>().InsertOnSubmit(entity);
                }

                // Only positive Ids count as kept. A repeated positive Id makes ToDictionary
                // throw, and that exception is rethrown unchanged.
                Dictionary<int, ContaCorrenteParaDepositoDTO> deletar = contas.Where(c => c.Id > 0).ToDictionary(c => c.Id);
                foreach (var conta in existentes.Values)
                {
                    if (deletar.ContainsKey(conta.Id))
                        continue;
                    Db.GetTable<ContaCorrenteParaDepositoEntity>().DeleteOnSubmit(conta);
                }

                Db.SubmitChanges();
            }
            catch (Exception e)
            {
                // Constraint names are matched in the uppercased message. Other exceptions keep
                // their original stack.
                if (e.Message.ToUpper().Contains("CONTACORRENTEPARADEPOSITO_UK01"))
                    throw new Exception("Conta corrente já consta na lista de contas selecionadas da empresa!");
                if (e.Message.ToUpper().Contains("CONTACORRENTEPARADEPOSITO_FK01"))
                    throw new Exception("Empresa não cadastrada!");
                if (e.Message.ToUpper().Contains("CONTACORRENTEPARADEPOSITO_FK02"))
                    throw new Exception("Conta corrente não cadastrada!");
                throw;
            }
        }

        #region Aux methods

        private List<ContaCorrenteParaDepositoDTO> montaContas(IQueryable<ContaCorrenteParaDepositoEntity> contas)
        {
            // The projection stays inside the query, so ToList runs it as one database read.
            var dtos = contas.Select(conta => new ContaCorrenteParaDepositoDTO
            {
                Id = conta.Id,
                IdEmpresa = conta.IdEmpresa,
                TimeStamp = conta.TimeStamp, 
                IdContaCorrente = conta.IdContaCorrente
            });
            return dtos.ToList();
        }

        private void adapta(ContaCorrenteParaDepositoDTO conta, ContaCorrenteParaDepositoEntity entity)
        {
            entity.Id = conta.Id;
            entity.IdEmpresa = conta.IdEmpresa;
            entity.IdContaCorrente = conta.IdContaCorrente;
            Copia(conta.TimeStamp, entity.TimeStamp);
        }

        #endregion
    }
}
