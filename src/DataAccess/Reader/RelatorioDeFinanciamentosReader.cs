/*
 * Produces a financing report from a filter. A fixed series of setup calls prepares and narrows
 * the item queries, and the installments are run once into Parcelas. Six lookup lists are then
 * built in memory from those installments: empresas, fornecedores, anos agrícolas, moedas,
 * unidades de negócio and imóveis. Each lookup list holds one entry per distinct combination of id
 * and descriptive fields found among the returned installments, so it lists only values present in
 * the report.
 */
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class RelatorioDeFinanciamentosReader : BasicReader
    {
        public RelatorioDeFinanciamentosDTO GeraRelatorio(FiltroDoRelatorioDeFinanciamentosDTO filtro)
        {
            var relatorio = new RelatorioDeFinanciamentosDTO();

            InicializaQueries(filtro);
            AplicaFiltrosGerais(filtro);
            AplicaFiltroDeNomeDoFornecedorEmItens(filtro);
            AplicaFiltroDeEmpresaEmItens(filtro);
            AplicaFiltroDeContaCorrenteEmItens(filtro);
            AplicaFiltroDeFormaDeRecebimentoEmItens(filtro);

            // Itens is enumerated once here. Every Atribui method reads Parcelas, so
            // AtribuiDadosAuxiliares must run after this assignment.
            relatorio.Parcelas = Itens.ToList();

            AtribuiDadosAuxiliares(relatorio);

            return relatorio;
        }
        private void AtribuiDadosAuxiliares(RelatorioDeFinanciamentosDTO relatorio)
        {
            AtribuiEmpresas(relatorio);
            AtribuiFornecedores(relatorio);
            AtribuiSafras(relatorio);
            AtribuiMoedas(relatorio);
            AtribuiUnidadesDeNegocios(relatorio);
            AtribuiImoveis(relatorio);
        }
        private void AtribuiEmpresas(RelatorioDeFinanciamentosDTO relatorio)
        {
            // Grouping on id and name together removes duplicates. Three installments with
            // IdEmpresa 1, 1 and 2 yield two empresa entries, unless the two rows with id 1 carry
            // different names, which gives three.
            var empresas = relatorio.Parcelas.GroupBy(item => new { item.IdEmpresa, item.NomeDaEmpresa }).Select(grupo => new RelatorioDeFinanciamentosDTO.Empresa
            {
                Id = grupo.Key.IdEmpresa, Nome = grupo.Key.NomeDaEmpresa
            });
            relatorio.Empresas = empresas.ToList();
        }
        private void AtribuiFornecedores(RelatorioDeFinanciamentosDTO relatorio)
        {
            // The key also includes CPF and CNPJ, so a fornecedor appears once per distinct
            // combination of id, name, CPF and CNPJ.
            var fornecedores = relatorio.Parcelas.GroupBy(item => new { item.IdFornecedor, item.NomeDoFornecedor, item.CpfDoFornecedor, item.CnpjDoFornecedor }).Select(grupo => new RelatorioDeFinanciamentosDTO.Fornecedor
            {
                Id = grupo.Key.IdFornecedor, Nome = grupo.Key.NomeDoFornecedor, Cpf = grupo.Key.CpfDoFornecedor, Cnpj = grupo.Key.CnpjDoFornecedor
            });
            relatorio.Fornecedores = fornecedores.ToList();
        }
        private void AtribuiSafras(RelatorioDeFinanciamentosDTO relatorio)
        {
            var anosAgricolas = relatorio.Parcelas.GroupBy(item => new { item.IdAnoAgricola, item.NomeDoAnoAgricola }).Select(grupo => new RelatorioDeFinanciamentosDTO.AnoAgricola
            {
                Id = grupo.Key.IdAnoAgricola, Nome = grupo.Key.NomeDoAnoAgricola
            });
            relatorio.AnosAgricolas = anosAgricolas.ToList();
        }
        private void AtribuiMoedas(RelatorioDeFinanciamentosDTO relatorio)
        {
            var moedas = relatorio.Parcelas.GroupBy(item => new { item.IdMoeda, item.NomeDaMoeda }).Select(grupo => new RelatorioDeFinanciamentosDTO.Moeda
            {
                Id = grupo.Key.IdMoeda, Nome = grupo.Key.NomeDaMoeda
            });
            relatorio.Moedas = moedas.ToList();
        }
        private void AtribuiUnidadesDeNegocios(RelatorioDeFinanciamentosDTO relatorio)
        {
            // Installments without a business unit are excluded before grouping, so Value in the
            // projection cannot throw. When no installment has a business unit, the list is empty.
            var unidadesDeNegocios = relatorio.Parcelas.Where(item => item.IdUnidadeDeNegocio.HasValue).GroupBy(item => new { item.IdUnidadeDeNegocio, item.NomeDaUnidadeDeNegocio }).Select(grupo => new RelatorioDeFinanciamentosDTO.UnidadeDeNegocio
            {
                Id = grupo.Key.IdUnidadeDeNegocio.Value, Nome = grupo.Key.NomeDaUnidadeDeNegocio
            });
            relatorio.UnidadesDeNegocios = unidadesDeNegocios.ToList();
        }
        private void AtribuiImoveis(RelatorioDeFinanciamentosDTO relatorio)
        {
            // As with business units, only installments that have a rural property are kept. The
            // key adds matrícula and name to the id.
            var imoveis = relatorio.Parcelas.Where(item => item.IdImovelRural.HasValue).GroupBy(item => new { item.IdImovelRural, item.MatriculaDoImovel, item.NomeDoImovel }).Select(grupo => new RelatorioDeFinanciamentosDTO.Imovel
            {
                Id = grupo.Key.IdImovelRural.Value, Matricula = grupo.Key.MatriculaDoImovel, Nome = grupo.Key.NomeDoImovel
            });
            relatorio.Imoveis = imoveis.ToList();
        }
    }
}
