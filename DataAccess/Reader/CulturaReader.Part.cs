/*
 * Gives two projections of crops: a short one for lists and a full one for the editing form, which
 * includes the accounts, conversion factors and TimeStamp.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class CulturaReader
    {
        /// <summary>The crops as a list shows them.</summary>
        IQueryable<CulturaDTO> QueryCulturasDTO =>
            Db.GetTable<CulturaEntity>().Select(c => new CulturaDTO { Id = c.Id, Nome = c.Nome, Ativo = c.Ativo, IdUnidadeDeMedida = c.IdUnidadeDeMedida });

        /// <summary>A crop with every field its editing form needs.</summary>
        IQueryable<CulturaDTO> QueryEditaCulturasDTO =>
            from c in Db.GetTable<CulturaEntity>()
            select new CulturaDTO
            {
                // The short list query leaves all of these fields at their defaults, so it cannot
                // feed the edit form.
                Id = c.Id, Nome = c.Nome, Ativo = c.Ativo, Comercial = c.Comercial, Cobertura = c.Cobertura, IdUnidadeDeMedida = c.IdUnidadeDeMedida,
                IdContaCulturasEmFormacao = c.IdContaCulturasEmFormacao, IdContaCmv = c.IdContaCmv, IdContaDeReceita = c.IdContaDeReceita,
                FatorDeConversaoBushelSaca = c.FatorDeConversaoBushelSaca, PesoEspecifico = c.PesoEspecifico, TimeStamp = c.TimeStamp
            };
    }
}
