/*
 * Maps view_ocorrenciaDeCobranca through LINQ to SQL. Each row is a collection occurrence tied to
 * an imported file, with file name and sequence, account, customer, dates, message and amount.
 * Every column is matched by property name and uses UpdateCheck.Never.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_ocorrenciaDeCobranca")]
  public class OcorrenciaDeCobrancaDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public string Codigo { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataDaGravacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataDaImportacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataDaOcorrencia { get; set; }

    /// <summary>
    /// Nullable, so rows without a due date read as null; the other three dates are non-nullable,
    /// and a null there would make materialization fail.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime? DataDeVencimento { get; set; }


    [Column(UpdateCheck = UpdateCheck.Never)]
    public string Descricao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int Id { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdArquivo { get; set; }

    /// <summary>
    /// Nullable like IdOrigem and IdTipo below, so an occurrence can load without a linked
    /// receivable.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int? IdContaAReceber { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int? IdOrigem { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdContaCorrente { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int? IdTipo { get; set; }

    /// <summary>
    /// Held as smallint in the database and surfaced as bool; the DbType tells LINQ to SQL to
    /// convert between the two.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
    public bool IsPagamento { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string Mensagem { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDoArquivo { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDoCliente { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NossoNumero { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NumeroDaContaCorrente { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int SequenciaDoArquivo { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string SituacaoDeRegistro { get; set; }

    /// <summary>
    /// Nullable, so an occurrence without an amount loads with null instead of zero.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal? Valor { get; set; }
  }
}
