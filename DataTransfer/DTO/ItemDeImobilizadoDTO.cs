/*
 * Describes a fixed-asset item of a company: its codes, make, model, serial number, plate, year
 * and flags. Items can nest, because Componentes holds items of this same type.
 */
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class ItemDeImobilizadoDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so an item can have no principal item.
        /// </summary>
        public int? IdItemPrincipal { get; set; }
        public int IdEmpresa { get; set; }
        public int IdCategoria { get; set; }
        public string Codigo { get; set; }
        public string CodigoDeFrota { get; set; }
        public string Descricao { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string NumeroDeSerie { get; set; }
        public string Placa { get; set; }
        public int AnoDeFabricacao { get; set; }
        public bool Ativo { get; set; }
        public bool ConsomeCombustivel { get; set; }
        public string UnidadeDeTrabalho { get; set; }
        public string Especialidade { get; set; }
        /// <summary>
        /// Null means no hour-meter reading, which is not the same as a reading of zero.
        /// </summary>
        public decimal? LeituraHorimetro { get; set; }
        /// <summary>
        /// Not initialized, so it stays null until assigned.
        /// </summary>
        public List<ItemDeImobilizadoDTO> Componentes { get; set; }
    }
}
