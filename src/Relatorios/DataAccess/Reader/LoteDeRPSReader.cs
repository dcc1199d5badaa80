/*
 * Reads batches of RPS records joined with their company name, either as a list filtered by
 * permitted companies and receipt date, or as one batch with its notes attached. Both paths build
 * on QueryLotes, which runs only at ToList or FirstOrDefault.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public class LoteDeRPSReader : BasicReader
    {
        private readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// This is an inner join, so a batch whose IdEmpresa has no matching company row is left
        /// out of every result.
        /// </summary>
        public IQueryable<LoteDeRPSDTO> QueryLotes
        {
            get
            {
                return
                    from lote in Db.GetTable<LoteDeRPSEntity>()
                    join empresa in Db.GetTable<EmpresaEntity>() on lote.IdEmpresa equals empresa.Id
                    select new LoteDeRPSDTO()
                    {
                        DataRecebimento = lote.DataRecebimento,
                        Id = lote.Id,
                        IdEmpresa = lote.IdEmpresa,
                        NomeDaEmpresa = empresa.Nome,
                        NumeroDoLote = lote.NumeroDoLote,
                        NumeroProtocolo = lote.NumeroProtocolo,
                        Situacao = lote.Situacao,
                        TimeStamp = lote.TimeStamp
                    };
            }
        }

        public List<LoteDeRPSDTO> ListaLotes(DateTime dataInicial, DateTime dataFinal)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // Makes the end day inclusive: a final date given at midnight becomes 23:59:59 of that
            // day, so batches received later that day still match.
            var dataFinalEfetiva = new DateTime(dataFinal.Year, dataFinal.Month, dataFinal.Day, 23, 59, 59);
            var query = QueryLotes.Where
                (lote => idsEmpresas.Contains(lote.IdEmpresa) && lote.DataRecebimento >= dataInicial && lote.DataRecebimento <= dataFinalEfetiva);

            return query.ToList();
        }

        public LoteDeRPSDTO ConsultaLote(int idLote)
        {
            var query = QueryLotes.Where(l => l.Id == idLote);
            var lote = query.FirstOrDefault();

            // Notes are loaded only for a batch that exists, and an unknown id yields null.
            if (lote == null) return null;

            lote.Notas = new NotaFiscalDeServicosReader().ListaNotasDoLote(idLote);
            
            return lote;
        }

    }
}
