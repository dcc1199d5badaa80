/*
 * Purchase history with optional stock item, supplier and dates, each null when not chosen.
 */
using System;
namespace DataTransfer.DTO
{
    public class FiltroDoHistoricoDeComprasDTO
    {
        public int? IdItemDeEstoque { get; set; }
        public int? IdFornecedor { get; set; }
        public DateTime? DataInicial { get; set; }
        public DateTime? DataFinal { get; set; }
    }
}
