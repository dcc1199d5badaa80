/*
 * Provides a deferred query that copies every field of a corn analysis into its DTO, for the
 * single-record screen.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AnaliseDeMilhoReader
    {
        /// <summary>
        /// A new query is built on each access; it has no filter or join, so every
        /// AnaliseDeMilhoEntity row maps one to one.
        /// </summary>
        IQueryable<AnaliseDeMilhoDTO> QueryAnalises =>
            from a in Db.GetTable<AnaliseDeMilhoEntity>()
            select new AnaliseDeMilhoDTO
            {
                Id = a.Id, IdEmpresa = a.IdEmpresa, NumeroDaAmostra = a.NumeroDaAmostra, DataEHora = a.DataEHora, PlacaDoVeiculo = a.PlacaDoVeiculo,
                NumeroNotaFiscal = a.NumeroNotaFiscal, Tipo = a.Tipo, PesoAmostraSuja = a.PesoAmostraSuja, PesoAmostraLimpa = a.PesoAmostraLimpa,
                PesoGraosBons = a.PesoGraosBons, PercentualUmidade = a.PercentualUmidade, PercentualImpurezas = a.PercentualImpurezas,
                PercentualQuebrados = a.PercentualQuebrados, PercentualCarunchados = a.PercentualCarunchados,
                PercentualArdidosEAvariados = a.PercentualArdidosEAvariados, PercentualGraosBons = a.PercentualGraosBons, Observacoes = a.Observacoes
            };
    }
}
