/*
 * Holds only the balance-year cutoff month. It is read once from the agricultural-year start
 * parameter, stepped back one month (January wraps to December) and cached in the nullable field.
 */
using DataAccess.Context;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class SumarioDeVendasPorAnoDeBalancoReader : BasicReader
    {
        readonly Repositorio repositorio = new Repositorio();

        private int? mesDeReferencia;
        public int MesDeReferencia
        {
            get
            {
                // Once the field is set, later reads skip the repository.
                if (mesDeReferencia.HasValue)
                    return mesDeReferencia.Value;

                mesDeReferencia = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("MES_INICIAL_DO_ANO_AGRICOLA");
                mesDeReferencia = mesDeReferencia.Value <= 1 ? 12 : mesDeReferencia - 1;

                return mesDeReferencia.Value;
            }
        }
    }
}
