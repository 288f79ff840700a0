/*
 * Seeds a default local print configuration from a fixed XML file, but only when no printer is yet
 * registered for the current company. Child nodes of the "Dados" element are read by position into
 * a static cached object. Their values are then copied, with fixed defaults, into a
 * ConfigSistemaLocalViewModel and saved. ProdutoView maps one row of string columns, by fixed
 * index, to product fields.
 */
using EntitiesViewModel.Entities;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;
using System.Xml;

namespace LocalSyviNex.Classes
{
    public class BootDoSistema
    {
        #region Xml Leitura Cadastro Empresa
        /// <summary>
        /// Static cache shared across calls; once filled, later calls reuse these values even if
        /// the file changes.
        /// </summary>
        public static ObjXmlEmpresaCadastroBanco XmlEmpresaCadastroPrint
        {
            get;
            set;
        }
        public static void LerArquivoXmlCadastrarBanco()
        {
            // Early exit when the current company already has a printer, so nothing is read or
            // saved in that case.
            if (ControladorLocal.ConfigSistemaLocal.ControladorConfigSistemaLocal.ExisteImpressora(Util.Empresa.IdEmpresa))
            {
                return;
            }

            // The file is loaded on every call that gets past the check, even when the cache is
            // already filled, so a missing or malformed file still throws here.
            string path = "c:/appxml.xml";
            XmlDocument doc = new XmlDocument();
            doc.Load(path);

            #region Ler o XML

            if (XmlEmpresaCadastroPrint == null)
            {
                XmlEmpresaCadastroPrint = new ObjXmlEmpresaCadastroBanco();
                // Positional mapping: children 0 to 4 are name, address, CEP/city, phones and
                // printer; children 5 and 6 are not read.
                XmlEmpresaCadastroPrint.NomeEmpresa = doc.SelectSingleNode("Dados").ChildNodes[0].InnerText;
                XmlEmpresaCadastroPrint.Endereco = doc.SelectSingleNode("Dados").ChildNodes[1].InnerText;
                XmlEmpresaCadastroPrint.CepCidade = doc.SelectSingleNode("Dados").ChildNodes[2].InnerText;
                XmlEmpresaCadastroPrint.Telefones = doc.SelectSingleNode("Dados").ChildNodes[3].InnerText;
                XmlEmpresaCadastroPrint.ImpressoraPadrao = doc.SelectSingleNode("Dados").ChildNodes[4].InnerText;
                // The XmlNodeList indexer returns null past the last child, so a file with only
                // eight children gets the default model 1. Non-numeric text makes Convert.ToInt32
                // throw.
                if (doc.SelectSingleNode("Dados").ChildNodes[7] != null)
                {
                    XmlEmpresaCadastroPrint.ModeloImpressao = Convert.ToInt32(doc.SelectSingleNode("Dados").ChildNodes[7].InnerText);
                }
                else
                {
                    XmlEmpresaCadastroPrint.ModeloImpressao = 1;
                }

                // Same pattern for the ninth child: the font size falls back to 10 when it is
                // absent.
                if (doc.SelectSingleNode("Dados").ChildNodes[8] != null)
                {
                    XmlEmpresaCadastroPrint.TamanhoFontPrint = Convert.ToInt32(doc.SelectSingleNode("Dados").ChildNodes[8].InnerText);
                }
                else
                {
                    XmlEmpresaCadastroPrint.TamanhoFontPrint = 10;
                }
            }

            #endregion

            ConfigSistemaLocalViewModel configSistemaLocal = new ConfigSistemaLocalViewModel();
            configSistemaLocal.LinhaNota1 = XmlEmpresaCadastroPrint.NomeEmpresa;
            configSistemaLocal.LinhaNota2 = XmlEmpresaCadastroPrint.Endereco;
            configSistemaLocal.LinhaNota3 = XmlEmpresaCadastroPrint.CepCidade;
            configSistemaLocal.LinhaNota4 = XmlEmpresaCadastroPrint.Telefones;
            configSistemaLocal.ImpressoraPadrao = XmlEmpresaCadastroPrint.ImpressoraPadrao;
            // ModeloImpressao is nullable; after the fill above it always holds a number, but a
            // null would convert to 0.
            configSistemaLocal.ModeloImpressao = Convert.ToInt32(XmlEmpresaCadastroPrint.ModeloImpressao);
            // The remaining settings are fixed: text printing, bold, active, default and one copy.
            configSistemaLocal.TipoImpressao = (int)Enums.TipoImpressao.Text;
            configSistemaLocal.TamanhoFontPrint = XmlEmpresaCadastroPrint.TamanhoFontPrint;
            configSistemaLocal.Negrito = true;
            configSistemaLocal.Ativo = true;
            configSistemaLocal.Default = true;
            configSistemaLocal.QtdeDeImpressao = 1;
            configSistemaLocal.IdEmpresa = Util.Empresa.IdEmpresa;
            ControladorLocal.ConfigSistemaLocal.ControladorConfigSistemaLocal.Salvar(configSistemaLocal);
        }
        #endregion
    }
    public class ObjXmlEmpresaCadastroBanco
    {
        public string NomeEmpresa { get; set; }
        public string Endereco { get; set; }
        public int? ModeloImpressao { get; set; }
        public string CepCidade { get; set; }
        public string Telefones { get; set; }
        public string ImpressoraPadrao { get; set; }
        public int TamanhoFontPrint { get; set; }
    }

    /// <summary>
    /// Built from one split row that needs at least 14 columns. Columns 0 and 6 are ignored.
    /// </summary>
    internal class ProdutoView
    {
        public ProdutoView(string[] linha)
        {
            DEPARTAMENTO = linha[1];
            SECAO = linha[2];
            PRODUTO = linha[3];
            EAN = linha[4];
            DESCRICAO_WEB = linha[5];
            TPO_EMB_VENDA = linha[7];
            // Prices use decimal.Parse with the current culture and throw on empty or badly
            // formatted text, unlike the dates below.
            PRECO_NORMAL = decimal.Parse(linha[8]);
            // A date that doesn't match dd/MM/yyyy exactly, or is empty, is swallowed and leaves
            // the property null. For example, "2020-12-31" stays null.
            try
            {
                DTA_PRECO_NORMAL = DateTime.ParseExact(linha[9], "dd/MM/yyyy",
                           null);
            }
            catch (Exception)
            {
            }
            try
            {
                INI_OFERTA = DateTime.ParseExact(linha[10], "dd/MM/yyyy",
                           null);
            }
            catch (Exception)
            {
            }

            try
            {
                FIM_OFERTA = DateTime.ParseExact(linha[11], "dd/MM/yyyy",
                           null);
            }
            catch (Exception)
            {
            }

            PRECO_OFERTA = decimal.Parse(linha[12]);
            EXCLUIR = linha[13];
        }

        public string DEPARTAMENTO { get; set; }

        public string SECAO { get; set; }

        public string PRODUTO { get; set; }

        public string EAN { get; set; }

        public string DESCRICAO_WEB { get; set; }

        public string TPO_EMB_VENDA { get; set; }

        public decimal PRECO_NORMAL { get; set; }

        public DateTime? DTA_PRECO_NORMAL { get; set; }

        public DateTime? INI_OFERTA { get; set; }

        public DateTime? FIM_OFERTA { get; set; }

        public decimal PRECO_OFERTA { get; set; }

        public string EXCLUIR { get; set; }
    }
}
