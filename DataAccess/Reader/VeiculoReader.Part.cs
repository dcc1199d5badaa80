/*
 * Exposes every stored vehicle as a composable query of DTOs. Each DTO is a field-by-field copy of
 * the stored row, with no filter, join or ordering, so callers add their own conditions.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class VeiculoReader
    {
        private IQueryable<VeiculoDTO> QueryVeiculos =>
            from e in Db.GetTable<VeiculoEntity>()
            select new VeiculoDTO { Id = e.Id, IdProprietario = e.IdProprietario, IdUnidadeDaFederacao = e.IdUnidadeDaFederacao, IsVeiculoDeTracao = e.IsVeiculoDeTracao, IsAtivo = e.IsAtivo, Placa = e.Placa, Renavam = e.Renavam, Tara = e.Tara, CapacidadeKg = e.CapacidadeKg, CapacidadeM3 = e.CapacidadeM3, TipoDeRodado = e.TipoDeRodado, TipoDeCarroceria = e.TipoDeCarroceria };
    }
}
