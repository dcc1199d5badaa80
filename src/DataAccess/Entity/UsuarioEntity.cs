/*
 * Maps a row of the Usuario table to an object for LINQ to SQL, with one change-notifying property
 * per column. Each setter stores the value and calls OnPropertyChanged with the matching zaldelin
 * member only when the value differs. Id and TimeStamp override BasicEntity members and carry the
 * key and row-version mappings, and IdUsuarioGestor is the only nullable value-type column.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="Usuario")]
    public class UsuarioEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nome;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string senha;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool ativo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idPerfil;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string email;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idUsuarioGestor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorAlcadaCompras;

        /// <summary>
        /// The database assigns this key on insert, so a new user keeps 0 here until it is
        /// submitted.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.OnPropertyChanged(zaldelin.Id);
                }
            }
        }

        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                // Arrays are compared by reference, so a new array with identical bytes still
                // notifies.
                if (!object.Equals(this.timeStamp, value))
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(zaldelin.TimeStamp);
                }
            }
        }

        [Column]
        public string Nome
        {
            get
            {
                return this.nome;
            }
            set
            {
                // Ordinal comparison means a case-only change such as "abc" to "Abc" notifies;
                // null to null does not.
                if (!string.Equals(this.nome, value, StringComparison.Ordinal))
                {
                    this.nome = value;
                    this.OnPropertyChanged(zaldelin.Nome);
                }
            }
        }

        [Column]
        public string Senha
        {
            get
            {
                return this.senha;
            }
            set
            {
                // Senha follows the same ordinal rule as Nome and is stored exactly as given;
                // nothing in this class alters the value.
                if (!string.Equals(this.senha, value, StringComparison.Ordinal))
                {
                    this.senha = value;
                    this.OnPropertyChanged(zaldelin.Senha);
                }
            }
        }

        /// <summary>
        /// DbType="int" declares the column's database type as int while the property stays bool,
        /// so LINQ to SQL converts between the two when reading and writing.
        /// </summary>
        [Column(DbType="int")]
        public bool Ativo
        {
            get
            {
                return this.ativo;
            }
            set
            {
                if (this.ativo != value)
                {
                    this.ativo = value;
                    this.OnPropertyChanged(zaldelin.Ativo);
                }
            }
        }

        [Column]
        public int IdPerfil
        {
            get
            {
                return this.idPerfil;
            }
            set
            {
                if (this.idPerfil != value)
                {
                    this.idPerfil = value;
                    this.OnPropertyChanged(zaldelin.IdPerfil);
                }
            }
        }

        [Column]
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                // Because the comparison is ordinal, a case-only change in Email also counts as a
                // change.
                if (!string.Equals(this.email, value, StringComparison.Ordinal))
                {
                    this.email = value;
                    this.OnPropertyChanged(zaldelin.Email);
                }
            }
        }

        [Column]
        public int? IdUsuarioGestor
        {
            get
            {
                return this.idUsuarioGestor;
            }
            set
            {
                // Null to null is silent, and null to a user id or back notifies.
                if (!this.idUsuarioGestor.Equals(value))
                {
                    this.idUsuarioGestor = value;
                    this.OnPropertyChanged(zaldelin.IdUsuarioGestor);
                }
            }
        }

        [Column]
        public decimal ValorAlcadaCompras
        {
            get
            {
                return this.valorAlcadaCompras;
            }
            set
            {
                // Decimal equality ignores scale, so 1000 to 1000.00 does not notify and keeps the
                // old scale.
                if (!this.valorAlcadaCompras.Equals(value))
                {
                    this.valorAlcadaCompras = value;
                    this.OnPropertyChanged(zaldelin.ValorAlcadaCompras);
                }
            }
        }
    }
}
