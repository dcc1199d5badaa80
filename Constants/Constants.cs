using System.Collections.Generic;

namespace Constants
{
    /// <summary>The fixed names the readers and repositories compare with what is stored or asked for.</summary>
    public class Constants
    {
        /// <summary>The fields a search of supplier invoices may be made on (the "Campo" the client sends).</summary>
        public static class CamposDeBuscaDeNotasFiscaisDeFornecedores
        {
            public const string NumeroDaNotaFiscal = "Número da nota fiscal";
            public const string NumeroDaOS = "Número da OS";
            public const string NomeDoFornecedor = "Nome do fornecedor";
            public const string CNPJDoFornecedor = "CNPJ do fornecedor";
            public const string CPFDoFornecedor = "CPF do fornecedor";
        }

        /// <summary>The groups of the income-tax (IRPF) result statement, in the order it shows them (ContaIRPF.GrupoDoDRE).</summary>
        public static class GruposDeResultadoDoIRPF
        {
            public static readonly string[] GruposDeResultado = { "RECEITAS", "DESPESAS" };
        }

        /// <summary>The lines of the income statement (DRE), in order: the groups accounts are given (ContaContabil.GrupoDoDRE) and the totals between them.</summary>
        public static class GruposDoDRE
        {
            public static readonly string[] GruposParaRelatorio =
            {
                "RECEITA BRUTA", "DEDUÇÕES DA RECEITA BRUTA", "RECEITA LÍQUIDA", "CUSTOS", "CUSTOS DOS PRODUTOS VENDIDOS", "LUCRO BRUTO",
                "DESPESAS", "EBITDA", "JUROS, IR, DEPRECIAÇÕES", "RESULTADO OPERACIONAL", "RECEITAS NÃO OPERACIONAIS", "DESPESAS NÃO OPERACIONAIS", "RESULTADO"
            };

            /// <summary>The groups whose accounts add on the credit side (revenues); the others are debit ones.</summary>
            public static readonly string[] GruposDeNaturezaCredora = { "RECEITA BRUTA", "RECEITAS NÃO OPERACIONAIS" };

            /// <summary>The groups a budget by business unit plans: every group accounts are given.</summary>
            public static readonly string[] GruposCompativeisComUnidadesDeNegocio =
            {
                "RECEITA BRUTA", "DEDUÇÕES DA RECEITA BRUTA", "CUSTOS", "CUSTOS DOS PRODUTOS VENDIDOS", "DESPESAS",
                "JUROS, IR, DEPRECIAÇÕES", "RECEITAS NÃO OPERACIONAIS", "DESPESAS NÃO OPERACIONAIS"
            };

            /// <summary>The groups a budget by cost centre plans: costs and expenses only (a cost centre has no revenue).</summary>
            public static readonly string[] GruposCompativeisComCentrosDeCustos = { "CUSTOS", "CUSTOS DOS PRODUTOS VENDIDOS", "DESPESAS", "DESPESAS NÃO OPERACIONAIS" };
        }

        /// <summary>The taxes withheld on supplier invoices (RetencaoEmNotaFiscalDeFornecedor.NomeDoImposto).</summary>
        public static class NomeDeImposto
        {
            public static readonly List<string> NomesDeImpostosComRetencao = new List<string> { "IR", "PIS", "COFINS", "CSLL", "ISS", "INSS" };
        }

        /// <summary>The origin of the accounting entry of a freight (bill of lading) by the bill's origin: "FreteDeCompra", "FreteDeVenda".</summary>
        public static class OrigensDeFretes
        {
            public const string Compra = "Compra";
            public const string Venda = "Venda";

            public static string OrigemDeLancamentoContabil(string origemDoConhecimento) => "FreteDe" + (string.Equals(origemDoConhecimento, Venda, System.StringComparison.OrdinalIgnoreCase) ? Venda : Compra);
        }

        /// <summary>The seasons a crop is planted in (AreaDePlantio.Safra).</summary>
        public static class Safras
        {
            public static readonly List<string> Itens = new List<string> { "VERÃO", "INVERNO", "SAFRINHA" };
        }

        public class OrigemDeContaAPagar
        {
            /// <summary>The origin of the payable that provisions a withheld tax: "Retenção IR", "Retenção PIS", … </summary>
            public string OrigemPorNomeDeImpostoRetido(string nomeDoImposto) => "Retenção " + nomeDoImposto;
        }
    }
}
