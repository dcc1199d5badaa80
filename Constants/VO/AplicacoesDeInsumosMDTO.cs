using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// What the mobile app that records input applications downloads: the open crop fields with the applications already
    /// recorded on them, the stock balances and the purchases still to be received of the inputs and fuels, and the
    /// registers those refer to (years, farms, plots, crops, varieties, storage places, items, units).
    /// </summary>
    public class AplicacoesDeInsumosMDTO
    {
        public List<Aplicacao> Aplicacoes { get; set; }
        public List<Lavoura> Lavouras { get; set; }
        public List<Estoque> Estoques { get; set; }
        public List<CompraAReceber> ComprasAReceber { get; set; }
        public List<AnoAgricola> AnosAgricolas { get; set; }
        public List<Fazenda> Fazendas { get; set; }
        public List<Talhao> Talhoes { get; set; }
        public List<Cultura> Culturas { get; set; }
        public List<Variedade> Variedades { get; set; }
        public List<LocalDeArmazenagem> LocaisDeArmazenagem { get; set; }
        public List<ItemDeEstoque> ItensDeEstoque { get; set; }
        public List<UnidadeDeMedida> UnidadesDeMedida { get; set; }

        /// <summary>An input applied on a crop field, with the application sheet (ficha) it was recorded on.</summary>
        public class Aplicacao
        {
            public int Id { get; set; }
            public int IdFicha { get; set; }
            public System.DateTime DataDaAplicacao { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public int IdLavoura { get; set; }
            public int IdItemDeEstoque { get; set; }
            public decimal Dose { get; set; }
            public decimal Area { get; set; }
            public decimal QuantidadeTotal { get; set; }
        }

        public class Lavoura
        {
            public int Id { get; set; }
            public int IdAnoAgricola { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public string Safra { get; set; }
            public int IdFazenda { get; set; }
            public int? IdTalhao { get; set; }
            public int IdCultura { get; set; }
            public int? IdVariedade { get; set; }
            public decimal Area { get; set; }
        }

        /// <summary>The balance of an item in a storage place.</summary>
        public class Estoque
        {
            public int IdLocalDeArmazenagem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
        }

        /// <summary>The quantity of an item ordered from suppliers and not received yet.</summary>
        public class CompraAReceber
        {
            public int IdItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
        }

        public class AnoAgricola
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Cultura
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Fazenda
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Talhao
        {
            public int Id { get; set; }
            public int IdFazenda { get; set; }
            public string Codigo { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDeEstoque
        {
            public int Id { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public string Nome { get; set; }
        }

        public class LocalDeArmazenagem
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public bool IsArmazenaCombustiveis { get; set; }
            public bool IsArmazenaInsumos { get; set; }
        }

        public class UnidadeDeMedida
        {
            public int Id { get; set; }
            public string Abreviatura { get; set; }
        }

        public class Variedade
        {
            public int Id { get; set; }
            public int IdCultura { get; set; }
            public string Nome { get; set; }
        }
    }
}
