/*
 * Maps view_situacaoDeCompraPorRequisicao through LINQ to SQL: for a requisition it holds nine
 * item counts, three per stage (ordered, approved, received), each split into none, partial and
 * total.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_situacaoDeCompraPorRequisicao")]
  public class SituacaoDeCompraPorRequisicaoDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdRequisicao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensNaoPedidos { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensParcialmentePedidos { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensTotalmentePedidos { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensNaoAprovados { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensParcialmenteAprovados { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensTotalmenteAprovados { get; set; }

    /// <summary>
    /// The counts of each stage are read as-is; nothing here checks that they add up to the
    /// requisition's item total.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensNaoRecebidos { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensParcialmenteRecebidos { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItensTotalmenteRecebidos { get; set; }
  }
}
