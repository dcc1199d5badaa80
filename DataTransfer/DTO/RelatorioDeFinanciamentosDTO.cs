/*
 * Holds financing report data. Parcelas has one row per installment of a financing contract, with
 * the names of its company, supplier, agricultural year, currency, business unit and rural
 * property copied in. The other lists hold Ids and names for those same dimensions. Every list
 * starts null, so whoever fills the object sets each one.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RelatorioDeFinanciamentosDTO
    {
        public List<Parcela> Parcelas { get; set; }
        public List<Empresa> Empresas { get; set; }
        public List<Fornecedor> Fornecedores { get; set; }
        public List<AnoAgricola> AnosAgricolas { get; set; }
        public List<Moeda> Moedas { get; set; }
        public List<UnidadeDeNegocio> UnidadesDeNegocios { get; set; }
        public List<Imovel> Imoveis { get; set; }

        /// <summary>An installment (title payable) of a financing contract.</summary>
        public class Parcela
        {
            public int Id { get; set; }
            /// <summary>
            /// IdContrato and NumeroDoContrato link installments of one contract. NumeroParcela is
            /// text, not a number.
            /// </summary>
            public int IdContrato { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroParcela { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string FormaDeCobranca { get; set; }
            public decimal ValorPrincipal { get; set; }
            /// <summary>
            /// Principal and interest are kept apart from ValorPago, and no open balance is derived
            /// here.
            /// </summary>
            public decimal ValorDosJuros { get; set; }
            public decimal ValorPago { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            /// <summary>
            /// Both CPF and CNPJ travel on each installment, as in Fornecedor.
            /// </summary>
            public string CpfDoFornecedor { get; set; }
            public string CnpjDoFornecedor { get; set; }
            public int IdAnoAgricola { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public int IdMoeda { get; set; }
            public string NomeDaMoeda { get; set; }
            /// <summary>
            /// Business unit and rural property are optional on an installment, so these Ids are
            /// nullable, while the year and currency Ids are not.
            /// </summary>
            public int? IdUnidadeDeNegocio { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public int? IdImovelRural { get; set; }
            public string MatriculaDoImovel { get; set; }
            public string NomeDoImovel { get; set; }
        }

        public class AnoAgricola
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Fornecedor
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string Cpf { get; set; }
            public string Cnpj { get; set; }
        }

        public class Imovel
        {
            public int Id { get; set; }
            /// <summary>
            /// The property's registration, copied onto each installment as MatriculaDoImovel.
            /// </summary>
            public string Matricula { get; set; }
            public string Nome { get; set; }
        }

        public class Moeda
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
