/*
 * Carries service invoices with their gross, withheld and net amounts, revenue account, business
 * unit and the department, unit and cost centre names tied to each. Normaliza orders the invoices
 * by emission date and then Id, and replaces a null FormaDeCobranca and null name lists with empty
 * values, so it should run before the list is read.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class NotasFiscaisDeServicosDTO
    {
        public List<Nota> Notas { get; set; }

        /// <summary>Notas por data de emissão e número; listas vazias e textos vazios no lugar de nulos.</summary>
        public void Normaliza()
        {
            // A null Notas becomes an empty list; invoices on the same date fall back to Id order,
            // with no tie-break on the invoice number.
            Notas = (Notas ?? new List<Nota>()).OrderBy(n => n.DataDeEmissao).ThenBy(n => n.Id).ToList();
            foreach (var n in Notas)
            {
                // FormaDeCobranca is the only text field given an empty default; Serie,
                // NomeDoCliente and CnpjCpfDoCliente can remain null.
                n.FormaDeCobranca = n.FormaDeCobranca ?? "";
                n.Departamentos = n.Departamentos ?? new List<string>(); n.Unidades = n.Unidades ?? new List<string>(); n.CentrosDeCustos = n.CentrosDeCustos ?? new List<string>();
            }
        }

        public class Nota
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string CnpjCpfDoCliente { get; set; }
            public string Serie { get; set; }
            public int NumeroDaNota { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime? DataDeVencimento { get; set; }
            public System.DateTime? DataDoCancelamento { get; set; }
            public decimal ValorTotalBruto { get; set; }
            public decimal ValorImpostosRetidos { get; set; }
            public decimal ValorTotalLiquido { get; set; }
            public string FormaDeCobranca { get; set; }
            /// <summary>
            /// IdContaDeReceita and ContaDeCredito are set separately, as are IdUnidadeDeNegocio
            /// and UnidadeDeNegocio; nothing here keeps an id equal to the nested object's Id.
            /// </summary>
            public int? IdContaDeReceita { get; set; }
            public ContaContabil ContaDeCredito { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public UnidadeDeNegocio UnidadeDeNegocio { get; set; }
            public List<string> Departamentos { get; set; }
            public List<string> Unidades { get; set; }
            public List<string> CentrosDeCustos { get; set; }
        }

        public class ContaContabil
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class UnidadeDeNegocio
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
