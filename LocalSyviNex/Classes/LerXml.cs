/*
 * Reads the Login and Senha element texts from the credentials XML file found through Util. It
 * caches them in a static object that every call returns.
 */
using System.IO;
using System.Xml;

namespace LocalSyviNex.Classes
{
    public class LerXml
    {
        #region Xml Leitura Cadastro Empresa
        public static ObjXmlEmpresa XmlEmpresa
        {
            get;
            set;
        }

        public static ObjXmlEmpresa LerArquivoXml()
        {
            string path = Path.Combine(Util.ObterCaminhoArquivoXml(), Util.ArquivoCredenciais);
            XmlDocument doc = new XmlDocument();
            // Parsed on every call, even once cached, so a missing or malformed file throws before
            // the cache is checked.
            doc.Load(path);

            #region Ler o XML

            // The reader pass runs only on the first successful call; after that the cached object
            // is returned unchanged.
            if (XmlEmpresa == null)
            {
                XmlEmpresa = new ObjXmlEmpresa();

                using (XmlTextReader reader = new XmlTextReader(path))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Login")
                        {
                            // ReadString returns the element's text; if the file repeats Login or
                            // Senha, the last occurrence wins.
                            XmlEmpresa.Login = reader.ReadString();
                        }

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Senha")
                        {
                            XmlEmpresa.Senha = reader.ReadString();
                        }
                    }
                }
            }
            #endregion
            return XmlEmpresa;
        }
        #endregion
    }
    public class ObjXmlEmpresa
    {
        public string Login { get; set; }
        public string Senha { get; set; }
    }
}
