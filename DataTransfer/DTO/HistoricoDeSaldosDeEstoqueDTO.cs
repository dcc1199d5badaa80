namespace DataTransfer.DTO
{
    public class HistoricoDeSaldosDeEstoqueDTO
    {
        public string NumeroDoLote { get; set; }
        public string NomeDoLocal { get; set; }
        public string NomeDoItem { get; set; }

        /// <summary>O movimento líquido de cada data de referência, em ordem de data.</summary>
        public System.Collections.Generic.SortedDictionary<System.DateTime, Saldo> Saldos { get; } = new System.Collections.Generic.SortedDictionary<System.DateTime, Saldo>();

        /// <summary>Acumula, data a data, a quantidade e o valor em estoque.</summary>
        public void Calcula()
        {
            decimal quantidade = 0, valor = 0;
            foreach (var saldo in Saldos.Values)
            {
                saldo.QuantidadeAcumulada = quantidade += saldo.Quantidade;
                saldo.ValorAcumulado = valor += saldo.Valor;
            }
        }

        /// <summary>Recusa (com exceção) o histórico que, da data dada em diante, fica com saldo negativo.</summary>
        public void Valida(System.DateTime data)
        {
            foreach (var saldo in Saldos.Values)
                if (saldo.Data >= data && saldo.QuantidadeAcumulada < 0)
                    throw new System.Exception($"Saldo negativo de {NomeDoItem}{(string.IsNullOrEmpty(NumeroDoLote) ? "" : " (lote " + NumeroDoLote + ")")} em {NomeDoLocal} no dia {saldo.Data:dd/MM/yyyy}: {saldo.QuantidadeAcumulada:N4}");
        }

        public class Saldo
        {
            public System.DateTime Data { get; }
            public decimal Quantidade { get; }
            public decimal Valor { get; }
            public decimal QuantidadeAcumulada { get; set; }
            public decimal ValorAcumulado { get; set; }

            public Saldo(System.DateTime data, decimal quantidade, decimal valor)
            {
                Data = data;
                Quantidade = quantidade;
                Valor = valor;
            }
        }
    }
}
