/*
 * Holds a field service order and five child lists: work records (Apontamento), operators,
 * machines, inputs (Insumo) and target crops (LavouraAlvo). Each list starts empty, and the
 * Adiciona methods append to it, recreating it if it was set to null. The classes only store
 * values: no area, dose, hour or count is derived here. A new order Id is not pushed into any
 * child's IdOrdemDeServico, so callers fill those links themselves.
 */
namespace Domain.ControleAgricola
{
    public class OrdemDeServicoBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Apontamento> Apontamentos { get; set; } = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Apontamento>();
        public System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Operador> Operadores { get; set; } = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Operador>();
        public System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Maquina> Maquinas { get; set; } = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Maquina>();
        public System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Insumo> Insumos { get; set; } = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Insumo>();
        /// <summary>
        /// Starts empty; QuantidadeDeLavouras and AreaTotal are separate fields, not kept equal to
        /// this list's count or to its summed Area.
        /// </summary>
        public System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.LavouraAlvo> Lavouras { get; set; } = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.LavouraAlvo>();
        public decimal AreaTotal { get; set; }
        public int CapacidadeDoTanque { get; set; }
        /// <summary>
        /// DataCancelamento and DataLiquidacao are nullable, while the execution dates are not and
        /// read as DateTime.MinValue when unset.
        /// </summary>
        public System.DateTime? DataCancelamento { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataExecucaoFinal { get; set; }
        public System.DateTime DataExecucaoInicial { get; set; }
        public System.DateTime? DataLiquidacao { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Required, unlike IdAutorizacaoDePagamento, IdContratoDeServico and
        /// IdRequisicaoDeMaterial, which are null when absent.
        /// </summary>
        public int IdAnoAgricola { get; set; }
        public int? IdAutorizacaoDePagamento { get; set; }
        public int? IdContratoDeServico { get; set; }
        public int IdCultura { get; set; }
        public int IdFazenda { get; set; }
        public int IdOperacaoAgricola { get; set; }
        public int? IdRequisicaoDeMaterial { get; set; }
        public int IdUsuario { get; set; }
        public string MotivoCancelamento { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// A decimal, so a fractional number of tanks can be stored, while CapacidadeDoTanque,
        /// QuantidadeDeAgua and Vazao are ints; none is derived from the others.
        /// </summary>
        public decimal NumeroDeTanques { get; set; }
        public string Observacao { get; set; }
        public int? QuantidadeDeAgua { get; set; }
        public int QuantidadeDeLavouras { get; set; }
        public string Safra { get; set; }
        /// <summary>
        /// A free string; no set of allowed values and no link to DataCancelamento is enforced
        /// here.
        /// </summary>
        public string Situacao { get; set; }
        /// <summary>
        /// Temperatura, UmidadeRelativa and VelocidadeDoVento are nullable, so null marks a value
        /// that was not recorded.
        /// </summary>
        public decimal? Temperatura { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal? UmidadeRelativa { get; set; }
        public decimal? ValorPorHa { get; set; }
        public int Vazao { get; set; }
        public decimal? VelocidadeDoVento { get; set; }

        /// <summary>
        /// One work record under the order. Apart from Id and IdOrdemDeServico, its numbers, dates
        /// and keys are nullable, so a partial record can be held.
        /// </summary>
        public class Apontamento : Domain.BasicBO
        {
            public decimal? AreaRealizada { get; set; }
            public System.DateTime? DataEHoraInicio { get; set; }
            public System.DateTime? DataEHoraTermino { get; set; }
            /// <summary>
            /// Stored as given, not computed from the hour-meter readings or from the start and end
            /// times.
            /// </summary>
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
            public int IdOrdemDeServico { get; set; }
            public string Observacoes { get; set; }
            /// <summary>
            /// Stored apart from AreaRealizada; nothing here keeps the two in proportion.
            /// </summary>
            public decimal? PercentagemRealizada { get; set; }
            public decimal? QuantidadeDeCombustivel { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        /// <summary>
        /// One input used by the order; Dose, DosePorTanque and QuantidadeTotal are independent
        /// values, not computed from the order's area or tank count.
        /// </summary>
        public class Insumo : Domain.BasicBO
        {
            public decimal Dose { get; set; }
            public decimal DosePorTanque { get; set; }
            public int Id { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdOrdemDeServico { get; set; }
            /// <summary>
            /// Withdrawn and returned quantities and values are nullable, so null means no movement
            /// was recorded, which is distinct from zero.
            /// </summary>
            public decimal? QuantidadeDevolvida { get; set; }
            public decimal? QuantidadeRetirada { get; set; }
            public decimal QuantidadeTotal { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal? ValorDevolvido { get; set; }
            public decimal? ValorRetirado { get; set; }
        }

        public class LavouraAlvo : Domain.BasicBO
        {
            public decimal Area { get; set; }
            public int Id { get; set; }
            public int IdLavoura { get; set; }
            public int IdOrdemDeServico { get; set; }
            /// <summary>
            /// The crop's position in the order, as given; not checked for gaps or duplicates.
            /// </summary>
            public int Sequencia { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class Maquina : Domain.BasicBO
        {
            public int Id { get; set; }
            /// <summary>
            /// Key of the machine as a fixed-asset item; Id is this link row's own key.
            /// </summary>
            public int IdItemDeImobilizado { get; set; }
            public int IdOrdemDeServico { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class Operador : Domain.BasicBO
        {
            public int Id { get; set; }
            /// <summary>
            /// Key of the operator, distinct from Id, which is this link row's own key.
            /// </summary>
            public int IdOperador { get; set; }
            public int IdOrdemDeServico { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    
        /// <summary>
        /// Same null-tolerant append as the other Adiciona methods; added records keep whatever
        /// IdOrdemDeServico they carry.
        /// </summary>
        public void AdicionaApontamentos(System.Collections.Generic.IEnumerable<Domain.ControleAgricola.OrdemDeServicoBO.Apontamento> itens)
        {
            (Apontamentos ?? (Apontamentos = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Apontamento>())).AddRange(itens);
        }
    
        public void AdicionaOperadores(System.Collections.Generic.IEnumerable<Domain.ControleAgricola.OrdemDeServicoBO.Operador> itens)
        {
            (Operadores ?? (Operadores = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Operador>())).AddRange(itens);
        }
    
        public void AdicionaMaquinas(System.Collections.Generic.IEnumerable<Domain.ControleAgricola.OrdemDeServicoBO.Maquina> itens)
        {
            (Maquinas ?? (Maquinas = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Maquina>())).AddRange(itens);
        }
    
        public void AdicionaInsumos(System.Collections.Generic.IEnumerable<Domain.ControleAgricola.OrdemDeServicoBO.Insumo> itens)
        {
            (Insumos ?? (Insumos = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.Insumo>())).AddRange(itens);
        }
    
        /// <summary>
        /// Appends target crops as given; Sequencia values are not renumbered.
        /// </summary>
        public void AdicionaLavouras(System.Collections.Generic.IEnumerable<Domain.ControleAgricola.OrdemDeServicoBO.LavouraAlvo> itens)
        {
            (Lavouras ?? (Lavouras = new System.Collections.Generic.List<Domain.ControleAgricola.OrdemDeServicoBO.LavouraAlvo>())).AddRange(itens);
        }
    }
}
