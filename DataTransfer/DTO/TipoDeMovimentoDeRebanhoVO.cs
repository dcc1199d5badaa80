/*
 * Holds a fixed catalogue of nine herd-movement kinds, built once as static instances and gathered
 * in Tipos. Tipo(id) looks a kind up by Id and throws for any id outside 1 to 9. Each kind carries
 * one of the three Natureza strings declared at the top. The public parameterless constructor and
 * setters allow instances outside the catalogue, so compare kinds by Id rather than by reference.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>The kinds of herd movement (MovimentoDeRebanho.IdTipoDeMovimento) and the nature of each: Entrada, Saída or Pesagem.</summary>
    public class TipoDeMovimentoDeRebanhoVO
    {
        /// <summary>
        /// Natureza values are compared as plain strings, and Saida holds the accented text, so
        /// comparing against unaccented text fails.
        /// </summary>
        public const string Entrada = "Entrada";
        public const string Saida = "Saída";
        public const string Pesagem = "Pesagem";

        public static readonly TipoDeMovimentoDeRebanhoVO Nascimento = new TipoDeMovimentoDeRebanhoVO(1, "Nascimento", Entrada);
        public static readonly TipoDeMovimentoDeRebanhoVO Compra = new TipoDeMovimentoDeRebanhoVO(2, "Compra", Entrada);
        public static readonly TipoDeMovimentoDeRebanhoVO TransferenciaDeEntrada = new TipoDeMovimentoDeRebanhoVO(3, "Transferência de entrada", Entrada);
        public static readonly TipoDeMovimentoDeRebanhoVO OutrasEntradas = new TipoDeMovimentoDeRebanhoVO(4, "Outras entradas", Entrada);
        public static readonly TipoDeMovimentoDeRebanhoVO Venda = new TipoDeMovimentoDeRebanhoVO(5, "Venda", Saida);
        public static readonly TipoDeMovimentoDeRebanhoVO Morte = new TipoDeMovimentoDeRebanhoVO(6, "Morte", Saida);
        public static readonly TipoDeMovimentoDeRebanhoVO TransferenciaDeSaida = new TipoDeMovimentoDeRebanhoVO(7, "Transferência de saída", Saida);
        public static readonly TipoDeMovimentoDeRebanhoVO OutrasSaidas = new TipoDeMovimentoDeRebanhoVO(8, "Outras saídas", Saida);
        public static readonly TipoDeMovimentoDeRebanhoVO PesagemDeAnimais = new TipoDeMovimentoDeRebanhoVO(9, "Pesagem", Pesagem);

        /// <summary>
        /// Tipos must stay below the nine fields: static initializers run in text order, so if it
        /// were placed earlier the list would hold nulls.
        /// </summary>
        public static readonly List<TipoDeMovimentoDeRebanhoVO> Tipos = new List<TipoDeMovimentoDeRebanhoVO>
        {
            Nascimento, Compra, TransferenciaDeEntrada, OutrasEntradas, Venda, Morte, TransferenciaDeSaida, OutrasSaidas, PesagemDeAnimais
        };

        public TipoDeMovimentoDeRebanhoVO() { }

        private TipoDeMovimentoDeRebanhoVO(int id, string nome, string natureza)
        {
            Id = id;
            Nome = nome;
            Natureza = natureza;
        }

        public int Id { get; set; }
        public string Nome { get; set; }
        public string Natureza { get; set; }

        /// <summary>
        /// Tipo does a linear search over Tipos. For example, Tipo(6) returns Morte, whose Natureza
        /// is Saida, while Tipo(0) or Tipo(10) throws ArgumentException.
        /// </summary>
        public static TipoDeMovimentoDeRebanhoVO Tipo(int id) =>
            Tipos.FirstOrDefault(t => t.Id == id) ?? throw new System.ArgumentException($"Tipo de movimento de rebanho {id} desconhecido.");

        /// <summary>
        /// Returning Nome means that displaying an instance shows its name, for example "Compra".
        /// </summary>
        public override string ToString() => Nome;
    }
}
