namespace DataTransfer.DTO
{
    public class CustosVariaveisDTO
    {
        public int IdVersao { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.CustosVariaveisDTO.ItemDTO> Itens { get; set; }

        public class ItemDTO
        {
            public decimal?[] Coeficientes { get; set; }
            public bool IsTotal { get; set; }
            public string NomeDoTalhao { get; set; }
        }
    }
}
