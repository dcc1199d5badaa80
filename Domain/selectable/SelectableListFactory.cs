/*
 * Each public Cria overload passes selectors for id, name and optionally group to the private
 * generic cria. That method builds one unticked SelectableItem per input, in input order. Only the
 * Fazenda overload fills Grupo, with the empresa id as text; the rest leave it null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.ControleAgricola;
using Domain.entity;

namespace Domain.selectable
{
    /// <summary>Builds a filter's list of options, none ticked, from the records offered.</summary>
    public class SelectableListFactory
    {
        public SelectableList Cria(IEnumerable<AnoAgricolaDTO> anos) => cria(anos, a => a.Id, a => a.AnoFormatado);

        /// <summary>Options named by text alone (e.g. the safras) are numbered from 1 in the order given.</summary>
        public SelectableList Cria(IEnumerable<string> nomes) => cria(nomes.Select((nome, i) => new { nome, i }), n => n.i + 1, n => n.nome);

        public SelectableList Cria(IEnumerable<Fazenda> fazendas) => cria(fazendas, f => f.Id, f => f.Nome, f => f.IdEmpresa.ToString());

        public SelectableList Cria(IEnumerable<EmpresaDTO> empresas) => cria(empresas, e => e.Id, e => e.Nome);

        public SelectableList Cria(IEnumerable<UnidadeDeNegocioDTO> unidades) => cria(unidades, u => u.Id, u => u.Nome);

        public SelectableList Cria(IEnumerable<CulturaBO> culturas) => cria(culturas, c => c.Id, c => c.Nome);

        public SelectableList Cria(IEnumerable<OperacaoAgricolaBO> operacoes) => cria(operacoes, o => o.Id, o => o.Nome);

        static SelectableList cria<T>(IEnumerable<T> itens, Func<T, int> id, Func<T, string> nome, Func<T, string> grupo = null)
        {
            var lista = new SelectableList();
            // AddRange runs the lazy Select at once and exactly once, so each selector is called
            // once per input and duplicate records become duplicate options.
            lista.AddRange(itens.Select(item => new SelectableItem(false, id(item), nome(item), grupo?.Invoke(item))));
            return lista;
        }
    }
}
