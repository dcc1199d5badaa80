/*
 * Lists the distinct type, year and month combinations of data imports as a tree of type, year and
 * month nodes. The database groups the imports and returns only their keys. Those keys are sorted
 * in memory and walked once, with new nodes opened whenever the type or the year changes.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public class ArvoreDeImportacoesDeDadosReader : BasicReader
    {
        public ArvoreDeImportacoesDeDadosDTO ListaImportacoes()
        {
            // After the database grouping each key occurs once, so every lookup group holds a
            // single row. The lookup only serves to order the keys by type, then year, then month.
            var importacoes = Db.GetTable<ImportacaoDeDadosEntity>()
                .GroupBy(importacao => new
                {
                    importacao.Tipo,
                    Ano = importacao.DataEHora.Year,
                    Mes = importacao.DataEHora.Month
                })
                .Select(grupo => new
                {
                    grupo.Key.Tipo,
                    grupo.Key.Ano,
                    grupo.Key.Mes
                })
                .ToLookup(i => new { i.Tipo, i.Ano, i.Mes })
                .OrderBy(g => g.Key.Tipo)
                .ThenBy(g => g.Key.Ano)
                .ThenBy(g => g.Key.Mes);

            var arvore = new ArvoreDeImportacoesDeDadosDTO { Tipos = new System.Collections.Generic.List<ArvoreDeImportacoesDeDadosDTO.NodeTipo>() };
            ArvoreDeImportacoesDeDadosDTO.NodeTipo tipo = null;
            ArvoreDeImportacoesDeDadosDTO.NodeAno ano = null;

            // A change of type also opens a new year, so the year comparison in the second branch
            // only ever sees years of the current type. Example: (A,2020,1), (A,2020,3),
            // (A,2021,1), (B,2020,1) gives A with 2020 [1, 3] and 2021 [1], then B with 2020 [1].
            foreach (var relatorio in importacoes)
            {
                // Month nodes are leaves. Because every key is distinct, each pass creates exactly
                // one new month node.
                ArvoreDeImportacoesDeDadosDTO.NodeMes mes = null;

                if (tipo == null || tipo.Tipo != relatorio.Key.Tipo)
                {
                    tipo = new ArvoreDeImportacoesDeDadosDTO.NodeTipo { Tipo = relatorio.Key.Tipo, Anos = new System.Collections.Generic.List<ArvoreDeImportacoesDeDadosDTO.NodeAno>() };
                    ano = new ArvoreDeImportacoesDeDadosDTO.NodeAno { Ano = relatorio.Key.Ano, Meses = new System.Collections.Generic.List<ArvoreDeImportacoesDeDadosDTO.NodeMes>() };
                    mes = new ArvoreDeImportacoesDeDadosDTO.NodeMes { Mes = relatorio.Key.Mes };

                    arvore.Tipos.Add(tipo);
                    tipo.Anos.Add(ano);
                    ano.Meses.Add(mes);
                }
                else if (ano.Ano != relatorio.Key.Ano)
                {
                    ano = new ArvoreDeImportacoesDeDadosDTO.NodeAno { Ano = relatorio.Key.Ano, Meses = new System.Collections.Generic.List<ArvoreDeImportacoesDeDadosDTO.NodeMes>() };
                    mes = new ArvoreDeImportacoesDeDadosDTO.NodeMes { Mes = relatorio.Key.Mes };

                    tipo.Anos.Add(ano);
                    ano.Meses.Add(mes);
                }
                else
                {
                    mes = new ArvoreDeImportacoesDeDadosDTO.NodeMes { Mes = relatorio.Key.Mes };

                    ano.Meses.Add(mes);
                }
            }

            // With no imports, Tipos is an empty list.
            return arvore;
        }
    }
}
