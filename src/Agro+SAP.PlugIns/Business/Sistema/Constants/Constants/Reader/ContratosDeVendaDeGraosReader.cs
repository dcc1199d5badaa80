/*
 * Lists the grain sale contracts of one agricultural year, limited to permitted companies and
 * ordered by contract date, then by contract number.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public partial class ContratosDeVendaDeGraosReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public ContratosDeVendaDeGraosDTO ListaContratosDoAno(int idAnoAgricola)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var query =
                QueryContratos
                    .Where(contrato => idsEmpresas.Contains(contrato.IdEmpresa) && contrato.IdAnoAgricola == idAnoAgricola)
                    .OrderBy(contrato => contrato.DataDoContrato)
                    .ThenBy(contrato => contrato.Numero);

            // Building the list enumerates the query, so the database is read here.
            var dto = new ContratosDeVendaDeGraosDTO { Contratos = new List<ContratosDeVendaDeGraosDTO.Contrato>(query) };

            return dto;
        }
    }
}
