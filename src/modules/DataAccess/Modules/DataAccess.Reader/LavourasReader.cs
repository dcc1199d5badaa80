/*
 * Lists lavouras for an optional agricultural year and safra, ordered by talhão code.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.ControleDeImobilizado;
using Domain.interfaces;
using Domain.PlanejamentoAgricola;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public partial class LavourasReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public List<LavouraDTO> ListaLavouras(int idAnoAgricola, string safra)
        {
            var lavouras = QueryLavouras;
            // An idAnoAgricola of zero or less skips the year filter, and a null or empty safra
            // skips the safra filter; when both are set they combine.
            if (idAnoAgricola > 0) lavouras = lavouras.Where(c => c.IdAnoAgricola == idAnoAgricola);
            if (!string.IsNullOrEmpty(safra)) lavouras = lavouras.Where(c => c.Safra == safra);
            lavouras = lavouras.OrderBy(c => c.CodigoTalhao);
            return lavouras.ToList();
        }
    }
}
