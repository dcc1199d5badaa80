using System;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using DataAccess.Entity;

namespace Tests
{
    /// <summary>Seeds that the schema asks for: the rows that a test's rows point at (its foreign keys), and the values of the
    /// system parameters (the schema holds a row for each).</summary>
    public static class Sementes
    {
        /// <summary>Rows with these ids where there are none, by table: ("Empresa", 1, 3, "Usuario", 7, …). Their date columns get
        /// 2000-01-01, the others their defaults.</summary>
        public static void Pais(this Work w, params object[] tabelasEIds)
        {
            // Each id belongs to the last table name before it.
            string tabela = null;
            foreach (var item in tabelasEIds)
            {
                if (item is string nome) { tabela = nome; continue; }
                // An id already present is skipped, so a repeat never inserts it twice.
                if (w.Db.ExecuteQuery<int>("SELECT COUNT(*) FROM [" + tabela + "] WHERE [Id] = {0}", item).Single() > 0) continue;
                // Date columns come from every entity mapped to the table, with Distinct when
                // several share it. Only non-nullable DateTime properties match.
                var datas = typeof(ParametroDeSistemaEntity).Assembly.GetTypes().Where(t => t.GetCustomAttribute<TableAttribute>()?.Name == tabela)
                    .SelectMany(t => t.GetProperties()).Where(p => p.PropertyType == typeof(DateTime) && p.IsDefined(typeof(ColumnAttribute)))
                    .Select(p => ", [" + (p.GetCustomAttribute<ColumnAttribute>().Name ?? p.Name) + "]").Distinct().ToList();
                // IDENTITY_INSERT lets the given Id be written. For date columns A and B this
                // yields "INSERT INTO [T] ([Id], [A], [B]) VALUES ({0}, {1}, {1})".
                w.Db.ExecuteCommand($"SET IDENTITY_INSERT [{tabela}] ON\r\nINSERT INTO [{tabela}] ([Id]{string.Concat(datas)}) VALUES ({{0}}" +
                    $"{string.Concat(datas.Select(d => ", {1}"))})\r\nSET IDENTITY_INSERT [{tabela}] OFF", item, new DateTime(2000, 1, 1));
            }
        }

        /// <summary>The parameter's row with this value.</summary>
        public static ParametroDeSistemaEntity Parametro(this Work w, string nome, string valor)
        {
            // SingleOrDefault throws if two rows share the name.
            var parametro = w.Db.GetTable<ParametroDeSistemaEntity>().SingleOrDefault(p => p.Nome == nome);
            if (parametro == null) return w.Seed(new ParametroDeSistemaEntity { Nome = nome, Valor = valor });
            parametro.Valor = valor;
            // Submitted at once, so later queries read the new value.
            w.Db.SubmitChanges();
            return parametro;
        }
    }
}
