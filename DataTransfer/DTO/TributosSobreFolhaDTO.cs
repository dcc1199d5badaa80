/*
 * A list of payroll taxes in summary form: company, competence month and year, launch and due
 * dates, and amount, without items, payments or attachments.
 */
namespace DataTransfer.DTO
{
    public class TributosSobreFolhaDTO
    {
        public System.Collections.Generic.List<Tributo> Tributos { get; set; }


        public class Tributo
        {
            public int AnoDeCompetencia { get; set; }
            public System.DateTime DataDeLancamento { get; set; }
            public System.DateTime DataDeVencimento { get; set; }
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int MesDeCompetencia { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
