/*
 * Holds one outgoing invoice as a header of scalar fields plus five child lists: duplicatas,
 * items, referenced notes, events and volumes. The Adiciona methods append to these lists, and
 * create a list again when a caller has set it to null. Keys flow downward in only two places.
 * Setting a nonzero Item.Id writes that key into each of the item's LavouraDeOrigem, whose setter
 * then announces the change through Notifica. A Duplicata copies a ContaAReceber's Id once it is
 * wired to that object's change event. Nothing here sets IdNota on any child, and nothing derives
 * the header totals from the items.
 */
namespace Domain.ContabilidadeGerencial
{
    /// <summary>
    /// Derives from BasicBO, which supplies Notifica and PropertyChanged; the note's own properties
    /// are plain auto-properties and raise no change themselves.
    /// </summary>
    public class NotaFiscalDeSaidaBO : Domain.BasicBO
    {
        /// <summary>
        /// Starts empty, so Adiciona calls and loops need no null check; the public setter can
        /// still replace it, even with null, which AdicionaDuplicatas tolerates.
        /// </summary>
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata> Duplicatas { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata>();
        /// <summary>
        /// The note pushes nothing down to these items, so each item's IdNota is left to the
        /// caller.
        /// </summary>
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Item>();
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.NotaReferenciada> NotasReferenciadas { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.NotaReferenciada>();
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Evento> Eventos { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Evento>();
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume> Volumes { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume>();
        public string ArquivoXml { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string CodigoSituacaoSefaz { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null; the same
        /// holds for DataDeSaida.
        /// </summary>
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDeSaida { get; set; }
        public bool DispensaConfirmacao { get; set; }
        public int? Finalidade { get; set; }
        /// <summary>
        /// A plain auto-property: unlike Item.Id, assigning it sends the key to no child list.
        /// </summary>
        public int Id { get; set; }
        public int? IdAnoAgricola { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public int? IdLocalDeEntrega { get; set; }
        public int IdNaturezaDeOperacao { get; set; }
        public int? IdPedido { get; set; }
        public int? IdPesagem { get; set; }
        /// <summary>
        /// Backing value for Tipo: Tipo is marked JsonIgnore, so this number is the only form the
        /// type takes in JSON, and each read of Tipo looks the type up again from it.
        /// </summary>
        public int IdTipo { get; set; }
        /// <summary>The type of the note (its IdTipo): a plain note, billed through faturas, or a note-fatura that carries its own duplicatas.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public global::Constants.VO.TipoDeNotaFiscalDeSaidaVO Tipo { get => global::Constants.VO.TipoDeNotaFiscalDeSaidaVO.Tipo(IdTipo); set => IdTipo = value.Id; }
        /// <summary>The faturas that bill this note (items of fatura whose origin is this note).</summary>
        public System.Collections.Generic.List<int> IdsFaturas { get; set; } = new System.Collections.Generic.List<int>();
        public int? IdTransportadora { get; set; }
        public int? IdUnidadeDaFederacaoDoReboque { get; set; }
        public int? IdUnidadeDaFederacaoDoVeiculo { get; set; }
        public string InformacoesAdicionaisFisco { get; set; }
        public string InformacoesComplementares { get; set; }
        public int? IsConsumidorFinal { get; set; }
        public int? ModalidadeFrete { get; set; }
        public string MotivoRejeicaoSefaz { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public string NumeroReciboSefaz { get; set; }
        public string Observacoes { get; set; }
        public string PlacaDoReboque { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public string SerieNotaFiscal { get; set; }
        public string SituacaoNFe { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// An int kept apart from IdTipo and Tipo; nothing in this class links or checks the two.
        /// </summary>
        public int TipoDeNotaFiscal { get; set; }
        /// <summary>
        /// These three amounts are stored as given; no code here sums Itens into them or checks
        /// ValorLiquido against the others.
        /// </summary>
        public decimal ValorAcrescimosEDescontos { get; set; }
        public decimal ValorLiquido { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }

        /// <summary>
        /// Unlike its sibling classes, not a BasicBO: it does not announce its own changes, but
        /// listens to another object's changes through ContaAReceberChanged.
        /// </summary>
        public class Duplicata
        {
            public int? IdUnidadeDeNegocio { get; set; }
            public decimal ValorPrincipal { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string NumeroParcela { get; set; }
            /// <summary>
            /// Stays zero until ContaAReceberChanged copies the key in, which needs the handler
            /// subscribed before that object's Id changes.
            /// </summary>
            public int IdContaAReceber { get; set; }
            public int IdNota { get; set; }
            public decimal ValorDosAcrescimosAReceber { get; set; }
            public decimal ValorDosDescontosAAplicar { get; set; }

            /// <summary>Attached to the ContaAReceber that holds this duplicata: its key, once saved, comes back as IdContaAReceber.</summary>
            public void ContaAReceberChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Any other property name is ignored, and the comparison is exact and
                // case-sensitive, so only a change to a property named Id reaches IdContaAReceber.
                if (e.PropertyName == "Id") Domain.entity.PropertyCopier.Copia(sender, e, this, nameof(IdContaAReceber));
            }
        }

        public class Evento : Domain.BasicBO
        {
            public string ArquivoXml { get; set; }
            public string CodigoSituacao { get; set; }
            public System.DateTime DataEHora { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public string NomeEvento { get; set; }
            public string NumeroProtocolo { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class Item : Domain.BasicBO
        {
            /// <summary>
            /// Starts empty; both the Id setter and AdicionaLavourasDeOrigem cope with a null list,
            /// the setter by looping over a throwaway empty list.
            /// </summary>
            public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem> LavourasDeOrigem { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem>();
            /// <summary>
            /// Backing field for Id. Because Id is declared new, it hides an inherited Id, so a
            /// write through a BasicBO-typed reference skips the hand-off to the crops. A zero is
            /// stored but not pushed down. For example, Id = 42 sets every crop's IdItemDeNota to
            /// 42, while a later Id = 0 leaves them at 42.
            /// </summary>
            private int id;
            /// <summary>The item's key; once the item is saved, its origin crops (LavourasDeOrigem) take it as IdItemDeNota.</summary>
            public new int Id { get => id; set { id = value; if (value != 0) foreach (var lavoura in LavourasDeOrigem ?? new System.Collections.Generic.List<LavouraDeOrigem>()) lavoura.IdItemDeNota = value; } }
            public int? CfopSaida { get; set; }
            public string CodigoBeneficioFiscalUF { get; set; }
            public string Especificacoes { get; set; }
            public int? IdContratoDeServicos { get; set; }
            public int? IdContratoDeVendaDeGraos { get; set; }
            public int? IdImovelRural { get; set; }
            public int? IdItem { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public int? IdRomaneio { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public bool IsIsentoDeRetencoes { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
            public decimal ValorUnitario { get; set; }
            /// <summary>
            /// ValorTotal and ValorLiquido below are stored as given; nothing here computes them
            /// from Quantidade, ValorUnitario, ValorDesconto or the other amounts.
            /// </summary>
            public decimal ValorTotal { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorSeguro { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public decimal ValorLiquido { get; set; }
            public string CstIcms { get; set; }
            public string Csosn { get; set; }
            public string ModalidadeBcIcms { get; set; }
            public string ModalidadeBcIcmsSt { get; set; }
            public string MotivoDesoneracaoIcms { get; set; }
            public decimal PercReducaoBcIcms { get; set; }
            public decimal PercDiferimentoIcms { get; set; }
            public decimal ValorBcIcms { get; set; }
            public decimal AliquotaIcms { get; set; }
            public decimal ValorIcms { get; set; }
            public decimal ValorBcIcmsSt { get; set; }
            public decimal AliquotaIcmsSt { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorBcIcmsDesonerado { get; set; }
            public decimal AliquotaIcmsDesonerado { get; set; }
            public decimal ValorIcmsDesonerado { get; set; }
            public string CstIpi { get; set; }
            public string CEnqIpi { get; set; }
            public decimal AliquotaIpi { get; set; }
            public decimal ValorIpi { get; set; }
            public string CstPis { get; set; }
            public decimal ValorBcPis { get; set; }
            public decimal AliquotaPis { get; set; }
            public decimal ValorPis { get; set; }
            public decimal ValorBcPisSt { get; set; }
            public decimal AliquotaPisSt { get; set; }
            public decimal ValorPisSt { get; set; }
            public string CstCofins { get; set; }
            public decimal ValorBcCofins { get; set; }
            public decimal AliquotaCofins { get; set; }
            public decimal ValorCofins { get; set; }
            public decimal ValorBcCofinsSt { get; set; }
            public decimal AliquotaCofinsSt { get; set; }
            public decimal ValorCofinsSt { get; set; }
            /// <summary>
            /// References to whole CodificacaoContabilBO objects rather than keys; they start null
            /// and nothing here fills them.
            /// </summary>
            public Domain.ContabilidadeGerencial.CodificacaoContabilBO CodificacaoDoCredito { get; set; }
            public Domain.ContabilidadeGerencial.CodificacaoContabilBO CodificacaoDoDebito { get; set; }
            /// <summary>
            /// Left as set by the caller; neither the note nor this item writes it.
            /// </summary>
            public int IdNota { get; set; }
            public byte[] TimeStamp { get; set; }
        
            /// <summary>
            /// Appends the given crops, recreating the list if it was set to null; List.AddRange
            /// throws on a null argument. Crops added after Id is set keep their own IdItemDeNota
            /// until Id is assigned again.
            /// </summary>
            public void AdicionaLavourasDeOrigem(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem> itens)
            {
                (LavourasDeOrigem ?? (LavourasDeOrigem = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem>())).AddRange(itens);
            }
        }

        /// <summary>
        /// Percentagem and Quantidade are stored as given; only IdItemDeNota announces its changes.
        /// </summary>
        public class LavouraDeOrigem : Domain.BasicBO
        {
            public int Id { get; set; }
            private int idItemDeNota;
            /// <summary>The item this crop is the origin of; a change is announced, so that the entity listening through BOChanged takes it.</summary>
            public int IdItemDeNota { get => idItemDeNota; set { if (idItemDeNota == value) return; idItemDeNota = value; Notifica(nameof(IdItemDeNota)); } }
            public int IdLavoura { get; set; }
            public int IdNota { get; set; }
            public decimal Percentagem { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        /// <summary>
        /// Points at another note by its ChaveDeAcesso string rather than by a key.
        /// </summary>
        public class NotaReferenciada : Domain.BasicBO
        {
            public string ChaveDeAcesso { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        /// <summary>
        /// Weights and count are nullable, so an unknown value stays null instead of reading as
        /// zero.
        /// </summary>
        public class Volume : Domain.BasicBO
        {
            public string Especie { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public decimal? PesoBruto { get; set; }
            public decimal? PesoLiquido { get; set; }
            public int? Quantidade { get; set; }
        }
    
        /// <summary>
        /// Same null-tolerant append as the other Adiciona methods. It subscribes none of the added
        /// duplicatas to a ContaAReceber, so the caller must wire ContaAReceberChanged for
        /// IdContaAReceber to fill.
        /// </summary>
        public void AdicionaDuplicatas(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata> itens)
        {
            (Duplicatas ?? (Duplicatas = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata>())).AddRange(itens);
        }
    
        /// <summary>
        /// Appends items without setting their IdNota; each item still pushes its own Id to its
        /// crops when that Id is set.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Item>())).AddRange(itens);
        }
    
        public void AdicionaNotasReferenciadas(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.NotaReferenciada> itens)
        {
            (NotasReferenciadas ?? (NotasReferenciadas = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.NotaReferenciada>())).AddRange(itens);
        }
    
        public void AdicionaEventos(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Evento> itens)
        {
            (Eventos ?? (Eventos = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Evento>())).AddRange(itens);
        }
    
        /// <summary>
        /// Appends volumes, recreating the list when it was set to null.
        /// </summary>
        public void AdicionaVolumes(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume> itens)
        {
            (Volumes ?? (Volumes = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume>())).AddRange(itens);
        }
    }
}
