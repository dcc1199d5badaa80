/*
 * Reads and edits database connection settings kept in an XML file in the application's base
 * directory. Each public method of the service loads the file afresh, so nothing is cached between
 * calls. Read maps fixed elements to a ContextParameters object. It also moves a lone DB_Name into
 * a new DB_Names container and adds a missing version-update setting with a default, saving the
 * file when it changed it. AddDatabase, RemoveDatabase and DatabaseCount edit or count the DB_Name
 * entries and save at once, and RemoveDatabase also drops the name from the list held in
 * AppDataContext.Parameters.
 */
using Domain;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.IO;

namespace DataAccess.Context
{
    /// <summary>
    /// Filled by ContextParametersService.Read, where string settings are trimmed and database
    /// names are also upper-cased.
    /// </summary>
    public class ContextParameters
    {
        public string Host { get; set; }
        public string Instance { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string TrustedConnection { get; set; }
        public List<string> DatabaseNames { get; set; }
        public bool AtualizacaoAutomaticaDeVersao { get; set; }
        /// <summary>
        /// Zero when the file has no PortaDoServidorWeb element, or its value attribute is missing
        /// or empty.
        /// </summary>
        public int PortaDoServidorWeb { get; set; }
    }

    public class ContextParametersService
    {
        /// <summary>
        /// Set by getOrCreateElement and getOrCreateAttribute when they add something to the
        /// document, so Read knows it must save. It is never reset, so once set, every later Read
        /// on the same instance saves the file as well.
        /// </summary>
        private bool salvar;

        public ContextParameters Read()
        {
            XmlDocument doc = loadDocument();

            ContextParameters retorno = new ContextParameters();
            // Each setting comes from the first attribute of the first element with that tag,
            // whatever that attribute is called. A missing element makes Item(0) null, and the
            // read throws.
            retorno.Host = doc.GetElementsByTagName("DB_Host").Item(0).Attributes[0].Value.Trim();
            retorno.Instance = doc.GetElementsByTagName("DB_Instance").Item(0).Attributes[0].Value.Trim();
            retorno.UserId = doc.GetElementsByTagName("DB_User_ID").Item(0).Attributes[0].Value.Trim();
            retorno.Password = doc.GetElementsByTagName("DB_Password").Item(0).Attributes[0].Value.Trim();
            retorno.TrustedConnection = doc.GetElementsByTagName("DB_Trusted_Connection").Item(0).Attributes[0].Value.Trim();

            // Older files hold a single DB_Name directly under the root. AppendChild moves that
            // node into a new DB_Names element, and the file is saved right away.
            bool existeDBNames = doc.GetElementsByTagName("DB_Names").Count > 0;
            if (!existeDBNames)
            {
                XmlElement dbNames = doc.CreateElement("DB_Names");
                doc.DocumentElement.AppendChild(dbNames);

                XmlNode node = doc.GetElementsByTagName("DB_Name").Item(0);
                dbNames.AppendChild(node);

                doc.Save(getPath());
            }
            retorno.DatabaseNames = new List<string>();
            XmlNode nodeDbNames = doc.GetElementsByTagName("DB_Names").Item(0);
            // Every child of DB_Names is treated as an element, and its first attribute is trimmed
            // and upper-cased, e.g. value=" vendas " becomes "VENDAS".
            foreach (XmlElement item in nodeDbNames)
            {
                retorno.DatabaseNames.Add(item.Attributes[0].Value.Trim().ToUpper());
            }

            // A missing element or value attribute is added with the value true, which marks the
            // document for saving below.
            XmlElement e = getOrCreateElement(doc, "AtualizacaoAutomaticaDeVersao");
            string valor = getOrCreateAttribute(e, "value", "true");
            retorno.AtualizacaoAutomaticaDeVersao = valor.ConvertToBoolean();

            // This setting is only read, never created. A non-numeric value makes Convert.ToInt32
            // throw.
            valor = getAttribute(doc, "PortaDoServidorWeb", "value");
            retorno.PortaDoServidorWeb = string.IsNullOrEmpty(valor) ? 0 : Convert.ToInt32(valor);

            // Saves only when defaults were added; the DB_Names move above has already saved on
            // its own.
            if (salvar)
                doc.Save(getPath());

            return retorno;
        }

        /// <summary>
        /// Appends a DB_Name element with a value attribute under DB_Names and saves. The name is
        /// stored as given, without trimming, upper-casing or a duplicate check. DB_Names must
        /// already exist, which Read and DatabaseCount create when it is absent.
        /// </summary>
        public void AddDatabase(string databaseName)
        {
            XmlDocument doc = loadDocument();

            XmlElement nodeDBName = doc.CreateElement("DB_Name");
            XmlAttribute xmlValueAttr = doc.CreateAttribute("value");
            xmlValueAttr.Value = databaseName;
            nodeDBName.Attributes.Append(xmlValueAttr);

            XmlNode dbNames = doc.GetElementsByTagName("DB_Names").Item(0);
            dbNames.AppendChild(nodeDBName);

            doc.Save(getPath());
        }

        public void RemoveDatabase(string databaseName)
        {
            XmlDocument doc = loadDocument();
            XmlNode nodeDbNames = doc.GetElementsByTagName("DB_Names").Item(0);
            // Matching ignores case and surrounding spaces on both sides, and only the first match
            // is removed.
            XmlElement node = nodeDbNames.Cast<XmlElement>().Where(element => element.Attributes[0].Value.Trim().ToUpper() == databaseName.Trim().ToUpper()).FirstOrDefault();
            if (node == null)
            {
                throw new Exception($"Banco de dados {databaseName} não existe.");
            }
            nodeDbNames.RemoveChild(node);

            // Read stores names trimmed and upper-cased, so the argument is normalised the same
            // way before this in-memory list is searched.
            string name = AppDataContext.Parameters.DatabaseNames.Where(d => d == databaseName.Trim().ToUpper()).FirstOrDefault();
            if (name != null)
                AppDataContext.Parameters.DatabaseNames.Remove(name);

            doc.Save(getPath());
        }

        /// <summary>
        /// Counts DB_Name elements anywhere in the document, not only those under DB_Names. When
        /// DB_Names is missing, it is created and saved, and zero is returned even if a lone
        /// DB_Name exists.
        /// </summary>
        public int DatabaseCount()
        {
            XmlDocument doc = loadDocument();
            bool existeDBNames = doc.GetElementsByTagName("DB_Names").Count > 0;
            if (!existeDBNames)
            {
                XmlElement dbNames = doc.CreateElement("DB_Names");
                doc.DocumentElement.AppendChild(dbNames);

                doc.Save(getPath());
                return 0;
            }
            return doc.GetElementsByTagName("DB_Name").Count;
        }

        private XmlDocument loadDocument()
        {
            string path = getPath();
            // A missing file raises an exception that names the full path.
            if (!File.Exists(getPath()))
                throw new Exception($"Arquivo {path} não encontrado!");

            XmlDocument doc = new XmlDocument();
            doc.Load(path);

            return doc;
        }

        private string getPath()
        {
            // A separator is added only when the base directory lacks a trailing one, so the path
            // never has a doubled separator.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                path += Path.DirectorySeparatorChar;
            path += "GerenteRural.xml";
            return path;
        }

        /// <summary>
        /// Returns the first element with that tag found anywhere in the document. Otherwise it
        /// appends a new empty element to the root and flags the document as changed.
        /// </summary>
        private XmlElement getOrCreateElement(XmlDocument doc, string name)
        {
            bool existeElemento = doc.GetElementsByTagName(name).Count > 0;
            if (existeElemento)
                return (XmlElement)doc.GetElementsByTagName(name).Item(0);

            XmlElement xmlElement = doc.CreateElement(name);
            doc.DocumentElement.AppendChild(xmlElement);

            salvar = true;

            return xmlElement;
        }

        private string getOrCreateAttribute(XmlElement element, string name, string defaultValue)
        {
            if (element.HasAttribute(name))
                return element.GetAttribute(name);

            element.SetAttribute(name, defaultValue);
            salvar = true;
            return defaultValue;
        }

        /// <summary>
        /// Lookup only: returns null when the element or the attribute is missing, and never flags
        /// the document for saving.
        /// </summary>
        private string getAttribute(XmlDocument doc, string elementName, string attributeName)
        {
            bool existeElemento = doc.GetElementsByTagName(elementName).Count > 0;
            if (!existeElemento)
                return null;

            XmlElement element = (XmlElement)doc.GetElementsByTagName(elementName).Item(0);
            return element.HasAttribute(attributeName) ? element.GetAttribute(attributeName) : null;
        }
    }
}
