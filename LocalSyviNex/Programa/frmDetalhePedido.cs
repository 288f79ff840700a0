/*
 * Shows one order as an HTML page and lets the operator move it through its status workflow and
 * print it. Either constructor loads the order by id. If the order is still in status 1, it is
 * switched to status 5 and flagged as not yet printed. PopularDadosPedido fills the HTML templates
 * into the embedded browser, and AlterarVisualBtnAprovarPedido turns the main button into the next
 * step, storing the target status id in its Tag. After each status change the order is fetched
 * again and both methods run again. On closing, the form offers to approve or print the order if
 * that was not done.
 */
using ControladorLocal.ConfigSistemaLocal;
using ControladorLocal.Pedido;
using ControladorLocal.StatusPedido;
using EntitiesViewModel.Entities;
using LocalSyviNex.Classes;
using LocalSyviNex.Properties;
using LocalPrint;
using LocalPrint.TextOnly;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace LocalSyviNex.Programa
{
    public class frmDetalhePedido : Form
    {
        private IContainer components;

        /// <summary>
        /// The order being shown. It is replaced by a fresh fetch after every status change, so
        /// other code should not keep a reference to an older instance.
        /// </summary>
        public PedidoViewModel _pedidoViewModel;

        /// <summary>
        /// The printer configuration most recently used for text printing. It is overwritten on
        /// each pass of the printer loops.
        /// </summary>
        private ConfigSistemaLocalViewModel _configSistemaLocalViewModel;

        /// <summary>
        /// The items written into the page by the last PopularDadosPedido run. The details dialog
        /// receives this list.
        /// </summary>
        private List<ItemPedidoViewModel> _listItensPedidos;

        /// <summary>
        /// Set only after the approve handler has looped over the active printers. The closing
        /// prompt then skips its print offer.
        /// </summary>
        private bool impresso;

        private Button btnAprovarPedido;

        private Panel pnlTop;

        private Button btnAlterarStatusPeddido;

        private WebBrowser wbPedido;
        private Button btn_imprimir_direta;
        private Button btn_imprimir;
        private Button btnDetalhesPedido;

        /// <summary>
        /// Escape closes the form through the normal path, so the FormClosing prompts still run.
        /// The key is then passed to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                base.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Starts true and becomes false only when the order was in status 1 at load. Either print
        /// button sets it back to true, which suppresses the closing print prompt.
        /// </summary>
        private bool _pedidoImpresso = true;

        /// <summary>
        /// Loads the order by id for the current company. Moving an order from status 1 to 5 does
        /// not reload the local model, so the page and button still reflect status 1. If loading
        /// throws, the model stays null, the button method's catch hides the approve button, and
        /// the page render fails silently.
        /// </summary>
        public frmDetalhePedido(int idPedido)
        {
            this.InitializeComponent();
            try
            {
                Util.AplicarEfeitoCorCampos(this);
                this._pedidoViewModel = ControladorPedido.BuscarPedidoPorId(idPedido, Util.Empresa.IdEmpresa);
                if (this._pedidoViewModel.IdStatusPedido == 1)
                {
                    this._pedidoImpresso = false;
                    // The returned value is not waited on, unlike in the approve handler.
                    ControladorStatusPedido.AlterarStatusPedidos(this._pedidoViewModel.IdPedido, 5, null, Util.Empresa.IdEmpresa);
                }
            }
            catch (Exception)
            {
                Util.Informar("Não foi possível carregar o pedido.");
            }
            this.AlterarVisualBtnAprovarPedido();
            this.PopularDadosPedido();
        }

        /// <summary>
        /// Only the IdPedido of the given model is used; the order is fetched again so the form
        /// works on current data. The page is filled inside CarregarPedido, so a failed fetch skips
        /// it.
        /// </summary>
        public frmDetalhePedido(PedidoViewModel model)
        {
            this.InitializeComponent();
            try
            {
                this._pedidoViewModel = ControladorPedido.BuscarPedidoPorId(model.IdPedido, Util.Empresa.IdEmpresa);
                this.CarregarPedido();
            }
            catch (Exception)
            {
                Util.Informar("Não foi possível carregar o pedido.");
            }
            this.AlterarVisualBtnAprovarPedido();
        }

        /// <summary>
        /// Does the same 1 → 5 transition as the id constructor, then renders the page even if that
        /// transition threw.
        /// </summary>
        private void CarregarPedido()
        {
            try
            {
                if (this._pedidoViewModel.IdStatusPedido == 1)
                {
                    this._pedidoImpresso = false;
                    ControladorStatusPedido.AlterarStatusPedidos(this._pedidoViewModel.IdPedido, 5, null, Util.Empresa.IdEmpresa);
                }
            }
            catch (Exception)
            {
                Util.Informar("Não foi possível carregar o pedido.");
            }
            this.PopularDadosPedido();
        }

        /// <summary>
        /// Builds the page by string replacement on Html\pedido.html, resolved relative to the
        /// working directory. Each item appends one copy of Html\itemPedido.html. Any exception is
        /// swallowed, so the browser keeps its previous content and the item list may be left
        /// partly filled.
        /// </summary>
        private void PopularDadosPedido()
        {
            try
            {
                // Reset before rendering, so the details dialog never sees items from an earlier
                // order.
                this._listItensPedidos = new List<ItemPedidoViewModel>();
                string html = File.ReadAllText("Html\\pedido.html");
                string path = "Html\\itemPedido.html";
                string statusHtml = string.Empty;
                // Picks a coloured badge by exact status name. A name that matches none of these
                // yields an empty badge.
                if (this._pedidoViewModel.NomeStatusPedido.Equals("Aguardando aprovação"))
                {
                    statusHtml = "<span style=\"padding:10px; background-color: rgb(207, 207, 207);\">Aguardando aprovação</span>";
                }
                else if (this._pedidoViewModel.NomeStatusPedido.Equals("Pedido Aprovado"))
                {
                    statusHtml = "<span style=\"padding:10px; background-color: rgb(255, 245, 190);\">Pedido Aprovado</span>";
                }
                else if (this._pedidoViewModel.NomeStatusPedido.Equals("Saiu para entrega"))
                {
                    statusHtml = "<span style=\"padding:10px; background-color: rgb(190, 190, 255);\">Saiu para entrega</span>";
                }
                else if (this._pedidoViewModel.NomeStatusPedido.Equals("Pronto para Retirada"))
                {
                    statusHtml = "<span style=\"padding:10px; background-color: rgb(220, 220, 255);\">Pronto para Retirada</span>";
                }
                else if (this._pedidoViewModel.NomeStatusPedido.Equals("Entregue e concluído"))
                {
                    statusHtml = "<span style=\"padding:10px; background-color: rgb(190, 255, 190);\">Entregue e concluído</span>";
                }
                else if (this._pedidoViewModel.NomeStatusPedido.Equals("Visualizado:Aguardando aprovação"))
                {
                    statusHtml = "<span style=\"padding:10px; background-color: rgb(207, 207, 207);\">Visualizado:Aguardando aprovação</span>";
                }
                else if (this._pedidoViewModel.NomeStatusPedido.Equals("Recusado"))
                {
                    statusHtml = "<span style=\"padding:10px; background-color: rgb(255, 190, 190);\">Recusado</span>";
                }
                html = html.Replace("{{StatusPedido}}", statusHtml);
                // The hide style is inserted only when the flag is false. When it is true, the
                // placeholder is not replaced here.
                if (!this._pedidoViewModel.RetirarPedido)
                {
                    html = html.Replace("{{EsconderRetirada}}", "display:none;");
                }
                if (!this._pedidoViewModel.EnviarNota)
                {
                    html = html.Replace("{{EsconderPedirNota}}", "display:none;");
                }
                html = html.Replace("{{IdPedido}}", this._pedidoViewModel.IdPedido.ToString());
                html = html.Replace("{{DataPedido}}", this._pedidoViewModel.DataPedido.ToString("dd/MM/yyyy HH:mm"));
                // A scheduled order shows its date and time window. Otherwise the free-text
                // delivery estimate is shown.
                if (this._pedidoViewModel.DataAgendamentoPedido.HasValue)
                {
                    html = html.Replace("{{Previsao}}", "entregar pedido em " + this._pedidoViewModel.DataAgendamentoPedido.Value.ToShortDateString() + " entre " + this._pedidoViewModel.HoraAgendamentoPedido);
                }
                else
                {
                    html = html.Replace("{{Previsao}}", "entregar até " + this._pedidoViewModel.Previsao);
                }
                html = html.Replace("{{NomeEmpresa}}", WebUtility.HtmlEncode(this._pedidoViewModel.NomeEmpresa));
                html = html.Replace("{{NomeCliente}}", WebUtility.HtmlEncode(this._pedidoViewModel.NomeCliente));
                html = html.Replace("{{ValorTotalPedido}}", this._pedidoViewModel.ValorTotalPedido.ToString("F2"));
                html = html.Replace("{{NomeFormaPagamento}}", WebUtility.HtmlEncode(this._pedidoViewModel.NomeFormaPagamento));
                // Makes one extra query per render to count this customer's orders.
                html = html.Replace("{{QtdeDePedidosRealizados}}", ControladorPedido.QtdeDePedidosRealizados(this._pedidoViewModel.IdCliente, Util.Empresa.IdEmpresa).ToString());
                html = html.Replace("{{Telefone}}", WebUtility.HtmlEncode(this._pedidoViewModel.Telefone));
                if (!string.IsNullOrEmpty(this._pedidoViewModel.Obs))
                {
                    html = html.Replace("{{ObsPedido}}", "Obs:" + WebUtility.HtmlEncode(this._pedidoViewModel.Obs));
                }
                else
                {
                    html = html.Replace("{{ObsPedido}}", string.Empty);
                }
                html = html.Replace("{{Rua}}", WebUtility.HtmlEncode(this._pedidoViewModel.Rua));
                html = html.Replace("{{Bairro}}", WebUtility.HtmlEncode(this._pedidoViewModel.Bairro));
                html = html.Replace("{{Numero}}", WebUtility.HtmlEncode(this._pedidoViewModel.Numero));
                html = html.Replace("{{Cep}}", WebUtility.HtmlEncode(this._pedidoViewModel.Cep));
                html = html.Replace("{{Cidade}}", WebUtility.HtmlEncode(this._pedidoViewModel.Cidade));
                html = html.Replace("{{Uf}}", WebUtility.HtmlEncode(this._pedidoViewModel.Uf));
                html = html.Replace("{{Complemento}}", WebUtility.HtmlEncode(this._pedidoViewModel.Complemento));
                html = html.Replace("{{PontoDeReferencia}}", WebUtility.HtmlEncode(this._pedidoViewModel.PontoDeReferencia));
                html = html.Replace("{{NomeFormaPagamento}}", WebUtility.HtmlEncode(this._pedidoViewModel.NomeFormaPagamento));
                html = html.Replace("{{NomeStatusPagamento}}", WebUtility.HtmlEncode(this._pedidoViewModel.NomeStatusPagamento));
                // The "c" format uses the current culture's currency, so the symbol and separators
                // follow the machine settings.
                html = html.Replace("{{ValorItensPedido}}", this._pedidoViewModel.ValorItensPedido.ToString("c"));
                html = html.Replace("{{Desconto}}", this._pedidoViewModel.Desconto.ToString("c"));
                html = html.Replace("{{TaxaEntrega}}", this._pedidoViewModel.TaxaEntrega.ToString("c"));
                html = html.Replace("{{ValorTotalPedido}}", this._pedidoViewModel.ValorTotalPedido.ToString("c"));
                // A missing change value or change-for amount renders as zero currency rather than
                // leaving the placeholder.
                decimal valorDoTroco = 0m;
                if (this._pedidoViewModel.ValorTrocoPedido.HasValue)
                {
                    valorDoTroco = this._pedidoViewModel.ValorTrocoPedido.Value;
                }
                html = html.Replace("{{ValorDoTroco}}", valorDoTroco.ToString("c"));
                decimal trocoPara = 0m;
                if (this._pedidoViewModel.Troco.HasValue)
                {
                    trocoPara = this._pedidoViewModel.Troco.Value;
                }
                html = html.Replace("{{TrocoPara}}", trocoPara.ToString("c"));
                string itensHtml = string.Empty;
                foreach (ItemPedidoViewModel item in this._pedidoViewModel.ItensPedidoViewModel)
                {
                    this._listItensPedidos.Add(item);
                    // The item template is read again from disk for every item. For example, five
                    // items mean five file reads.
                    var itemHtml = File.ReadAllText(path);
                    itemHtml = itemHtml.Replace("{{NomeProduto}}", WebUtility.HtmlEncode(item.NomeProduto.ToString()));
                    if (!string.IsNullOrEmpty(item.Obs))
                    {
                        // Item notes are upper-cased and placed after a marker line.
                        itemHtml = itemHtml.Replace("{{Obs}}", "<br />#OBS <br />" + WebUtility.HtmlEncode(item.Obs.ToUpper()));
                    }
                    else
                    {
                        itemHtml = itemHtml.Replace("{{Obs}}", string.Empty);
                    }
                    itemHtml = itemHtml.Replace("{{Qtde}}", item.Qtde.ToString());
                    itemHtml = itemHtml.Replace("{{Valor}}", item.Valor.ToString());
                    // Each ingredient list gets a heading only when it is non-empty. An empty or
                    // null list removes the placeholder.
                    if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                    {
                        itemHtml = itemHtml.Replace("{{ListIngredientesAdicionais}}", "#ADICIONAIS <br />" + item.ListIngredientesAdicionais);
                    }
                    else
                    {
                        itemHtml = itemHtml.Replace("{{ListIngredientesAdicionais}}", string.Empty);
                    }
                    if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                    {
                        itemHtml = itemHtml.Replace("{{ListIngredientesRetirados}}", "<br />#RETIRADOS <br />" + item.ListIngredientesRetirados);
                    }
                    else
                    {
                        itemHtml = itemHtml.Replace("{{ListIngredientesRetirados}}", string.Empty);
                    }
                    if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                    {
                        itemHtml = itemHtml.Replace("{{ListIngredientesUnicos}}", "<br />#ÚNICOS <br />" + item.ListIngredientesUnicos);
                    }
                    else
                    {
                        itemHtml = itemHtml.Replace("{{ListIngredientesUnicos}}", string.Empty);
                    }
                    itensHtml += itemHtml;
                }
                html = html.Replace("{{ItensPedido}}", itensHtml);
                // Setting DocumentText makes the browser load the finished HTML.
                this.wbPedido.DocumentText = html;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps the current status to the next action. 13 gives "Iniciar Preparo" → 2. Status 2
        /// gives dispatch → 3, or pickup → 12 when RetirarPedido is set. Status 12 or 3 gives
        /// "Concluir" → 4. Status 1 or 5 with a scheduled date gives "Aceitar Agendamento" → 13,
        /// and without one "Aprovar Pedido" → 2. Any other status hides the button. The Tag holds
        /// the target status read by the click handler.
        /// </summary>
        private void AlterarVisualBtnAprovarPedido()
        {
            try
            {
                btnAprovarPedido.Visible = true;
                // The outer test fails only for status 1 or 5 with a scheduled date, which falls
                // through to the accept-scheduling branch. Every other case returns from inside
                // this block.
                if ((!_pedidoViewModel.IdStatusPedido.Equals(1) && !_pedidoViewModel.IdStatusPedido.Equals(5)) || _pedidoViewModel.DataAgendamentoPedido == null)
                {
                    if (!_pedidoViewModel.IdStatusPedido.Equals(1) && !_pedidoViewModel.IdStatusPedido.Equals(5))
                    {
                        if (_pedidoViewModel.IdStatusPedido.Equals(13))
                        {
                            btnAprovarPedido.Text = "Iniciar Preparo";
                            btnAprovarPedido.BackColor = Color.ForestGreen;
                            btnAprovarPedido.Image = Resources.round_done_white_24dp;
                            btnAprovarPedido.Tag = 2;
                        }
                        else if (_pedidoViewModel.IdStatusPedido.Equals(2))
                        {
                            btnAprovarPedido.Text = ((!_pedidoViewModel.RetirarPedido) ? "Despachar Pedido" : "Retirar Pedido");
                            btnAprovarPedido.BackColor = Color.RoyalBlue;
                            btnAprovarPedido.Image = ((!_pedidoViewModel.RetirarPedido) ? Resources.round_two_wheeler_white_24dp : Resources.round_home_white_24dp);
                            btnAprovarPedido.Tag = ((!_pedidoViewModel.RetirarPedido) ? 3 : 12);
                        }
                        else if (_pedidoViewModel.IdStatusPedido.Equals(12) || _pedidoViewModel.IdStatusPedido.Equals(3))
                        {
                            btnAprovarPedido.Text = "Concluir Pedido";
                            btnAprovarPedido.BackColor = Color.SlateGray;
                            btnAprovarPedido.Image = Resources.round_check_circle_outline_white_24dp;
                            btnAprovarPedido.Tag = 4;
                        }
                        else
                        {
                            btnAprovarPedido.Visible = false;
                        }
                    }
                    else
                    {
                        btnAprovarPedido.Text = "Aprovar Pedido";
                        btnAprovarPedido.BackColor = Color.ForestGreen;
                        btnAprovarPedido.Image = Resources.round_done_white_24dp;
                        btnAprovarPedido.Tag = 2;
                    }
                    return;
                }
                btnAprovarPedido.Text = "Aceitar Agendamento";
                btnAprovarPedido.BackColor = Color.Purple;
                btnAprovarPedido.Image = Resources.round_done_white_24dp;
                btnAprovarPedido.Tag = 13;
            }
            catch (Exception)
            {
                // Any exception, including a null order after a failed load, hides the button.
                btnAprovarPedido.Visible = false;
            }
        }

        /// <summary>
        /// Opens the status dialog modally, then reloads the order and redraws the button and page,
        /// whatever the dialog did. Errors are swallowed.
        /// </summary>
        private void btnAlterarStatusPeddido_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmAlterarStatusPedido frmAlterarStatusPedido = new frmAlterarStatusPedido(this._pedidoViewModel.IdPedido))
                {
                    frmAlterarStatusPedido.ShowDialog();
                }
                this._pedidoViewModel = ControladorPedido.BuscarPedidoPorId(this._pedidoViewModel.IdPedido, this._pedidoViewModel.IdEmpresa);
                this.AlterarVisualBtnAprovarPedido();
                this.PopularDadosPedido();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refuses while the order is in status 1 or 5. Otherwise it marks the order printed before
        /// opening the print dialog, so the closing prompt stays quiet even if that dialog prints
        /// nothing.
        /// </summary>
        private void btn_imprimir_Click(object sender, EventArgs e)
        {
            if (this._pedidoViewModel.IdStatusPedido == 1 || this._pedidoViewModel.IdStatusPedido == 5)
            {
                Util.Informar("Antes de imprimir altere o status do pedido!");
            }
            else
            {
                this._pedidoImpresso = true;
                using (frmPrintPedido frmPrintPedido = new frmPrintPedido(this._pedidoViewModel.IdPedido))
                {
                    frmPrintPedido.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Prints on every active printer of the order's company. Printers whose model entry is
        /// report-based use CupomPrint; all others go through PrepararImpressao. A null result
        /// shows a message. An empty collection prints nothing and shows no message.
        /// </summary>
        private void btn_imprimir_direta_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._pedidoViewModel.IdStatusPedido == 1 || this._pedidoViewModel.IdStatusPedido == 5)
                {
                    Util.Informar("Antes de imprimir altere o status do pedido!");
                }
                else
                {
                    this._pedidoImpresso = true;
                    IEnumerable<ConfigSistemaLocalViewModel> impressoras = ControladorConfigSistemaLocal.BuscarImpressorasAtivas(_pedidoViewModel.IdEmpresa);
                    if (impressoras != null)
                    {
                        foreach (ConfigSistemaLocalViewModel item in impressoras)
                        {
                            // Looks up the printer's model in the fixed model list by value. No
                            // match counts as a text printer.
                            ModeloImpressao mi = ModeloImpressao.PopularItens().FirstOrDefault((ModeloImpressao i) => i.Value == item.ModeloImpressao);
                            if (mi != null && mi.ReportView)
                            {
                                CupomPrint report = new CupomPrint();
                                report.Imprimir(this._pedidoViewModel, item, mi.AgruparItens, mi.NomeReport);
                            }
                            else
                            {
                                this._configSistemaLocalViewModel = item;
                                PrepararImpressao(item.QtdeDeImpressao, _configSistemaLocalViewModel);
                            }
                        }
                        return;
                    }
                    else
                    {
                        Util.Informar("Antes de imprimir cadastre uma impressora do sistema!");
                    }
                }
            }
            catch (Exception ex)
            {
                Util.Informar("Erro ao imprimir: " + ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Builds the printer and the text formatter from the configuration. A type name of
        /// "COZINHA", compared after trimming and upper-casing, selects the kitchen layout; any
        /// other name selects the counter layout. The text is rebuilt for each copy, and a count of
        /// zero or less prints nothing. A null type name throws, and both callers report that
        /// through their catch.
        /// </summary>
        public void PrepararImpressao(int qtdeCopias, ConfigSistemaLocalViewModel configImpressora)
        {
            PrintTextOnly printTextOnly = new PrintTextOnly(configImpressora.TamanhoFontPrint, configImpressora.ModeloImpressao, configImpressora.ImpressoraPadrao);
            TextOnly textOnly = new TextOnly(configImpressora.ModeloImpressao);
            if (("COZINHA".Equals(configImpressora.NomeTipoImpressao.Trim().ToUpper())))
            {
                for (int i = 0; i < qtdeCopias; i++)
                {
                    printTextOnly.Imprimir(textOnly.ObterStringParaImpressao(this._pedidoViewModel, configImpressora, TextOnly.ModeloDeImpressao.COZINHA));
                }
            }
            else
            {
                for (int i = 0; i < qtdeCopias; i++)
                {
                    printTextOnly.Imprimir(textOnly.ObterStringParaImpressao(this._pedidoViewModel, configImpressora, TextOnly.ModeloDeImpressao.BALCAO));
                }
            }
        }

        /// <summary>
        /// PrintPage handler that pages through the line array of an ImprimirDocumento sender. Font
        /// style and size come from the static PedidoPrint.configImpressora. Offset carries the
        /// next line across pages.
        /// </summary>
        internal static void PrintPageFicha(object sender, PrintPageEventArgs e)
        {
            ImprimirDocumento imprimirDocumento = (ImprimirDocumento)sender;
            FontStyle fontStyle = FontStyle.Regular;
            if (PedidoPrint.configImpressora.Negrito)
            {
                fontStyle = FontStyle.Bold;
            }
            using (Font font = new Font("Courier New", PedidoPrint.configImpressora.TamanhoFontPrint, fontStyle))
            {
                float height = font.GetHeight(e.Graphics);
                float x = e.MarginBounds.Left;
                float y = e.MarginBounds.Top;
                imprimirDocumento.NumeroPagina++;
                // Example: margins from 50 to 150 with 12-unit lines draw at y = 50, 62, …, 134.
                // The next line at 146 would end at 158, past the bottom, so each page holds 8
                // lines.
                while (y + height < e.MarginBounds.Bottom && imprimirDocumento.Offset <= imprimirDocumento.Texto.GetUpperBound(0))
                {
                    e.Graphics.DrawString(imprimirDocumento.Texto[imprimirDocumento.Offset], font, Brushes.Black, x, y);
                    imprimirDocumento.Offset++;
                    y += height;
                }
                // With 20 lines, pages hold 8, 8 and 4. After the third page Offset is 20, past
                // the upper bound of 19, so it is reset to 0 and the same document can be printed
                // again.
                if (imprimirDocumento.Offset <= imprimirDocumento.Texto.GetUpperBound(0))
                {
                    e.HasMorePages = true;
                }
                else
                {
                    imprimirDocumento.Offset = 0;
                }
            }
        }

        /// <summary>
        /// Applies the status stored in the button Tag, reloads the order, and prints it when it
        /// has just reached status 2. The FormClosing handler also calls this with null arguments.
        /// </summary>
        private void btnAprovarPedido_Click(object sender, EventArgs e)
        {
            try
            {
                // This check runs before the wait cursor is set, so returning here leaves the
                // cursor untouched.
                if (Util.PodeAlterarPedidoAgendadoParaEmPreparo(_pedidoViewModel) == false) return;
                this.Cursor = Cursors.WaitCursor;
                // A Tag that was never set is null, and Convert.ToInt32 turns it into 0. That case
                // is stopped by the next line, and the finally block still restores the cursor.
                int idStatus = Convert.ToInt32(this.btnAprovarPedido.Tag);
                if (idStatus == 0) return;
                // Wait blocks until the status change finishes, so the fetch below sees the new
                // status.
                ControladorStatusPedido.AlterarStatusPedidos(this._pedidoViewModel.IdPedido, idStatus, null, Util.Empresa.IdEmpresa).Wait();
                this._pedidoViewModel = ControladorPedido.BuscarPedidoPorId(this._pedidoViewModel.IdPedido, Util.Empresa.IdEmpresa);
                if (this._pedidoViewModel != null) this._pedidoViewModel.TotalPedidosRealizados = ControladorPedido.QtdeDePedidosRealizados(this._pedidoViewModel.IdCliente, _pedidoViewModel.IdEmpresa);
                if (this._pedidoViewModel.IdStatusPedido == 2)
                {
                    // When the app setting is "1", the prompt is skipped because of short-circuit
                    // evaluation. Otherwise the user is asked first.
                    if (ConfigurationManager.AppSettings["ImprimeDiretoAoAprovar"] == "1" || Util.MensagemConfirmacaoSimNao("Deseja imprimir o pedido agora?"))
                    {
                        IEnumerable<ConfigSistemaLocalViewModel> impressoras = ControladorConfigSistemaLocal.BuscarImpressorasAtivas(_pedidoViewModel.IdEmpresa);
                        if (impressoras != null)
                        {
                            foreach (ConfigSistemaLocalViewModel item in impressoras)
                            {
                                ModeloImpressao mi = ModeloImpressao.PopularItens().FirstOrDefault((ModeloImpressao i) => i.Value == item.ModeloImpressao);
                                if (mi != null && mi.ReportView)
                                {
                                    CupomPrint report = new CupomPrint();
                                    report.Imprimir(this._pedidoViewModel, item, mi.AgruparItens, mi.NomeReport);
                                }
                                else
                                {
                                    this._configSistemaLocalViewModel = item;
                                    PrepararImpressao(item.QtdeDeImpressao, _configSistemaLocalViewModel);
                                }
                            }
                            // Set only when the printer list was non-null, even if it was empty.
                            impresso = true;
                        }
                    }
                }
                // Redraws the button and the page from the reloaded order whether or not printing
                // happened.
                this.AlterarVisualBtnAprovarPedido();
                this.PopularDadosPedido();
            }
            catch (Exception ex)
            {
                Util.Informar("Erro ao atualizar o pedido: " + ex.GetBaseException().Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears TopMost once loaded, so other windows can cover this form.
        /// </summary>
        private void frmDetalhePedido_Load(object sender, EventArgs e)
        {
            this.TopMost = false;
        }

        /// <summary>
        /// Runs on any close, including Escape. Contains also matches "Visualizado:Aguardando
        /// aprovação", so a viewed but unapproved order still triggers the approval offer.
        /// </summary>
        private void frmDetalhePedido_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._pedidoViewModel == null)
            {
                return;
            }
            if (this._pedidoViewModel.NomeStatusPedido.Contains("Aguardando aprovação") && Util.MensagemConfirmacaoNormal("O pedido ainda não foi aprovado. Deseja aprovar agora?"))
            {
                this.btnAprovarPedido_Click(null, null);
            }
            // The print offer needs all of these: the order was in status 1 when loaded and was
            // not printed by any button, and the printer query is not null. The manual print it
            // calls still refuses status 1 or 5.
            if (!this._pedidoImpresso && ControladorConfigSistemaLocal.BuscarImpressorasAtivas(this._pedidoViewModel.IdEmpresa) != null && !this.impresso && Util.MensagemConfirmacaoNormal("O pedido ainda não foi impresso. Deseja imprimir agora?"))
            {
                this.btn_imprimir_Click(null, null);
            }
        }

        /// <summary>
        /// Shows the items collected by the last render. The list is empty if no render has
        /// happened.
        /// </summary>
        private void btnDetalhesPedido_Click(object sender, EventArgs e)
        {
            using (frmDetalhesAdicionados frmDetalhesAdicionados = new frmDetalhesAdicionados(this._listItensPedidos))
            {
                frmDetalhesAdicionados.ShowDialog();
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the five buttons in the top docked panel and the browser filling the rest, and
        /// wires the click handlers. FormClosing and Load are hooked here too. The approve button's
        /// Tag is not set here; AlterarVisualBtnAprovarPedido assigns it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmDetalhePedido));
            this.pnlTop = new Panel();
            this.btn_imprimir = new Button();
            this.btn_imprimir_direta = new Button();
            this.btnAlterarStatusPeddido = new Button();
            this.btnAprovarPedido = new Button();
            this.btnDetalhesPedido = new Button();
            this.wbPedido = new WebBrowser();
            this.pnlTop.SuspendLayout();
            base.SuspendLayout();
            this.pnlTop.BackColor = Color.Gainsboro;
            this.pnlTop.Controls.Add(this.btn_imprimir);
            this.pnlTop.Controls.Add(this.btn_imprimir_direta);
            this.pnlTop.Controls.Add(this.btnAlterarStatusPeddido);
            this.pnlTop.Controls.Add(this.btnAprovarPedido);
            this.pnlTop.Controls.Add(this.btnDetalhesPedido);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(849, 71);
            this.pnlTop.TabIndex = 1078;
            this.btn_imprimir.BackColor = SystemColors.Highlight;
            this.btn_imprimir.FlatAppearance.BorderSize = 0;
            this.btn_imprimir.FlatStyle = FlatStyle.Flat;
            this.btn_imprimir.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btn_imprimir.ForeColor = SystemColors.Control;
            this.btn_imprimir.Image = Resources.outline_print_white_24dp;
            this.btn_imprimir.ImageAlign = ContentAlignment.MiddleRight;
            this.btn_imprimir.Location = new Point(10, 14);
            this.btn_imprimir.Margin = new Padding(10, 5, 10, 10);
            this.btn_imprimir.Name = "btn_imprimir";
            this.btn_imprimir.Padding = new Padding(10);
            this.btn_imprimir.Size = new Size(119, 46);
            this.btn_imprimir.TabIndex = 1090;
            this.btn_imprimir.Text = "Manual";
            this.btn_imprimir.TextAlign = ContentAlignment.MiddleLeft;
            this.btn_imprimir.UseVisualStyleBackColor = false;
            this.btn_imprimir.Click += new EventHandler(this.btn_imprimir_Click);
            this.btn_imprimir_direta.BackColor = SystemColors.Highlight;
            this.btn_imprimir_direta.FlatAppearance.BorderSize = 0;
            this.btn_imprimir_direta.FlatStyle = FlatStyle.Flat;
            this.btn_imprimir_direta.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btn_imprimir_direta.ForeColor = SystemColors.Control;
            this.btn_imprimir_direta.Image = Resources.outline_print_white_24dp;
            this.btn_imprimir_direta.ImageAlign = ContentAlignment.MiddleRight;
            this.btn_imprimir_direta.Location = new Point(138, 15);
            this.btn_imprimir_direta.Margin = new Padding(10, 5, 10, 10);
            this.btn_imprimir_direta.Name = "btn_imprimir_direta";
            this.btn_imprimir_direta.Padding = new Padding(10);
            this.btn_imprimir_direta.Size = new Size(119, 46);
            this.btn_imprimir_direta.TabIndex = 1089;
            this.btn_imprimir_direta.Text = "Direta";
            this.btn_imprimir_direta.TextAlign = ContentAlignment.MiddleLeft;
            this.btn_imprimir_direta.UseVisualStyleBackColor = false;
            this.btn_imprimir_direta.Click += new EventHandler(this.btn_imprimir_direta_Click);
            this.btnAlterarStatusPeddido.BackColor = Color.FromArgb(192, 0, 0);
            this.btnAlterarStatusPeddido.FlatAppearance.BorderSize = 0;
            this.btnAlterarStatusPeddido.FlatStyle = FlatStyle.Flat;
            this.btnAlterarStatusPeddido.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnAlterarStatusPeddido.ForeColor = SystemColors.Control;
            this.btnAlterarStatusPeddido.Image = Resources.round_check_circle_outline_white_24dp;
            this.btnAlterarStatusPeddido.ImageAlign = ContentAlignment.MiddleRight;
            this.btnAlterarStatusPeddido.Location = new Point(266, 15);
            this.btnAlterarStatusPeddido.Margin = new Padding(10, 5, 10, 10);
            this.btnAlterarStatusPeddido.Name = "btnAlterarStatusPeddido";
            this.btnAlterarStatusPeddido.Padding = new Padding(10);
            this.btnAlterarStatusPeddido.Size = new Size(119, 46);
            this.btnAlterarStatusPeddido.TabIndex = 1087;
            this.btnAlterarStatusPeddido.Text = "Recusar";
            this.btnAlterarStatusPeddido.TextAlign = ContentAlignment.MiddleLeft;
            this.btnAlterarStatusPeddido.UseVisualStyleBackColor = false;
            this.btnAlterarStatusPeddido.Click += new EventHandler(this.btnAlterarStatusPeddido_Click);
            this.btnAprovarPedido.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAprovarPedido.BackColor = Color.ForestGreen;
            this.btnAprovarPedido.FlatAppearance.BorderSize = 0;
            this.btnAprovarPedido.FlatStyle = FlatStyle.Flat;
            this.btnAprovarPedido.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnAprovarPedido.ForeColor = SystemColors.Control;
            this.btnAprovarPedido.Image = Resources.round_done_white_24dp;
            this.btnAprovarPedido.ImageAlign = ContentAlignment.MiddleRight;
            this.btnAprovarPedido.Location = new Point(623, 14);
            this.btnAprovarPedido.Margin = new Padding(10, 5, 10, 10);
            this.btnAprovarPedido.Name = "btnAprovarPedido";
            this.btnAprovarPedido.Padding = new Padding(10);
            this.btnAprovarPedido.Size = new Size(212, 46);
            this.btnAprovarPedido.TabIndex = 1075;
            this.btnAprovarPedido.Text = "Aprovar Pedido";
            this.btnAprovarPedido.TextAlign = ContentAlignment.MiddleLeft;
            this.btnAprovarPedido.UseVisualStyleBackColor = false;
            this.btnAprovarPedido.Click += new EventHandler(this.btnAprovarPedido_Click);
            this.btnDetalhesPedido.BackColor = SystemColors.Highlight;
            this.btnDetalhesPedido.FlatAppearance.BorderSize = 0;
            this.btnDetalhesPedido.FlatStyle = FlatStyle.Flat;
            this.btnDetalhesPedido.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnDetalhesPedido.ForeColor = SystemColors.Control;
            this.btnDetalhesPedido.Location = new Point(394, 15);
            this.btnDetalhesPedido.Margin = new Padding(10, 5, 10, 10);
            this.btnDetalhesPedido.Name = "btnDetalhesPedido";
            this.btnDetalhesPedido.Size = new Size(119, 46);
            this.btnDetalhesPedido.TabIndex = 1091;
            this.btnDetalhesPedido.Text = "Detalhes";
            this.btnDetalhesPedido.UseVisualStyleBackColor = false;
            this.btnDetalhesPedido.Click += new EventHandler(this.btnDetalhesPedido_Click);
            this.wbPedido.Dock = DockStyle.Fill;
            this.wbPedido.Location = new Point(0, 71);
            this.wbPedido.MinimumSize = new Size(20, 20);
            this.wbPedido.Name = "wbPedido";
            this.wbPedido.Size = new Size(849, 632);
            this.wbPedido.TabIndex = 1089;
            base.AutoScaleDimensions = new SizeF(8f, 17f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(849, 703);
            base.Controls.Add(this.wbPedido);
            base.Controls.Add(this.pnlTop);
            base.Font = new Font("Tahoma", 8.25f);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Margin = new Padding(2);
            base.MinimumSize = new Size(800, 742);
            base.Name = "frmDetalhePedido";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Detalhes do Pedido";
            base.FormClosing += new FormClosingEventHandler(this.frmDetalhePedido_FormClosing);
            base.Load += new EventHandler(this.frmDetalhePedido_Load);
            this.pnlTop.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
