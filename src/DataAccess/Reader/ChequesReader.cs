/*
 * Reads cheques joined to their sequence, which supplies the account id and registration date.
 * ListaCheques narrows that shared projection by account and by optional number and issue-date
 * bounds. ConsultaNumerosDosChequesNaoEmitidos finds the first unbroken run of numbers among an
 * account's cheques that are still "Não emitido". Each Where only extends the query, and the
 * database is read once, at ToList.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.DTO;
using Domain.DTO.FiltroDTO;
using System;
using System.Linq;

namespace DataAccess.Reader
{
    public class ChequesReader : BasicReader
    {
        /// <summary>
        /// Query retorna os Cheques, a query NÃO FAZ o DataBind para o Front End.
        /// </summary>
        private IQueryable<ChequesDTO.Cheque> QueryChequesDTO
        {
            get
            {
                // The inner join drops any cheque whose IdSequencia has no sequence row. Ordering
                // by Numero here also orders every list that ListaCheques returns.
                return
                        from cheque in Db.GetTable<ChequeEntity>()
                        join sequencia in Db.GetTable<SequenciaDeChequesEntity>() on cheque.IdSequencia equals sequencia.Id
                        orderby cheque.Numero
                        select new ChequesDTO.Cheque
                        {
                            IdCheque = cheque.Id,
                            NomeDoFavorecido = cheque.NomeDoFavorecido,
                            Valor = cheque.Valor,
                            DataDeEmissao = cheque.DataDeEmissao,
                            Situacao = cheque.Situacao,
                            Numero = cheque.Numero,
                            IdContaCorrente = sequencia.IdContaCorrente,
                            DataDeRegistro = sequencia.DataDeRegistro,
                            TimeStamp = cheque.TimeStamp
                        };
            }
        }

        public ChequesDTO ListaCheques(int idContaCorrente, int numeroInicial, int numeroFinal, DateTime? dataDeEmissaoInicial, DateTime? dataDeEmissaoFinal)
        {
            // The local variable hides the property, so each filter below builds on the previous
            // one. The property is read once.
            var QueryChequesDTO = this.QueryChequesDTO;
            QueryChequesDTO = QueryChequesDTO.Where(c => c.IdContaCorrente == idContaCorrente);
            // A zero or negative value means no lower bound. The same rule applies to numeroFinal.
            if (numeroInicial > 0)
            {
                QueryChequesDTO = QueryChequesDTO.Where(c => c.Numero >= numeroInicial);
            }
            if (numeroFinal > 0)
            {
                QueryChequesDTO = QueryChequesDTO.Where(c => c.Numero <= numeroFinal);
            }
            // A null date leaves that side of the issue-date range open.
            if (dataDeEmissaoInicial != null)
            {
                QueryChequesDTO = QueryChequesDTO.Where(c => c.DataDeEmissao >= dataDeEmissaoInicial);
            }
            if (dataDeEmissaoFinal != null)
            {
                QueryChequesDTO = QueryChequesDTO.Where(c => c.DataDeEmissao <= dataDeEmissaoFinal);
            }
            ChequesDTO retorno = new ChequesDTO { Cheques = QueryChequesDTO.ToList() };

            return retorno;
        }

        /// <summary>
        /// Este método retorna o número inicial e final que ainda não foram impressos no range de cheques disponiveis para Emissão...
        /// </summary>
        public DataTransfer.DTO.IntervaloDeInteirosDTO ConsultaNumerosDosChequesNaoEmitidos(int idContaCorrente)
        {


            var query = from cheque in Db.GetTable<ChequeEntity>()
                        join sequencia in Db.GetTable<SequenciaDeChequesEntity>() on cheque.IdSequencia equals sequencia.Id
                        where
                            cheque.Situacao == "Não emitido" && sequencia.IdContaCorrente == idContaCorrente
                        orderby cheque.Numero
                        select cheque.Numero;

            var resultado = query.ToList();
            // With no unissued cheques, the DTO keeps the default values of its fields.
            if (!resultado.Any()) return new DataTransfer.DTO.IntervaloDeInteirosDTO();

            var retorno = new DataTransfer.DTO.IntervaloDeInteirosDTO { Primeiro = resultado.First() };
            var proximoNumero = retorno.Primeiro;
            // This walk stops at the first gap. For example, with 5, 6, 7 and 9, Primeiro is 5,
            // Ultimo becomes 5, then 6, then 7, and 9 is greater than the expected 8, so the
            // result is 5 to 7.
            foreach (var numero in resultado)
            {
                if (numero > proximoNumero)
                {
                    break;
                }
                retorno.Ultimo = numero;
                proximoNumero++;
            }
            return retorno;
        }
    }
}
