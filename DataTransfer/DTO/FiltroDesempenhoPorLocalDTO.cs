/*
 * Performance per place for chosen place ids between two dates, either of which may be null when
 * unset.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class FiltroDesempenhoPorLocalDTO
    {
        public List<int> IdsLocais { get; set; }
        public DateTime? DataInicial { get; set; }
        public DateTime? DataFinal { get; set; }
    }
}
