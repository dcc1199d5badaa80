/*
 * Lists accounting entries with their company name, filtered by a set of companies and an optional
 * date range. Lista composes filters on QueryLancamentos, orders by Id, runs the query once with
 * ToList and calls Normaliza on the result before returning it.
 */
using DataAccess.Context;
using DataAccess.Entity;
using Domain.interfaces;
using System;
using System.Linq;
using DataTransfer.DTO;
using Constants;

namespace DataAccess.Reader
{
    public class LancamentosContabeisReader : BasicReader
    {
        public IQueryable<LancamentosContabeisDTO.Lancamento> QueryLancamentos
        {
            get
            {
                var query = Db.GetTable<LancamentoContabilEntity>().Join(
                    Db.GetTable<EmpresaEntity>(),
                    lancamento => lancamento.IdEmpresa,
                    empresa => empresa.Id,
                    (lancamento, empresa) => new LancamentosContabeisDTO.Lancamento()
                    {
                        DataReferencia = lancamento.DataReferencia,
                        Historico = lancamento.Historico,
                        Id = lancamento.Id,
                        IdEmpresa = lancamento.IdEmpresa,
                        IdOrigem = lancamento.IdOrigem,
                        NomeDaEmpresa = empresa.Nome,
                        NumeroDocumento = lancamento.NumeroDocumento,
                        Origem = lancamento.Origem,
                        Valor = lancamento.Valor
                    });

                return query;
            }
        }

        public LancamentosContabeisDTO Lista(FiltroDeLancamentosContabeisDTO filtro)
        {
            var query = QueryLancamentos;

            // IdsEmpresas is applied as a membership test, so an empty list matches no entries and
            // the result is empty.
            query = query.Where(l => filtro.IdsEmpresas.Contains(l.IdEmpresa));


            // Each bound applies only when its flag is set, and both bounds are inclusive. With
            // both flags off, every entry of the chosen companies is returned.
            if (filtro.IsConsiderarDataInicial)
                query = query.Where(l => l.DataReferencia >= filtro.DataInicial);

            if (filtro.IsConsiderarDataFinal)
                query = query.Where(l => l.DataReferencia <= filtro.DataFinal);



            query = query.OrderBy(l => l.Id);

            var resultado = new LancamentosContabeisDTO()
            {
                Lancamentos = query.ToList()
            };

            resultado.Normaliza();

            return resultado;
        }


    }
}
