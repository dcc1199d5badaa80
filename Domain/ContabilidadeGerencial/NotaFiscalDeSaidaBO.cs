namespace Domain.ContabilidadeGerencial
{
    public class NotaFiscalDeSaidaBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata> Duplicatas { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata>();
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Item>();
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.NotaReferenciada> NotasReferenciadas { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.NotaReferenciada>();
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Evento> Eventos { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Evento>();
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume> Volumes { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume>();
        public string ArquivoXml { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string CodigoSituacaoSefaz { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDeSaida { get; set; }
        public bool DispensaConfirmacao { get; set; }
        public int? Finalidade { get; set; }
        public int Id { get; set; }
        public int? IdAnoAgricola { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public int? IdLocalDeEntrega { get; set; }
        public int IdNaturezaDeOperacao { get; set; }
        public int? IdPedido { get; set; }
        public int? IdPesagem { get; set; }
        public int IdTipo { get; set; }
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
        public int TipoDeNotaFiscal { get; set; }
        public decimal ValorAcrescimosEDescontos { get; set; }
        public decimal ValorLiquido { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }

        public class Duplicata
        {
            public int? IdUnidadeDeNegocio { get; set; }
            public decimal ValorPrincipal { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string NumeroParcela { get; set; }
            public int IdContaAReceber { get; set; }
            public int IdNota { get; set; }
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
            public System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem> LavourasDeOrigem { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem>();
            public int Id { get; set; }
            public int? CfopSaida { get; set; }
            public Domain.ContabilidadeGerencial.CodificacaoContabilBO CodificacaoDoCredito { get; set; }
            public Domain.ContabilidadeGerencial.CodificacaoContabilBO CodificacaoDoDebito { get; set; }
            public int IdNota { get; set; }
            public byte[] TimeStamp { get; set; }
        
            public void AdicionaLavourasDeOrigem(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem> itens)
            {
                (LavourasDeOrigem ?? (LavourasDeOrigem = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.LavouraDeOrigem>())).AddRange(itens);
            }
        }

        public class LavouraDeOrigem : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdItemDeNota { get; set; }
            public int IdLavoura { get; set; }
            public int IdNota { get; set; }
            public decimal Percentagem { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class NotaReferenciada : Domain.BasicBO
        {
            public string ChaveDeAcesso { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class Volume : Domain.BasicBO
        {
            public string Especie { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public decimal? PesoBruto { get; set; }
            public decimal? PesoLiquido { get; set; }
            public int? Quantidade { get; set; }
        }
    
        public void AdicionaDuplicatas(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata> itens)
        {
            (Duplicatas ?? (Duplicatas = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Duplicata>())).AddRange(itens);
        }
    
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
    
        public void AdicionaVolumes(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume> itens)
        {
            (Volumes ?? (Volumes = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.NotaFiscalDeSaidaBO.Volume>())).AddRange(itens);
        }
    }
}
