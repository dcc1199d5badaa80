/*
 * A payroll tax for one company and competence month and year. It holds the amount and dates, the
 * linked payable, attached documents, payments and accounting provision. The tax is broken into
 * items, and each item's value is split across cost centres by Rateio rows.
 */
namespace DataTransfer.DTO
{
    public class TributoSobreFolhaDTO
    {
        public int AnoDeCompetencia { get; set; }
        public DataTransfer.DTO.ContaAPagarDTO ContaAPagar { get; set; }
        public System.DateTime DataDeLancamento { get; set; }
        public System.DateTime DataDeVencimento { get; set; }
        public DataTransfer.DTO.DocumentosVinculadosDTO DocumentosAnexados { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.TributoSobreFolhaDTO.Item> Itens { get; set; }
        public int MesDeCompetencia { get; set; }
        public string NomeDaEmpresa { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.PagamentoDeTituloDTO> Pagamentos { get; set; }
        public DataTransfer.DTO.LancamentoContabilDTO ProvisaoContabil { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// Valor is stored, not derived, because the class does not sum Itens. A total of 100 with
        /// items of 60 and 40 agrees only if whoever fills them keeps it so.
        /// </summary>
        public decimal Valor { get; set; }

        public class Item
        {
            public bool DescontarDosVencimentos { get; set; }
            public string TipoItemTributoSobreFolha { get; set; }

            public string Codigo { get; set; }
            public int Id { get; set; }
            public int IdTributoSobreFolha { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.TributoSobreFolhaDTO.Rateio> Rateios { get; set; }
            public decimal Valor { get; set; }
        }

        public class Rateio
        {
            public string NomeDoCentroDeCustos { get; set; }

            public int Id { get; set; }
            public int IdCentroDeCustos { get; set; }
            public int IdItemDeTributoSobreFolha { get; set; }
            /// <summary>
            /// Each Rateio names both its item and the tax, so it can be tied to either without
            /// walking the nesting.
            /// </summary>
            public int IdTributoSobreFolha { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
