/*
 * Maps view_apontamentoDeMaoDeObra through LINQ to SQL. Each row records labour on a service order
 * for a reference date: headcount, hours worked, target, pay rates below and above the target,
 * total production and total pay. All values arrive already computed by the view, since nothing
 * here derives them, and UpdateCheck.Never keeps every column out of concurrency checks.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_apontamentoDeMaoDeObra")]
  public class ApontamentoDeMaoDeObraDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int Id { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdOrdemDeServico { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataDeReferencia { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeFuncionarios { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal HorasTrabalhadas { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal Meta { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal RemuneracaoPorUnidade { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal RemuneracaoPorUnidadeAcimaDaMeta { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal ProducaoTotal { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal RemuneracaoTotal { get; set; }
  }
}
