/*
 * Maps one row of the Contabilista table to an object for LINQ to SQL, with one column-mapped
 * property over each private backing field. Every setter follows the same pattern. It compares the
 * new value with the stored one and returns early when they are equal; otherwise it stores the
 * value and calls OnEntityPropertyChanged with the property name, so notification fires only on a
 * real change. Id and TimeStamp override BasicEntity members and carry the key and the row
 * version, while the rest are plain columns.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    /// <summary>
    /// The Table attribute binds the class to the Contabilista table. Each property marked Column
    /// maps to a column of the same name, because no Name is given.
    /// </summary>
    [Table(Name = "Contabilista")]
    public class ContabilistaEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so watch windows show only the properties,
        /// which return the same values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _nome;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _cpf;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _crc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _cnpj;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _cep;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _logradouro;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _numeroDoImovel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _complementoDoEndereco;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _bairro;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _telefone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _fax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _email;

        /// <summary>
        /// The municipio key is held as a plain int. No association attribute is declared, so no
        /// related object is loaded through it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idMunicipio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ativo;

        /// <summary>
        /// The database generates the key on insert, so Id stays at the int default of 0 until the
        /// row is saved. LINQ to SQL then writes the generated value back through this setter,
        /// which raises the change notification.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id;
            set
            {
                if (_id == value)
                    return;

                _id = value;
                OnEntityPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// IsVersion makes LINQ to SQL use this value for optimistic concurrency. Updates and
        /// deletes include it in their WHERE clause and report a change conflict if the row was
        /// modified since it was read. The new version is read back after each write.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set
            {
                // Byte arrays compare by reference here, so assigning a new array with identical
                // bytes still counts as a change and raises the notification.
                if (Equals(_timeStamp, value))
                    return;
                _timeStamp = value;
                OnEntityPropertyChanged(nameof(TimeStamp));
            }
        }

        [Column]
        public String Nome
        {
            get => _nome;
            set
            {
                // Ordinal comparison matches exact character codes. Changing "Ana" to "ANA" counts
                // as a change, null to null does not, and null to an empty string does.
                if (String.Equals(_nome, value, StringComparison.Ordinal))
                    return;

                _nome = value;
                OnEntityPropertyChanged(nameof(Nome));
            }
        }

        [Column]
        public String Cpf
        {
            get => _cpf;
            set
            {
                if (String.Equals(_cpf, value, StringComparison.Ordinal))
                    return;

                _cpf = value;
                OnEntityPropertyChanged(nameof(Cpf));
            }
        }

        [Column]
        public String Crc
        {
            get => _crc;
            set
            {
                if (String.Equals(_crc, value, StringComparison.Ordinal))
                    return;

                _crc = value;
                OnEntityPropertyChanged(nameof(Crc));
            }
        }

        [Column]
        public String Cnpj
        {
            get => _cnpj;
            set
            {
                if (String.Equals(_cnpj, value, StringComparison.Ordinal))
                    return;

                _cnpj = value;
                OnEntityPropertyChanged(nameof(Cnpj));
            }
        }

        [Column]
        public String Cep
        {
            get => _cep;
            set
            {
                if (String.Equals(_cep, value, StringComparison.Ordinal))
                    return;

                _cep = value;
                OnEntityPropertyChanged(nameof(Cep));
            }
        }

        [Column]
        public String Logradouro
        {
            get => _logradouro;
            set
            {
                if (String.Equals(_logradouro, value, StringComparison.Ordinal))
                    return;

                _logradouro = value;
                OnEntityPropertyChanged(nameof(Logradouro));
            }
        }

        [Column]
        public String NumeroDoImovel
        {
            get => _numeroDoImovel;
            set
            {
                if (String.Equals(_numeroDoImovel, value, StringComparison.Ordinal))
                    return;

                _numeroDoImovel = value;
                OnEntityPropertyChanged(nameof(NumeroDoImovel));
            }
        }

        [Column]
        public String ComplementoDoEndereco
        {
            get => _complementoDoEndereco;
            set
            {
                if (String.Equals(_complementoDoEndereco, value, StringComparison.Ordinal))
                    return;

                _complementoDoEndereco = value;
                OnEntityPropertyChanged(nameof(ComplementoDoEndereco));
            }
        }

        [Column]
        public String Bairro
        {
            get => _bairro;
            set
            {
                if (String.Equals(_bairro, value, StringComparison.Ordinal))
                    return;

                _bairro = value;
                OnEntityPropertyChanged(nameof(Bairro));
            }
        }

        [Column]
        public String Telefone
        {
            get => _telefone;
            set
            {
                if (String.Equals(_telefone, value, StringComparison.Ordinal))
                    return;

                _telefone = value;
                OnEntityPropertyChanged(nameof(Telefone));
            }
        }

        [Column]
        public String Fax
        {
            get => _fax;
            set
            {
                if (String.Equals(_fax, value, StringComparison.Ordinal))
                    return;

                _fax = value;
                OnEntityPropertyChanged(nameof(Fax));
            }
        }

        [Column]
        public String Email
        {
            get => _email;
            set
            {
                if (String.Equals(_email, value, StringComparison.Ordinal))
                    return;

                _email = value;
                OnEntityPropertyChanged(nameof(Email));
            }
        }

        [Column]
        public int IdMunicipio
        {
            get => _idMunicipio;
            set
            {
                if (_idMunicipio == value)
                    return;

                _idMunicipio = value;
                OnEntityPropertyChanged(nameof(IdMunicipio));
            }
        }

        /// <summary>
        /// The bool is declared with a smallint database type, so the column holds a small integer
        /// rather than a bit. LINQ to SQL converts between the two when reading and writing.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool Ativo
        {
            get => _ativo;
            set
            {
                if (_ativo == value)
                    return;

                _ativo = value;
                OnEntityPropertyChanged(nameof(Ativo));
            }
        }
    }
}
