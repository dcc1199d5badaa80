/*
 * Lists a supplier's forecast payables, but only for companies the user may access. Rows are
 * sorted by due date, then by Id to fix the order of equal dates. Only the fields a forecast needs
 * are projected.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Repository;
using DataTransfer.Proxy;
using Domain.entity;

namespace DataAccess.Reader {
    public class PrevisoesDeContasAPagarReader : BasicReader {
        public List<PrevisaoDeContaAPagarProxy> ListaPrevisoesDeFornecedor(int idFornecedor) {
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            var query =
                    Db.GetTable<ContaAPagar>()
                            .OrderBy(contaAPagar => contaAPagar.DataVencimento)
                            .ThenBy(contaAPagar => contaAPagar.Id)
                            .Where(contaAPagar => idsEmpresas.Contains(contaAPagar.IdEmpresa)
                                                  && contaAPagar.IdFornecedor == idFornecedor
                                                  && (contaAPagar.Tipo == "Previsao"))
                            .Select(contaAPagar => new PrevisaoDeContaAPagarProxy {
                                DataVencimento = contaAPagar.DataVencimento,
                                Id = contaAPagar.Id,
                                IdEmpresa = contaAPagar.IdEmpresa,
                                Valor = contaAPagar.Valor
                            });
            return query.ToList();
        }
    }
}
