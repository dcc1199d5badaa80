/*
 * Carries a payroll sheet for one company: header fields, names taken from related records, and
 * binding lists of earnings, deductions, taxes, accounting items and payment commitments. Each
 * child row holds IdFolha to point back to its sheet. The Calcula methods fill the stored totals
 * by summing the matching list. They must be called again after a list changes, because nothing
 * here reacts to edits.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class FolhaDePagamentoDTO
    {
        public string Categoria { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FolhaDePagamentoDTO.Compromisso> Compromissos { get; set; }
        /// <summary>
        /// A stored flag, not derived from Proventos by any code here.
        /// </summary>
        public bool ContemProventos { get; set; }
        public System.DateTime DataDeLancamento { get; set; }
        public System.DateTime DataDeReferencia { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FolhaDePagamentoDTO.Desconto> Descontos { get; set; }
        public string DescricaoDoImovel { get; set; }
        public string Historico { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdCentroDeCusto { get; set; }
        public int IdEmpresa { get; set; }
        /// <summary>
        /// IdFuncionario, IdImovel and IdUnidadeDeNegocio are nullable, so a sheet may lack any of
        /// them, while IdEmpresa, IdCentroDeCusto and IdAnoAgricola always hold a number.
        /// </summary>
        public int? IdFuncionario { get; set; }
        public int? IdImovel { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FolhaDePagamentoDTO.Item> Itens { get; set; }
        public string MatriculaCEI { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public string NomeDoCentroDeCusto { get; set; }
        public string NomeDoFuncionario { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FolhaDePagamentoDTO.Provento> Proventos { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.FolhaDePagamentoDTO.Tributo> Tributos { get; set; }
        /// <summary>
        /// No method in this class sets ValorTotalLiquido, so it keeps whatever value it was given.
        /// </summary>
        public decimal ValorTotalLiquido { get; set; }
        /// <summary>
        /// These five totals are written only by the Calcula methods below and go stale when the
        /// lists are edited afterwards.
        /// </summary>
        public decimal TotalDosProventos { get; set; }
        public decimal TotalDosDescontos { get; set; }
        public decimal TotalDosDebitos { get; set; }
        public decimal TotalDosCreditos { get; set; }
        public decimal TotalDosCompromissos { get; set; }

        /// <summary>
        /// A null Proventos list gives 0 instead of throwing, and an empty list also sums to 0. For
        /// example, earnings of 1500.00 and 250.50 give 1750.50. A null element inside the list
        /// throws when its Valor is read, and decimal addition throws OverflowException rather than
        /// wrapping.
        /// </summary>
        public void CalculaTotalDosProventos() => TotalDosProventos = Proventos?.Sum(p => p.Valor) ?? 0;
        /// <summary>
        /// Works the same way as the earnings total: a null list or an empty list gives 0.
        /// </summary>
        public void CalculaTotalDosDescontos() => TotalDosDescontos = Descontos?.Sum(d => d.Valor) ?? 0;
        /// <summary>The accounting items of the sheet: what they debit and what they credit (the two should match).</summary>
        public void CalculaTotalDosItens()
        {
            // A row with no debit counts as 0, so a row that carries only a credit adds nothing
            // here. For example, debit 100 on one row and credit 100 on another give
            // TotalDosDebitos 100 and TotalDosCreditos 100.
            TotalDosDebitos = Itens?.Sum(i => i.ValorDebito ?? 0) ?? 0;
            // Summed independently of the debits, and no check here compares the two totals.
            TotalDosCreditos = Itens?.Sum(i => i.ValorCredito ?? 0) ?? 0;
        }
        /// <summary>
        /// A null Compromissos list gives 0, the same as the other totals.
        /// </summary>
        public void CalculaTotalDosCompromissos() => TotalDosCompromissos = Compromissos?.Sum(c => c.Valor) ?? 0;

        public class Compromisso
        {
            public int CodigoReduzido { get; set; }
            public int Id { get; set; }
            /// <summary>
            /// Nullable, unlike IdFornecedor and IdContaContabil, which always hold a number.
            /// </summary>
            public int? IdContaAPagar { get; set; }
            public int IdContaContabil { get; set; }
            public int IdFolha { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDaContaContabil { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
            /// <summary>
            /// A commitment may have no due date.
            /// </summary>
            public System.DateTime? Vencimento { get; set; }
        }

        /// <summary>
        /// Has the same shape as Provento; the two differ only in which list and which total they
        /// feed.
        /// </summary>
        public class Desconto
        {
            public string Codigo { get; set; }
            public int CodigoReduzidoDaContaContabil { get; set; }
            public int Id { get; set; }
            public int IdContaContabil { get; set; }
            public int IdEvento { get; set; }
            public int IdFolha { get; set; }
            public string Nome { get; set; }
            public string NomeDaContaContabil { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Valor sits beside the nullable ValorDebito and ValorCredito, and only those two feed
        /// CalculaTotalDosItens.
        /// </summary>
        public class Item
        {
            public int CodigoReduzido { get; set; }
            public int Id { get; set; }
            public int IdContaContabil { get; set; }
            public int IdFolha { get; set; }
            public string Natureza { get; set; }
            public string NomeDaContaContabil { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
        }

        public class Provento
        {
            public string Codigo { get; set; }
            public int CodigoReduzidoDaContaContabil { get; set; }
            public int Id { get; set; }
            public int IdContaContabil { get; set; }
            public int IdEvento { get; set; }
            public int IdFolha { get; set; }
            public string Nome { get; set; }
            public string NomeDaContaContabil { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Unlike Provento and Desconto, which name one accounting account, a tax names both the
        /// account it debits and the one it credits, each with its id, short code and name.
        /// </summary>
        public class Tributo
        {
            public string Codigo { get; set; }
            public int CodigoReduzidoDaContaCredito { get; set; }
            public int CodigoReduzidoDaContaDebito { get; set; }
            public int Id { get; set; }
            public int IdContaCredito { get; set; }
            public int IdContaDebito { get; set; }
            public int IdEvento { get; set; }
            public int IdFolha { get; set; }
            public string Nome { get; set; }
            public string NomeDaContaCredito { get; set; }
            public string NomeDaContaDebito { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
