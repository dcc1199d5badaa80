/*
 * Maps view_ultimaLeituraDeHorimetroOdometro through LINQ to SQL, giving a fixed-asset item's
 * reference date and decimal reading value.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_ultimaLeituraDeHorimetroOdometro")]
  public class UltimaLeituraDeHorimetroOdometroDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdItemDeImobilizado { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataDeReferencia { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal Valor { get; set; }
  }
}
