/*
 * Lists, stores and looks up debit-note descriptions through the inherited context, translating
 * the unique-key violation on save into a readable duplicate message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public class DescricaoParaNotaDeDebitoDAO : DAO<DescricaoParaNotaDeDebito>
    {
        public List<DescricaoParaNotaDeDebito> Lista()
        {
            var descricoesParaNotaDeDebito = from descricaoParaND in db.GetTable<DescricaoParaNotaDeDebito>().Cast<DescricaoParaNotaDeDebito>()
                select descricaoParaND;
            return descricoesParaNotaDeDebito.ToList();
        }

        public DescricaoParaNotaDeDebito Salva(DescricaoParaNotaDeDebito descricaoParaND)
        {
            try
            {
                // Id 0 queues an insert; otherwise the detached object is attached as modified so
                // SubmitChanges updates its row.
                if (descricaoParaND.Id == 0)
                    db.GetTable<DescricaoParaNotaDeDebito>().InsertOnSubmit(descricaoParaND);
                else
                    db.GetTable<DescricaoParaNotaDeDebito>().Attach(descricaoParaND, true);

                db.SubmitChanges();
            }
            catch (Exception ex)
            {
                // Only the DESCRICAOPARANOTADEDEBITO_UK01 constraint name is recognized; other
                // failures are rethrown with their original stack.
                if (ex.Message.ToUpper().Contains("DESCRICAOPARANOTADEDEBITO_UK01"))
                    throw new Exception("Descrição já existente!");
                throw;
            }
            return descricaoParaND;
        }

        public DescricaoParaNotaDeDebito Consulta(int idTipoDeDespesa)
        {
            var descricaoParaND = from descricao in db.GetTable<DescricaoParaNotaDeDebito>().Cast<DescricaoParaNotaDeDebito>()
                where descricao.Id == idTipoDeDespesa
                select descricao;

            // Although the parameter is named idTipoDeDespesa, it is compared with the
            // description's Id; null comes back when nothing matches.
            return descricaoParaND.FirstOrDefault();
        }
    }
}
