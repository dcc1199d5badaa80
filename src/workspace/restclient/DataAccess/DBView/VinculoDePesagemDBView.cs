/*
 * Maps view_VinculoDePesagem through LINQ to SQL: each row links a weighing to one document,
 * identified by type, id and number, with its reference date and linked weight.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_VinculoDePesagem")]
  public class VinculoDePesagemDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdPesagem { get; set; }

    /// <summary>
    /// Free text, so comparing document types is left to callers.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)]
    public string TipoDeDocumento { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdDocumento { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NumeroDoDocumento { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataDeReferencia { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal PesoVinculado { get; set; }
  }
}
