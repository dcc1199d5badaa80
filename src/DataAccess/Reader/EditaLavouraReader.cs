/*
 * Builds the edit DTO for one lavoura record by id, adding the system adjustment coefficient and
 * the effective yield before returning it, or returns null if the id is not found.
 */
using Domain.interfaces;
using DataAccess.Context;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class EditaLavouraReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public EditaLavouraDTO Consulta(int idLavoura)
        {
            var lavoura = QueryLavouras.FirstOrDefault(l => l.IdLavoura == idLavoura);

            if (lavoura == null)
            {
                return null;
            }

            var edita = new EditaLavouraDTO
            {
                Lavoura = lavoura
            };

            // Sets values on the same lavoura object that edita already holds, so the returned DTO
            // carries them.
            lavoura.Coeficiente = repositorio.ParametrosDeSistema.ValorDeParametroAsDecimal("COEFICIENTE_DE_AJUSTE");
            // Yield is production divided by area, rounded to two places: 1000 over an area of 3
            // gives 333.33. Zero production or zero area gives 0 instead of dividing.
            lavoura.ProdutividadeEfetiva = lavoura.Producao == 0 || lavoura.Area == 0m ? 0m : decimal.Round((decimal)lavoura.Producao / lavoura.Area, 2);

            return edita;
        }
    }
}
