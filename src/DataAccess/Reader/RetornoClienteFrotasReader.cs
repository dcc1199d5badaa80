/*
 * Reads service invoice data for the fleet return: the numbers of invoices cancelled after a given
 * transaction, and the highest invoice number on record.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class RetornoClienteFrotasReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Context.Repositorio();

        public List<string> ListaNotasCanceladasParaRetornoDORNEVO(int idUltimaTransacao)
        {
            // The previous command timeout is saved so it can be restored once the query has run.
            var timeOut = Db.CommandTimeout;
            Db.CommandTimeout = 600;
            var transacoes = Db.GetTable<TransacaoRealizada>();

            // Keeps only cancellation transactions logged from the service invoices screen with an
            // Id above idUltimaTransacao, and only when the joined invoice also has a cancellation
            // date.
            var consultaTransacoes = from transacao in transacoes
                                     join nota in Db.NotasFiscaisDeServicos on transacao.IdOrigem equals nota.Id
                                     where transacao.Id > idUltimaTransacao && transacao.IdOrigem != null 
                                        && transacao.Tela == "NOTAS FISCAIS DE SERVIÇOS"
                                        && transacao.Transacao == "CANCELAMENTO"
                                        && nota.DataDoCancelamento != null
                                     select nota.NumeroDaNota.ToString();

            // Distinct removes repeats when one invoice has several cancellation transactions.
            var result = consultaTransacoes.Distinct().ToList();
            Db.CommandTimeout = timeOut;
            return result;
        }

        public int ConsultaNumeroDaUltimaNota()
        {
            try
            {
                return Db.GetTable<NotaFiscalDeServicosEntity>().Max(n => n.NumeroDaNota);
            }
            catch (Exception)
            {
                // Any exception from the Max query is caught and reported as 0.
                return 0;
            }
        }
    }
}
