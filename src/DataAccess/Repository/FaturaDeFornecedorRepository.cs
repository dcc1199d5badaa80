/*
 * Reads and writes supplier invoices through LINQ to SQL, moving values between
 * FaturaDeFornecedorEntity rows and FaturaDeFornecedorBO objects. Lookups by payable join the
 * integration table to invoices on the invoice Uid and keep only integrations of type "CONTA A
 * PAGAR". Salva and Exclui only queue inserts, updates or deletes on the table's data context;
 * nothing is written until that context submits its changes.
 */
using DataAccess.Context;
using DataAccess.Entity;
using Domain;
using Domain.Compras;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class FaturaDeFornecedorRepository : RepositoryBase, IFaturaDeFornecedorRepository
    {
        /// <summary>
        /// Bound once, at construction, to the context returned by WorkingUnit.GetDb(); every
        /// queued change below goes to that context.
        /// </summary>
        readonly System.Data.Linq.Table<FaturaDeFornecedorEntity> table = WorkingUnit.GetDb().GetTable<FaturaDeFornecedorEntity>();

        public List<FaturaDeFornecedorBO> ListaFaturasDasContasAPagar(IEnumerable<int> idsContasAPagar)
        {
            // Distinct collapses repeats: if payables 5 and 7 both integrate with the same
            // invoice, that invoice is listed once.
            return (from integracao in this.Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                    join fatura in table on integracao.UidFatura equals fatura.Uid
                    where
                        integracao.TipoDeIntegracao == "CONTA A PAGAR" &&
                        idsContasAPagar.Contains(integracao.IdObjeto)
                    select new FaturaDeFornecedorBO
                    {
                        Id = fatura.Id,
                        TimeStamp = fatura.TimeStamp,
                        Uid = fatura.Uid,
                        DataDeEntrada = fatura.DataDeEntrada,
                        IdFornecedor = fatura.IdFornecedor,
                        Valor = fatura.Valor
                    })
             .Distinct().ToList();
        }

        /// <summary>
        /// Returns null when the payable has no "CONTA A PAGAR" integration; with several, the
        /// query sets no order, so which invoice comes first is not fixed.
        /// </summary>
        public FaturaDeFornecedorBO ConsultaFaturaDaContaAPagar(int idContaAPagar)
        {
            return (from integracao in this.Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                    join fatura in table on integracao.UidFatura equals fatura.Uid
                    where
                         integracao.TipoDeIntegracao == "CONTA A PAGAR" &&
                         integracao.IdObjeto == idContaAPagar
                    select new FaturaDeFornecedorBO
                    {
                        DataDeEntrada = fatura.DataDeEntrada,
                        Id = fatura.Id,
                        IdFornecedor = fatura.IdFornecedor,
                        TimeStamp = fatura.TimeStamp,
                        Uid = fatura.Uid,
                        Valor = fatura.Valor
                    })
           .FirstOrDefault();
        }

        public decimal ConsultaValorTotalDasIntegracoesDaFatura(Guid uidFatura)
        {
            try
            {
                // Summing over no matching rows makes SQL SUM return NULL, which cannot fill a
                // decimal and throws; the catch turns that, and any other exception, into 0.
                return this.Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>().Where(i => i.UidFatura == uidFatura).Sum(i => i.Valor);
            }
            catch(Exception)
            {
                return decimal.Zero;
            }
        }


        public void Salva(FaturaDeFornecedorBO fatura)
        {
            // A null TimeStamp marks an invoice never saved, so it is inserted; otherwise the
            // stored row is looked up by Uid and overwritten.
            if (fatura.TimeStamp == null)
            {
                var faturaEntity = new FaturaDeFornecedorEntity();
                adapta(fatura, faturaEntity);
                // The BO's handler is attached so it hears later property changes on the entity.
                faturaEntity.PropertyChanged += fatura.EntityChanged;
                table.InsertOnSubmit(faturaEntity);
            }
            else
            {
                var faturaEntity = table.FirstOrDefault(f => f.Uid == fatura.Uid);
                if (faturaEntity == null) throw new Exception("Fatura não encontrada!");
                adapta(fatura, faturaEntity);
                faturaEntity.PropertyChanged += fatura.EntityChanged;
            }
        }

        public void Exclui(Guid uidFatura)
        {
            var fatura = table.FirstOrDefault(f => f.Uid == uidFatura);
            if (fatura == null) throw new Exception(string.Format("Fatura {0} não encontrada!", uidFatura));
            table.DeleteOnSubmit(fatura);
        }

        /// <summary>
        /// Serves both paths of Salva, filling a new entity or overwriting a loaded one.
        /// </summary>
        private void adapta(FaturaDeFornecedorBO bo, FaturaDeFornecedorEntity entity)
        {
            entity.DataDeEntrada = bo.DataDeEntrada;
            entity.Id = bo.Id;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.Uid = bo.Uid;
            entity.Valor = bo.Valor;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
