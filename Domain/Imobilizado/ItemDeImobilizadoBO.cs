/*
 * Holds a fixed-asset item with its acquisition data, depreciation settings, vehicle
 * identification fields, and links to accounts, cost centre, company and farm. It can own
 * component items of the same type in Componentes, and it can point to a parent item through
 * IdItemPrincipal. Nothing in this class keeps those two sides in step.
 */
namespace Domain.Imobilizado
{
    public class ItemDeImobilizadoBO : Domain.BasicBO
    {
        /// <summary>
        /// Components are full items in their own right, so each may hold components of its own.
        /// The list starts empty.
        /// </summary>
        public System.Collections.Generic.List<Domain.Imobilizado.ItemDeImobilizadoBO> Componentes { get; set; } = new System.Collections.Generic.List<Domain.Imobilizado.ItemDeImobilizadoBO>();
        public string Adquirido { get; set; }
        public int AnoDeFabricacao { get; set; }
        public bool Ativo { get; set; }
        public string Capacidade { get; set; }
        public string Chassi { get; set; }
        public string Codigo { get; set; }
        public string CodigoDeFrota { get; set; }
        public bool ConsomeCombustivel { get; set; }
        public string Cor { get; set; }
        public string CpfCnpj { get; set; }
        public System.DateTime? DataDaReforma { get; set; }
        public System.DateTime DataDeAquisicao { get; set; }
        public string Descricao { get; set; }
        public string DescricaoDetalhada { get; set; }
        public string FrequenciaDeDepreciacao { get; set; }
        public string Funcao { get; set; }
        public int Id { get; set; }
        public int IdCategoria { get; set; }
        public int? IdCentroDeCustoDepreciacao { get; set; }
        public int IdContaContabil { get; set; }
        public int? IdContaContabilDepreciacao { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdFazenda { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public int? IdItemDeNotaFiscalDeFornecedor { get; set; }
        /// <summary>
        /// AdicionaComponentes does not fill this key on the items it adds.
        /// </summary>
        public int? IdItemPrincipal { get; set; }
        public int IdUnidadeDeMedida { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string Localizacao { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string NumeroDeSerie { get; set; }
        public int? NumeroParcelasCiap { get; set; }
        public string Observacoes { get; set; }
        public string Placa { get; set; }
        public int? Potencia { get; set; }
        public decimal Quantidade { get; set; }
        public string RelacaoDePosse { get; set; }
        public string Renavam { get; set; }
        public decimal? TaxaDeValorResidual { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeUso { get; set; }
        public string UnidadeDeTrabalho { get; set; }
        /// <summary>
        /// A stored value; it is not derived here from ValorDeAquisicao, VidaUtil or
        /// TaxaDeValorResidual.
        /// </summary>
        public decimal ValorAtual { get; set; }
        public decimal ValorDeAquisicao { get; set; }
        public decimal? ValorDeMercado { get; set; }
        public int? VidaUtil { get; set; }
    
        /// <summary>
        /// Recreates the list if it was set to null, then appends the items as given. Duplicates
        /// are not checked.
        /// </summary>
        public void AdicionaComponentes(System.Collections.Generic.IEnumerable<Domain.Imobilizado.ItemDeImobilizadoBO> itens)
        {
            (Componentes ?? (Componentes = new System.Collections.Generic.List<Domain.Imobilizado.ItemDeImobilizadoBO>())).AddRange(itens);
        }
    }
}
