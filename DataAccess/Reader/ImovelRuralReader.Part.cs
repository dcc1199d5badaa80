/*
 * Gives two projections of the rural properties: a list item with the municipality's name, and the
 * full record with the address fields but no municipality name. Neither query filters or orders
 * its rows.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ImovelRuralReader
    {
        /// <summary>The rural properties, with their municipality's name.</summary>
        public IQueryable<ImoveisRuraisDTO.Item> QueryItens =>
            from imovel in Db.GetTable<ImovelRuralEntity>()
            join municipio in Db.GetTable<MunicipioEntity>() on imovel.IdMunicipio equals municipio.Id into municipios
            from municipio in municipios.DefaultIfEmpty()
            select new ImoveisRuraisDTO.Item
            {
                // The left join keeps a property whose municipality is missing or not found;
                // NomeDoMunicipio is then null.
                Id = imovel.Id,
                Nome = imovel.Nome,
                Matricula = imovel.Matricula,
                Nirf = imovel.Nirf,
                Caepf = imovel.Caepf,
                IdInscricaoEstadual = imovel.IdInscricaoEstadual,
                IdMunicipio = imovel.IdMunicipio,
                NomeDoMunicipio = municipio.Nome,
                IsHabilitadoParaLancamentos = imovel.IsHabilitadoParaLancamentos
            };

        /// <summary>The rural properties in full (without their counterparts and exploitations).</summary>
        public IQueryable<ImovelRuralDTO> QueryImoveis =>
            Db.GetTable<ImovelRuralEntity>().Select(imovel => new ImovelRuralDTO
            {
                Id = imovel.Id,
                Matricula = imovel.Matricula,
                Nirf = imovel.Nirf,
                Caepf = imovel.Caepf,
                IdInscricaoEstadual = imovel.IdInscricaoEstadual,
                IsImovelPrincipalDaInscricao = imovel.IsImovelPrincipalDaInscricao,
                IsHabilitadoParaLancamentos = imovel.IsHabilitadoParaLancamentos,
                Nome = imovel.Nome,
                Endereco = imovel.Endereco,
                Numero = imovel.Numero,
                Complemento = imovel.Complemento,
                Bairro = imovel.Bairro,
                IdMunicipio = imovel.IdMunicipio,
                Cep = imovel.Cep
            });
    }
}
