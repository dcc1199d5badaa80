using System;

namespace DataTransfer.DTO
{
    public class BasicPeriodoDTO
    {
        public bool ConsiderarDataFinal { get; set; }
        public bool ConsiderarDataInicial { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }

        /// <summary>Whether the period has a start: a date was given (any but DateTime.MinValue).</summary>
        public bool IsDataInicialInformada => DataInicial > DateTime.MinValue;

        /// <summary>Whether the period has an end: a date was given (any but DateTime.MinValue nor DateTime.MaxValue).</summary>
        public bool IsDataFinalInformada => DataFinal > DateTime.MinValue && DataFinal < DateTime.MaxValue.Date;
    }
}
