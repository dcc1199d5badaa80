/*
 * Holds service orders and their related records as flat lists. Operators, equipment, crop fields,
 * inputs and input movements each point back to their order through IdOrdem. Storage places and
 * stock items are registers that are referred to by id. Every top-level list starts empty, so a
 * list can be filled with Add without a null check. None of the types here carry behaviour.
 */
namespace Constants.VO
{
    public class OrdensDeServicosMDTO
    {
        /// <summary>
        /// An order's records in the other lists are found by matching their IdOrdem to the order's
        /// Id; no reference ties them together.
        /// </summary>
        public System.Collections.Generic.List<Ordem> Ordens { get; set; } = new System.Collections.Generic.List<Ordem>();
        public System.Collections.Generic.List<Operador> Operadores { get; set; } = new System.Collections.Generic.List<Operador>();
        public System.Collections.Generic.List<Equipamento> Equipamentos { get; set; } = new System.Collections.Generic.List<Equipamento>();
        public System.Collections.Generic.List<Lavoura> Lavouras { get; set; } = new System.Collections.Generic.List<Lavoura>();
        public System.Collections.Generic.List<Insumo> Insumos { get; set; } = new System.Collections.Generic.List<Insumo>();
        public System.Collections.Generic.List<MovimentoDeInsumo> MovimentosDeInsumos { get; set; } = new System.Collections.Generic.List<MovimentoDeInsumo>();
        public System.Collections.Generic.List<LocalDeArmazenagem> LocaisDeArmazenagem { get; set; } = new System.Collections.Generic.List<LocalDeArmazenagem>();
        public System.Collections.Generic.List<ItemDeEstoque> ItensDeEstoque { get; set; } = new System.Collections.Generic.List<ItemDeEstoque>();

        public class Ordem
        {
            public int Id { get; set; }
            public string Numero { get; set; }
            public string Safra { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataExecucaoInicial { get; set; }
            public System.DateTime DataExecucaoFinal { get; set; }
            public int IdFazenda { get; set; }
            public int IdOperacaoAgricola { get; set; }
            public int IdCultura { get; set; }
            public decimal AreaTotal { get; set; }
            public string Observacao { get; set; }
            /// <summary>
            /// Unlike the outer lists, this has no initializer, so it stays null until assigned.
            /// </summary>
            public System.Collections.Generic.List<Apontamento> Apontamentos { get; set; }
        }

        /// <summary>
        /// Every row carries an IdOrdem, so the same IdOperador can appear in several rows, one for
        /// each order it is on.
        /// </summary>
        public class Operador
        {
            public int IdOrdem { get; set; }
            public int IdOperador { get; set; }
            public string Nome { get; set; }
        }

        public class Equipamento
        {
            public int IdOrdem { get; set; }
            public int IdItemDeImobilizado { get; set; }
            public string Codigo { get; set; }
            public string Descricao { get; set; }
            public bool ConsomeCombustivel { get; set; }
        }

        public class Lavoura
        {
            public int IdOrdem { get; set; }
            public int IdLavoura { get; set; }
            public int Sequencia { get; set; }
            public decimal Area { get; set; }
        }

        public class Insumo
        {
            public int IdOrdem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public decimal Dose { get; set; }
            public decimal QuantidadeTotal { get; set; }
        }

        /// <summary>
        /// The quantity taken out and the quantity returned are kept as two separate amounts, not
        /// as one net value.
        /// </summary>
        public class MovimentoDeInsumo
        {
            public int IdOrdem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public decimal QuantidadeRetirada { get; set; }
            public decimal QuantidadeDevolvida { get; set; }
        }

        /// <summary>
        /// Every field except Id and IdOrdem is nullable, so a record may leave out the machine,
        /// operator, times, hour-meter readings or fuel.
        /// </summary>
        public class Apontamento
        {
            public decimal? AreaRealizada { get; set; }
            public System.DateTime? DataEHoraInicio { get; set; }
            public System.DateTime? DataEHoraTermino { get; set; }
            public decimal? HorasTrabalhadas { get; set; }
            public decimal? HorimetroFinal { get; set; }
            public decimal? HorimetroInicial { get; set; }
            public int Id { get; set; }
            public int? IdCombustivel { get; set; }
            public int? IdImplemento1 { get; set; }
            public int? IdImplemento2 { get; set; }
            public int? IdLavoura { get; set; }
            public int? IdLocalDeAbastecimento { get; set; }
            public int? IdMaquina { get; set; }
            public int? IdOperador { get; set; }
            public int IdOrdem { get; set; }
            public string Observacoes { get; set; }
            public decimal? PercentagemRealizada { get; set; }
            public decimal? QuantidadeDeCombustivel { get; set; }
        }

        /// <summary>
        /// IsCombustivel is the only flag that separates fuel items from other items in
        /// ItensDeEstoque.
        /// </summary>
        public class ItemDeEstoque
        {
            public int Id { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public string Nome { get; set; }
            public bool IsCombustivel { get; set; }
        }

        /// <summary>
        /// The two flags are independent, so a place can be marked for fuels, inputs, both or
        /// neither.
        /// </summary>
        public class LocalDeArmazenagem
        {
            public int Id { get; set; }
            public bool IsArmazenaCombustiveis { get; set; }
            public bool IsArmazenaInsumos { get; set; }
            public string Nome { get; set; }
        }
    }
}
