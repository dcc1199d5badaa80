/*
 * Loads cost centres from a query, ordered by name. It uses left joins to the business unit and
 * the unit of measure, so a centre with neither still comes back. It then copies the joined names
 * onto each centre.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class CentroDeCustoDAO
    {
        /// <summary>Loads the cost centres with the names of their business unit and unit of measure.</summary>
        private List<CentroDeCusto> join(IQueryable<CentroDeCusto> centros)
        {
            var rows = (from centro in centros
                        join unidade in db.GetTable<UnidadeDeNegocioEntity>() on centro.IdUnidade equals unidade.Id into unidades
                        from unidade in unidades.DefaultIfEmpty()
                        join medida in db.GetTable<UnidadeDeMedidaEntity>() on centro.IdUnidadeDeMedida equals (int?)medida.Id into medidas
                        from medida in medidas.DefaultIfEmpty()
                        orderby centro.Nome
                        select new { centro, Unidade = unidade == null ? null : unidade.Nome, Medida = medida == null ? null : medida.Abreviatura }).ToList();
            foreach (var row in rows)
            {
                row.centro.NomeDaUnidade = row.Unidade;
                row.centro.NomeDaUnidadeDeMedida = row.Medida;
                // The same abbreviation fills both unit-of-measure name properties.
                row.centro.AbreviaturaDaUnidadeDeMedidaDoProduto = row.Medida;
            }
            return rows.Select(row => row.centro).ToList();
        }
    }
}
