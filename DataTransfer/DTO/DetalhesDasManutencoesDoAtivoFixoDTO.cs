/*
 * Lists the maintenance records of fixed assets, tied to a company and agricultural year. Each
 * record holds a date, document, specialty, specifications, supplier, maintenance type, quantity
 * with its unit abbreviation, hour-meter reading and net value. The asset id is nullable, so a
 * record need not name an asset.
 */
namespace DataTransfer.DTO
{
    public class DetalhesDasManutencoesDoAtivoFixoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.DetalhesDasManutencoesDoAtivoFixoDTO.Item> Itens { get; set; }

        public class Item
        {
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public System.DateTime Data { get; set; }
            public string Documento { get; set; }
            public string Especialidade { get; set; }
            public string Especificacoes { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdEmpresa { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public decimal? LeituraHorimetro { get; set; }
            public string NomeDoFornecedor { get; set; }
            public int NumeroDoDocumento { get; set; }
            public decimal? Quantidade { get; set; }
            public string TipoDeManutencao { get; set; }
            public decimal? ValorLiquido { get; set; }
        }
    }
}
