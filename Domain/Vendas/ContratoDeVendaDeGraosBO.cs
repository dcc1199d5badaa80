/*
 * Models a grain sale contract with three child lists: delivery periods (Entregas), instalments
 * (Parcelas) and linked purchases (ComprasVinculadas). The constructor registers a handler so
 * that, once the contract's Id is announced, each child then listed receives it in its foreign
 * key, whose setter calls Notifica in turn. Children added afterwards are not updated.
 * CargaConfirmada and CargaExpedida are plain carriers outside that mechanism.
 */
namespace Domain.Vendas
{
    public class ContratoDeVendaDeGraosBO : BasicBO
    {
        public System.Collections.Generic.List<Entrega> Entregas { get; set; } = new System.Collections.Generic.List<Entrega>();
        public void AdicionaEntregas(System.Collections.Generic.IEnumerable<Entrega> itens) => Entregas.AddRange(itens);
        public System.Collections.Generic.List<Parcela> Parcelas { get; set; } = new System.Collections.Generic.List<Parcela>();
        public void AdicionaParcelas(System.Collections.Generic.IEnumerable<Parcela> itens) => Parcelas.AddRange(itens);
        public System.Collections.Generic.List<CompraVinculada> ComprasVinculadas { get; set; } = new System.Collections.Generic.List<CompraVinculada>();
        public void AdicionaComprasVinculadas(System.Collections.Generic.IEnumerable<CompraVinculada> itens) => ComprasVinculadas.AddRange(itens);
        /// <summary>
        /// Example: with Id 15, every Entrega and Parcela gets IdContratoDeVenda 15 and every
        /// CompraVinculada gets IdContrato 15, in that order. An empty list is simply skipped.
        /// </summary>
        public ContratoDeVendaDeGraosBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Entregas.ForEach(i => i.IdContratoDeVenda = Id); Parcelas.ForEach(i => i.IdContratoDeVenda = Id); ComprasVinculadas.ForEach(i => i.IdContrato = Id); } };
        }
        public string Criterio { get; set; }
        public decimal Custos { get; set; }
        public System.DateTime DataDoContrato { get; set; }
        public bool DispensaFatura { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdCliente { get; set; }
        public int? IdCorretor { get; set; }
        public int IdEmpresa { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public string LocalDeEntrega { get; set; }
        public string Numero { get; set; }
        public string NumeroDoContratoDoCliente { get; set; }
        public string Observacoes { get; set; }
        public decimal PrecoDeVenda { get; set; }
        public string ResponsabilidadeDoFrete { get; set; }
        public string Situacao { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// VolumeNegociado is an int, while PrecoDeVenda and Custos are decimals, and no relation
        /// between them is computed here.
        /// </summary>
        public int VolumeNegociado { get; set; }

        /// <summary>
        /// This is not a BasicBO and is not held in any of the contract's lists, so it takes no
        /// part in key propagation. It has the same shape as CargaExpedida but is kept as a
        /// separate type.
        /// </summary>
        public class CargaConfirmada
        {
            public int IdContrato { get; set; }
            public int IdDocumento { get; set; }
            public decimal Quantidade { get; set; }
            public string TipoDeDocumento { get; set; }
        }

        public class CargaExpedida
        {
            public int IdContrato { get; set; }
            public int IdDocumento { get; set; }
            public decimal Quantidade { get; set; }
            public string TipoDeDocumento { get; set; }
        }

        public class CompraVinculada : BasicBO
        {
            private int idContrato;
            public int IdContrato { get => idContrato; set { idContrato = value; Notifica("IdContrato"); } }
            public int IdItemDeOrdem { get; set; }
            public decimal Quantidade { get; set; }
        }

        public class Parcela : BasicBO
        {
            public System.DateTime Data { get; set; }
            private int idContratoDeVenda;
            public int IdContratoDeVenda { get => idContratoDeVenda; set { idContratoDeVenda = value; Notifica("IdContratoDeVenda"); } }
            /// <summary>
            /// Quantidade is an int and ValorEstimado is a decimal, and nothing here links them to
            /// the contract's VolumeNegociado or PrecoDeVenda.
            /// </summary>
            public int Quantidade { get; set; }
            public decimal ValorEstimado { get; set; }
        }
    
        public class Entrega : BasicBO
        {
            /// <summary>
            /// This backing field lets the IdContratoDeVenda setter call Notifica. DataInicial and
            /// DataFinal are not checked for order.
            /// </summary>
            private int idContratoDeVenda;
            public System.DateTime DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public int IdContratoDeVenda { get => idContratoDeVenda; set { idContratoDeVenda = value; Notifica("IdContratoDeVenda"); } }
            public int Quantidade { get; set; }
        }
    }
}
