/*
 * Carries one herd movement: its header (date, location, movement type, direction, document, unit
 * price and GTA data), the animals moved as Item rows, and the supplier and outgoing invoices
 * linked to it. IsEntrada and IsSaida compare Natureza with the TipoDeMovimentoDeRebanhoVO
 * constants on each read, so they always follow the current Natureza. The string comparison is
 * ordinal and case-sensitive, and a value that matches neither constant makes both false.
 */
using System;
namespace DataTransfer.DTO
{
    public class MovimentoDeRebanhoDTO
    {
        /// <summary>
        /// The three lists have no initializer and stay null until assigned.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.MovimentoDeRebanhoDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.MovimentoDeRebanhoDTO.NotaFiscalVinculada> NotasDeFornecedores { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.MovimentoDeRebanhoDTO.NotaFiscalVinculada> NotasDeSaida { get; set; }

        public class Item
        {
            /// <summary>
            /// Holds the whole AnimalDTO, whereas MovimentosDeAnimalDTO.Item keeps only IdAnimal.
            /// </summary>
            public DataTransfer.DTO.AnimalDTO Animal { get; set; }
            public string FaixaEtaria { get; set; }
            public int Id { get; set; }
            public int Idade { get; set; }
            public int IdMovimento { get; set; }
            public string Observacoes { get; set; }
            public decimal Peso { get; set; }
            /// <summary>
            /// The carcass, freight and commission figures are nullable and stay null when not
            /// recorded.
            /// </summary>
            public decimal? PesoCarcaca { get; set; }
            public decimal? RendimentoCarcaca { get; set; }
            public decimal Valor { get; set; }
            public decimal? ValorComissao { get; set; }
            public decimal? ValorFrete { get; set; }
        }

        /// <summary>
        /// Has the same fields as MovimentosDeRebanhoDTO.NotaFiscalVinculada but is a separate
        /// type, so values have to be copied field by field between the two.
        /// </summary>
        public class NotaFiscalVinculada
        {
            public int IdMovimento { get; set; }
            public int IdNota { get; set; }
            public string NumeroDaNota { get; set; }
            public string SerieDaNota { get; set; }
            public DateTime DataDaNota { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaContraparte { get; set; }
            public decimal ValorLiquido { get; set; }
            public int IdLocal { get; set; }
            public DateTime Data { get; set; }
            public int? IdEmpresaGTA { get; set; }
        }
        public int Id { get; set; }
        public DateTime Data { get; set; }
        public int IdLocal { get; set; }
        public string NomeDoLocal { get; set; }
        public int IdTipoDeMovimento { get; set; }
        public string NomeDoTipoDeMovimento { get; set; }
        public string Natureza { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal PrecoUnitario { get; set; }
        public string UnidadeDoPreco { get; set; }
        public string NumeroDaGTA { get; set; }
        public int? IdEmpresaGTA { get; set; }
        public int? IdPesagemVacinacao { get; set; }
        public bool IsEntrada => Natureza == TipoDeMovimentoDeRebanhoVO.Entrada;
        public bool IsSaida => Natureza == TipoDeMovimentoDeRebanhoVO.Saida;
    }
}
