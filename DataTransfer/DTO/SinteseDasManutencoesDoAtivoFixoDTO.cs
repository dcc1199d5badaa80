/*
 * Summarizes maintenance per fixed asset, with its category, year, business unit, farm and net
 * value. Normaliza fills in nulls so every row can be shown without null checks, but it leaves
 * Descricao, CodigoDeFrota and the ids exactly as they came.
 */
namespace DataTransfer.DTO
{
    public class SinteseDasManutencoesDoAtivoFixoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.SinteseDasManutencoesDoAtivoFixoDTO.Item> Itens { get; set; }

        /// <summary>Maintenance without a value counts as zero; asset, year, unit or farm without a name shows empty.</summary>
        public void Normaliza()
        {
            // Once a null list becomes empty, the loop below always has a list to walk.
            Itens = Itens ?? new System.Collections.Generic.List<Item>();
            foreach (var item in Itens)
            {
                // After this line ValorLiquido is never null, though it is still typed decimal?,
                // so readers can take its .Value.
                item.ValorLiquido = item.ValorLiquido ?? 0;
                item.NomeDaCategoria = item.NomeDaCategoria ?? "";
                item.NomeDoAnoAgricola = item.NomeDoAnoAgricola ?? "";
                item.NomeDaUnidadeDeNegocio = item.NomeDaUnidadeDeNegocio ?? "";
                item.NomeDaFazenda = item.NomeDaFazenda ?? "";
            }
        }

        public class Item
        {
            /// <summary>
            /// Stays nullable, and Normaliza leaves it alone.
            /// </summary>
            public int? IdItemDeImobilizado { get; set; }
            public int IdCategoria { get; set; }
            public string NomeDaCategoria { get; set; }
            public string Descricao { get; set; }
            public string CodigoDeFrota { get; set; }
            public int? AnoDeFabricacao { get; set; }
            public int IdAnoAgricola { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public int? IdFazenda { get; set; }
            public string NomeDaFazenda { get; set; }
            public decimal? ValorLiquido { get; set; }
        }
    }
}
