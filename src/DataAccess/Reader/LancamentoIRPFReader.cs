/*
 * Reads IRPF entries joined to their company and attaches their partidas. QueryLancamentos builds
 * the joined projection. Both lookup methods take the first match from it and return null when
 * there is none. Otherwise they run a second query on QueryPartidas to fill Partidas with the rows
 * for that entry's id.
 */
using DataAccess.Context;
using DataAccess.Entity;
using Domain.interfaces;
using System.Linq;
using DataTransfer.DTO;
using Constants;

namespace DataAccess.Reader
{
    public partial class LancamentoIRPFReader : BasicReader
    {

        public LancamentoIRPFReader()
        {

        }

        readonly IRepositorio repositorio = new Repositorio();



        public IQueryable<LancamentoIRPFDTO> QueryLancamentos
        {
            get
            {
                // This is an inner join, so an entry whose IdEmpresa has no matching company row
                // is left out of every result built on this query, and ConsultaLancamento returns
                // null for it.
                var query = Db.GetTable<LancamentoIRPFEntity>().Join(
                    Db.GetTable<EmpresaEntity>(),
                    lancamento => lancamento.IdEmpresa,
                    empresa => empresa.Id,
                    (lancamento, empresa) => new LancamentoIRPFDTO()
                    {
                        DataReferencia = lancamento.DataReferencia,
                        Historico = lancamento.Historico,
                        Id = lancamento.Id,
                        IdEmpresa = lancamento.IdEmpresa,
                        IdOrigem = lancamento.IdOrigem,
                        IsEncerramentoDeExercicio = lancamento.IsEncerramentoDeExercicio,
                        NomeDaEmpresa = empresa.Nome,
                        NumeroDocumento = lancamento.NumeroDocumento,
                        TimeStamp = lancamento.TimeStamp,
                        Valor = lancamento.Valor
                    });

                return query;
            }
        }

        public LancamentoIRPFDTO ConsultaLancamento(int idLancamento)
        {
            var lancamento = QueryLancamentos.FirstOrDefault(l => l.Id == idLancamento);

            if (lancamento == null)
                return null;

            // Partidas is filled by a separate query after the header is found, so an entry that
            // exists always comes back with a list, which may be empty.
            lancamento.Partidas = QueryPartidas.Where(p => p.IdLancamento == idLancamento).ToList();

            return lancamento;
        }


        class Movimento
        {
            public int IdConta { get; set; }
            public int CodigoReduzidoDaConta { get; set; }
            public string NomeDaConta { get; set; }
            public decimal ValorDebito { get; set; }
            public decimal ValorCredito { get; set; }
        }


        public LancamentoIRPFDTO ConsultaLancamentoDeEncerramentoDeExercicio(int ano, int idEmpresa)
        {
            // Only the calendar year of DataReferencia is compared, so any date within that year
            // matches, and only entries flagged as year-end closing for that company qualify.
            var lancamento = QueryLancamentos.FirstOrDefault(l => l.IsEncerramentoDeExercicio && l.DataReferencia.Year== ano && l.IdEmpresa == idEmpresa);

            if (lancamento == null)
                return null;

            lancamento.Partidas = QueryPartidas.Where(p => p.IdLancamento == lancamento.Id).ToList();

            return lancamento;
        }

    }
}
