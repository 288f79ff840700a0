/*
 * Builds the text of printed order receipts as arrays of strings, one string per printed line. An
 * entry point, ImprimirAuto or ImprimirManual, stores the order and the printer configuration in
 * two static fields. It then picks one layout: the kitchen ticket, or one of four customer layouts
 * chosen by ModeloImpressao. Each layout reads those fields, appends header, item, payment and
 * customer lines to a list, and returns the list as an array. Text that may be long goes through
 * Calcular, which wraps it at word boundaries to a fixed width.
 */
using EntitiesViewModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LocalSyviNex.Classes
{
    /// <summary>
    /// All members are static. The layouts get the order and configuration from shared fields
    /// rather than parameters, so each entry-point call replaces what the previous call left there,
    /// and a layout method must only run after both fields are assigned.
    /// </summary>
    public class PedidoPrint
    {
        /// <summary>
        /// Printer configuration read by the layouts: LinhaNota1 to LinhaNota4 form the store
        /// header, and TipoImpressao and ModeloImpressao choose the layout. ImprimirAuto fills it
        /// from its argument; ImprimirManual fills it from the stored default.
        /// </summary>
        public static ConfigSistemaLocalViewModel configImpressora;
        /// <summary>
        /// The order being printed. Every layout reads its items, totals and customer data from
        /// here, so it must be assigned before any layout runs.
        /// </summary>
        public static PedidoViewModel pedido;
        /// <summary>
        /// Solid rule added between sections. Every layout adds it unchanged, including
        /// ImprimirPadrao4, whose wrapped text is narrower.
        /// </summary>
        public const string separador = "-----------------------------------------";
        /// <summary>
        /// A run of spaces added wherever a layout wants a blank line between blocks.
        /// </summary>
        public const string separadorVazio = "                        ";


        /// <summary>
        /// Entry point for automatic printing. It stores both arguments in the static fields and
        /// returns the lines of the layout the configuration selects. The kitchen-or-customer
        /// choice comes from cSisLoc.TipoImpressao here; in ImprimirManual the caller passes it
        /// instead.
        /// </summary>
        public static string[] ImprimirAuto(PedidoViewModel p, ConfigSistemaLocalViewModel cSisLoc)
        {
            configImpressora = cSisLoc;
            pedido = p;

            // TipoImpressao 1 selects the kitchen ticket, and ModeloImpressao is then ignored. Any
            // other value leads to a customer layout.
            if (cSisLoc.TipoImpressao == 1)
            {
                return ImprimirCozinha();
            }
            else
            {
                // ModeloImpressao 2, 3 and 4 pick their own layouts.
                switch (configImpressora.ModeloImpressao)
                {

                    case 2: return ImprimirPadrao2();

                    case 3: return ImprimirPadrao3();

                    case 4: return ImprimirPadrao4();

                    // 1, 0 and any unknown model number all fall to ImprimirPadrao1.
                    default: return ImprimirPadrao1();
                }
            }
        }

        /// <summary>
        /// Entry point for printing on demand. The configuration is not passed in; it is loaded as
        /// the stored default for Util.Empresa.IdEmpresa. The tipoImpressao argument takes the
        /// place of the configured TipoImpressao, so the kitchen ticket can be chosen independently
        /// of the saved setting.
        /// </summary>
        public static string[] ImprimirManual(PedidoViewModel p,int tipoImpressao)
        {
            // This replaces any configuration stored by an earlier ImprimirAuto call. The customer
            // layout model still comes from this default; only the kitchen choice comes from the
            // argument.
            configImpressora = ControladorLocal.ConfigSistemaLocal.ControladorConfigSistemaLocal.BuscarDefault(Util.Empresa.IdEmpresa);            
            pedido = p;

            if (tipoImpressao == 1)
            {
                return ImprimirCozinha();
            }
            else
            {
                switch (configImpressora.ModeloImpressao)
                {
                    case 2: return ImprimirPadrao2();

                    case 3: return ImprimirPadrao3();

                    case 4: return ImprimirPadrao4();

                    default: return ImprimirPadrao1();
                }
            }
        }
        /// <summary>
        /// Standard customer receipt. It prints the store header, the order date and number, the
        /// item details with prices, and the payment summary. It then prints either the pickup
        /// notice or the delivery address, and finally the order origin. Text that can be long is
        /// wrapped to 41 columns through Calcular.
        /// </summary>
        public static string[] ImprimirPadrao1()
        {
            List<string> ListTextoImprimir = new List<string>();

            //CABEÇALHO DA LOJA

            ListTextoImprimir.Add(configImpressora.LinhaNota1.ToUpper());
            // LinhaNota1 is always printed and is upper-cased without a null test, so it must hold
            // text. LinhaNota2 to LinhaNota4 appear only when they are non-empty.
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota2))
                ListTextoImprimir.Add(configImpressora.LinhaNota2.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota3))
                ListTextoImprimir.Add(configImpressora.LinhaNota3.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota4))
                ListTextoImprimir.Add(configImpressora.LinhaNota4.ToUpper());

            // After this rule comes the order line. The d6 format zero-pads the number to six
            // digits, so order 42 prints as N.PEDIDO:000042, and the date uses the current
            // culture's default format.
            ListTextoImprimir.Add(separador);

            //DADOS DO PEDIDO

            ListTextoImprimir.Add(pedido.DataPedido.ToString() + "  N.PEDIDO:" + pedido.IdPedido.ToString("d6"));

            // The count of orders already placed is printed only when it is positive; a count of 0
            // adds no line.
            if(pedido.TotalPedidosRealizados > 0)
                ListTextoImprimir.Add("QTD PEDIDOS REALIZADOS: " + pedido.TotalPedidosRealizados);

            ListTextoImprimir.Add(separador);
            ListTextoImprimir.Add("----------DETALHES DO PEDIDO-------------");
            // This is a caption only. The item lines below are wrapped as free text and are not
            // aligned to these columns.
            ListTextoImprimir.Add("-CODIGO--DESCRICAO-----QTD---UN----VL-UN-");

            //CORPO

            foreach (ItemPedidoViewModel i in pedido.ItensPedidoViewModel)
            {
                // Prefix placed before the product name; it stays empty for items without flavors.
                String pre = "";
                // Multi-flavor items get the flavor count and a '#' marker before the name. For
                // example, QtdeDeSabores 2 gives "2 sabor(es) #".
                if (i.QtdeDeSabores > 0)
                    pre = i.QtdeDeSabores + " sabor(es) #";
                // Builds "code   prefix name", with the code padded to three digits, so product 7
                // becomes 007. Each <br> in the name becomes " #", so each following part starts a
                // new '#'-marked word. Calcular wraps this at 41 columns on spaces and indents
                // continuation lines by seven spaces.
                string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + pre + i.NomeProduto.Replace("<br>", " #"), 41, ' ', "       ", "");
                // A '#' that is the very last character of a line, as when the name ends with
                // <br>, is dropped; a '#' anywhere else stays in the printed text. Lines are
                // upper-cased only after wrapping.
                ListTextoImprimir.AddRange(produtoPedido.Select(linha => linha[linha.Length - 1] == '#' ? linha.Substring(0, linha.Length - 1).ToUpper() : linha.ToUpper()));

                // Additional ingredients, if any, follow the name lines.
                if (!string.IsNullOrEmpty(i.ListIngredientesAdicionais))
                {
                    // Each "@@" becomes a "#ADICIONAL " label and each <br> becomes a break, then
                    // the text is split on '&'. For example, "@@Bacon<br>@@Ovo" yields "#ADICIONAL
                    // Bacon" and "#ADICIONAL Ovo". An '&' already present in the text also splits
                    // it. These lines are neither wrapped nor upper-cased.
                    foreach(string txt in i.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL ").Replace("<br>", "&").Trim().Split('&'))
                    {
                        // The emptiness test runs before Trim, so a piece made only of spaces
                        // still adds an empty line. Truly empty pieces, from a leading or doubled
                        // <br>, are skipped.
                        if(txt != "")
                            ListTextoImprimir.Add(txt.Trim());
                    }
                }

                // Removed ingredients use the same expansion as the additions, with "@@" turned
                // into a "#RETIRADO " label.
                if (!string.IsNullOrEmpty(i.ListIngredientesRetirados))
                {
                    foreach (string txt in i.ListIngredientesRetirados.Replace("@@", "#RETIRADO ").Replace("<br>", "&").Trim().Split('&'))
                    {
                        if (txt != "")
                            ListTextoImprimir.Add(txt.Trim());
                    }
                }

                // Single-choice ingredients follow the two lists above.
                if(!string.IsNullOrEmpty(i.ListIngredientesUnicos))
                {
                    // Unlike the two lists above, a single "#ADICIONAL" heading line comes first,
                    // and each <br>-separated entry follows on its own line. For example,
                    // "Bacon<br>Ovo" prints "#ADICIONAL", "Bacon" and "Ovo".
                    foreach (string txt in ("#ADICIONAL &" + i.ListIngredientesUnicos.Replace("<br>", "&")).Trim().Split('&'))
                    {
                        if (txt != "")
                            ListTextoImprimir.Add(txt.Trim());
                    }
                }

                // The item note is printed only when present.
                if (!string.IsNullOrEmpty(i.Obs))
                {
                    // The note is wrapped at 41 columns with no indent and then upper-cased.
                    // Calcular turns line breaks inside it into spaces, so a multi-line note
                    // prints as one flowing text.
                    string[] obs = Calcular("#OBS " + i.Obs, 41, ' ', "", "");
                    foreach (string txt in obs)
                    {
                        ListTextoImprimir.Add(txt.ToUpper());
                    }
                }
                // Shows the quantity, the unit Valor and the item total ValorItem, with both money
                // values in the current culture's currency format. ValorItem is printed as stored,
                // not computed from Qtde times Valor.
                ListTextoImprimir.Add(i.Qtde + " Un x " + i.Valor.ToString("c") + "   " + i.ValorItem.ToString("c"));

                // A blank spacer closes each item block.
                ListTextoImprimir.Add(separadorVazio);
            }

            // Payment summary. The method name is upper-cased, so NomeFormaPagamento must not be
            // null. The delivery fee is always shown, even when zero, and the discount only when
            // positive.
            ListTextoImprimir.Add(separador);

            // FORMA DE PAGAMENTO
            ListTextoImprimir.Add("FORMA DE PAGAMENTO: " + pedido.NomeFormaPagamento.ToUpper());

            // TAXA DE ENTREGAS
            ListTextoImprimir.Add("TAXA DE ENTREGA: " + pedido.TaxaEntrega.ToString("c"));

            // DESCONTO SE HOUVER
            if (pedido.Desconto > 0)
                ListTextoImprimir.Add("DESCONTO: " + pedido.Desconto.ToString("c"));

            // TOTAL DO PEDIDO
            ListTextoImprimir.Add(separadorVazio);
            // ValorTotalPedido is printed as stored; the fee and discount listed above are not
            // added to it here.
            ListTextoImprimir.Add("TOTAL PEDIDO: " + pedido.ValorTotalPedido.ToString("c"));

            ListTextoImprimir.Add(separadorVazio);
            // Credit already paid is shown only when positive. It also lowers the amount that the
            // change test below compares against.
            if (pedido.ValorPrePago > 0)
                ListTextoImprimir.Add("VALOR PAGO COM CRÉDITO: " + pedido.ValorPrePago.ToString("c"));

            // The change lines appear only when a Troco amount was given and it covers what is
            // still due. For example, with total 50, prepaid 10 and Troco 100, the test is 100 >=
            // 40, so both lines print; with Troco 30 neither would.
            if (pedido.Troco != null && pedido.Troco >= pedido.ValorTotalPedido - pedido.ValorPrePago)
            {
                ListTextoImprimir.Add(string.Format("TROCO PARA: {0}", pedido.Troco.Value.ToString("c")));

                // The change value is taken from ValorTrocoPedido as stored; this method does not
                // derive it from Troco and the totals.
                ListTextoImprimir.Add(string.Format("VALOR DO TROCO: {0}", pedido.ValorTrocoPedido.Value.ToString("c")));

            }

            ListTextoImprimir.Add(separador);

            //CASO O PEDIDO SEJA PARA RETIRAR
            if (pedido.RetirarPedido)
            {
                // For pickup orders, a second rule follows the one just added. Name, phone and the
                // do-not-deliver banner come next, and no address is printed.
                ListTextoImprimir.Add(separador);
                // The null-conditional call leaves just "NOME: " when the name is null.
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                ListTextoImprimir.Add("-----CLIENTE VAI RETIRAR O PEDIDO--------");
                ListTextoImprimir.Add("--------------NÃO ENTREGAR---------------");
            }
            else
            {
                //DADOS DA ENTREGA
                ListTextoImprimir.Add("---------ENDEREÇO DE ENTREGA-------------");
                // The delivery branch prints the name, then the address parts.
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                // Each address part is wrapped at 41 columns without indent and upper-cased line
                // by line. A null street still prints as "RUA: ".
                foreach (string txt in Calcular("RUA: " + pedido.Rua, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                // Number and neighborhood share one wrapped text, for example "Nº: 120 BAIRRO:
                // CENTRO".
                foreach (string txt in Calcular("Nº: " + pedido.Numero + " BAIRRO: " + pedido.Bairro, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                // A non-empty CEP gets a line of its own here.
                if(!String.IsNullOrEmpty(pedido.Cep))
                    ListTextoImprimir.Add("CEP: " + pedido.Cep);
                // The complement line is printed even when Complemento is empty.
                foreach (string txt in Calcular("COMPLEMENTO: " + pedido.Complemento, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                // The CEP also prefixes the city text whenever it is not null. A filled CEP
                // therefore appears on two lines, and an empty but non-null CEP leaves "CEP:  "
                // before CIDADE.
                foreach (string txt in Calcular((pedido.Cep != null ? "CEP: " + pedido.Cep + " " : "") + "CIDADE: " + pedido.Cidade, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                // The reference point is optional and is wrapped like the other address parts.
                if (!string.IsNullOrEmpty(pedido.PontoDeReferencia))
                {
                    foreach (string txt in Calcular("PONTO DE REF: " + pedido.PontoDeReferencia, 41, ' ', "", ""))
                    {
                        ListTextoImprimir.Add(txt.ToUpper());
                    }
                }
            }


            ListTextoImprimir.Add(separadorVazio);
            //ORIGEM
            ListTextoImprimir.Add ("ORIGEM: " + pedido.InfoDispositivo);

            // A payment name that starts with "ONLINE - CARTÃO", compared after upper-casing, adds
            // a notice not to collect payment from the customer.
            if (pedido.NomeFormaPagamento.ToUpper().StartsWith("ONLINE - CARTÃO"))
            {
                ListTextoImprimir.Add(separadorVazio);
                ListTextoImprimir.Add("PAGO ONLINE - NÃO RECEBER DO CLIENTE");
            }
            ListTextoImprimir.Add(separador);

            // The lines are returned in the order they were added, ready to be sent to the printer
            // one by one.
            return ListTextoImprimir.ToArray ();
        }

        /// <summary>
        /// Customer receipt that places the customer block, either the pickup notice or the
        /// delivery address, before the items. It ends with a short customer stub that repeats the
        /// phone, the order line and the total. The item and payment sections are built as in
        /// ImprimirPadrao1.
        /// </summary>
        public static string[] ImprimirPadrao2()
        {

            //CABEÇALHO DA LOJA

            List<string> ListTextoImprimir = new List<string>();

            ListTextoImprimir.Add(configImpressora.LinhaNota1.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota2))
                ListTextoImprimir.Add(configImpressora.LinhaNota2.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota3))
                ListTextoImprimir.Add(configImpressora.LinhaNota3.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota4))
                ListTextoImprimir.Add(configImpressora.LinhaNota4.ToUpper());

            ListTextoImprimir.Add(separador);

            //DADOS DO PEDIDO

            ListTextoImprimir.Add(pedido.DataPedido.ToString() + "  N.PEDIDO:" + pedido.IdPedido.ToString("d6"));

            ListTextoImprimir.Add(separador);

            // Unlike ImprimirPadrao1, the count of orders already placed comes after the rule that
            // closes the order line.
            if(pedido.TotalPedidosRealizados > 0)
                ListTextoImprimir.Add("QTD PEDIDOS REALIZADOS: " + pedido.TotalPedidosRealizados);

            //CASO O PEDIDO SEJA PARA RETIRAR
            if (pedido.RetirarPedido)
            {
                // Same pickup block as ImprimirPadrao1, placed before the item details in this
                // layout.
                ListTextoImprimir.Add(separador);
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                ListTextoImprimir.Add("-----CLIENTE VAI RETIRAR O PEDIDO--------");
                ListTextoImprimir.Add("--------------NÃO ENTREGAR---------------");
            }
            else
            {
                //DADOS DA ENTREGA
                ListTextoImprimir.Add("---------ENDEREÇO DE ENTREGA-------------");
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                // Address parts are wrapped at 41 columns, with the same CEP handling as
                // ImprimirPadrao1, where the CEP can appear twice.
                foreach (string txt in Calcular("RUA: " + pedido.Rua, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                foreach (string txt in Calcular("Nº: " + pedido.Numero + " BAIRRO: " + pedido.Bairro, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }
                if (!String.IsNullOrEmpty(pedido.Cep))
                    ListTextoImprimir.Add("CEP: " + pedido.Cep);

                foreach (string txt in Calcular("COMPLEMENTO: " + pedido.Complemento, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                foreach (string txt in Calcular((pedido.Cep != null ? "CEP: " + pedido.Cep + " " : "") + "CIDADE: " + pedido.Cidade, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                if (!string.IsNullOrEmpty(pedido.PontoDeReferencia))
                {
                    foreach (string txt in Calcular("PONTO DE REF: " + pedido.PontoDeReferencia, 41, ' ', "", ""))
                    {
                        ListTextoImprimir.Add(txt.ToUpper());
                    }
                }
            }

            // A spacer, not a rule, separates the customer block from the item details.
            ListTextoImprimir.Add(separadorVazio);
            ListTextoImprimir.Add("----------DETALHES DO PEDIDO-------------");
            ListTextoImprimir.Add("-CODIGO--DESCRICAO-----QTD---UN----VL-UN-");

            //CORPO

            foreach (ItemPedidoViewModel i in pedido.ItensPedidoViewModel)
            {
                String pre = "";
                if (i.QtdeDeSabores > 0)
                    pre = i.QtdeDeSabores + " sabor(es) #";
                // One entry per item carrying its whole quantity, not one per unit, with the same
                // '#' handling as ImprimirPadrao1.
                string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + pre + i.NomeProduto.Replace("<br>", " #"), 41, ' ', "       ", "");
                ListTextoImprimir.AddRange(produtoPedido.Select(linha => linha[linha.Length - 1] == '#' ? linha.Substring(0, linha.Length - 1).ToUpper() : linha.ToUpper()));

                if (!string.IsNullOrEmpty(i.ListIngredientesAdicionais))
                {
                    foreach (string txt in i.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL ").Replace("<br>", "&").Trim().Split('&'))
                    {
                        if (txt != "")
                            ListTextoImprimir.Add(txt.Trim());
                    }
                }

                if (!string.IsNullOrEmpty(i.ListIngredientesRetirados))
                {
                    foreach (string txt in i.ListIngredientesRetirados.Replace("@@", "#RETIRADO ").Replace("<br>", "&").Trim().Split('&'))
                    {
                        if (txt != "")
                            ListTextoImprimir.Add(txt.Trim());
                    }
                }

                if(!string.IsNullOrEmpty(i.ListIngredientesUnicos))
                {
                    foreach (string txt in ("#ADICIONAL &" + i.ListIngredientesUnicos.Replace("<br>", "&")).Trim().Split('&'))
                    {
                        if (txt != "")
                            ListTextoImprimir.Add(txt.Trim());
                    }
                }

                if (!string.IsNullOrEmpty(i.Obs))
                {
                    string[] obs = Calcular("#OBS " + i.Obs, 41, ' ', "", "");
                    foreach (string txt in obs)
                    {
                        ListTextoImprimir.Add(txt.ToUpper());
                    }
                }
                ListTextoImprimir.Add(i.Qtde + " Un x " + i.Valor.ToString("c") + "   " + i.ValorItem.ToString("c"));

                ListTextoImprimir.Add(separadorVazio);
            }

            // The payment section matches ImprimirPadrao1.
            ListTextoImprimir.Add(separador);
            // FORMA DE PAGAMENTO
            ListTextoImprimir.Add("FORMA DE PAGAMENTO: " + pedido.NomeFormaPagamento.ToUpper());

            // TAXA DE ENTREGAS
            ListTextoImprimir.Add("TAXA DE ENTREGA: " + pedido.TaxaEntrega.ToString("c"));

            // DESCONTO SE HOUVER
            if (pedido.Desconto > 0)
                ListTextoImprimir.Add("DESCONTO: " + pedido.Desconto.ToString("c"));


            //TOTAL DO PEDIDO

            ListTextoImprimir.Add(separadorVazio);
            ListTextoImprimir.Add("TOTAL PEDIDO: " + pedido.ValorTotalPedido.ToString("c"));

            ListTextoImprimir.Add(separadorVazio);
            if (pedido.ValorPrePago > 0)
                ListTextoImprimir.Add("VALOR PAGO COM CRÉDITO: " + pedido.ValorPrePago.ToString("c"));
            // Same change rule as the other layouts: printed only when Troco is given and is at
            // least the total minus the prepaid credit.
            if (pedido.Troco != null && pedido.Troco >= pedido.ValorTotalPedido - pedido.ValorPrePago)
            {
                ListTextoImprimir.Add(string.Format("TROCO PARA: {0}", pedido.Troco.Value.ToString("c")));

                ListTextoImprimir.Add(string.Format("VALOR DO TROCO: {0}", pedido.ValorTrocoPedido.Value.ToString("c")));

            }

            ListTextoImprimir.Add(separador);


            //DADOS DO CLIENTE - 2º VIA 
            ListTextoImprimir.Add(separadorVazio);
            // Start of the customer stub, which repeats the phone, the order line and the total
            // already printed above.
            ListTextoImprimir.Add("--------------CLIENTE--------------------");
            ListTextoImprimir.Add("TEL: " + pedido.Telefone);
            ListTextoImprimir.Add(pedido.DataPedido.ToString() + "  N.PEDIDO:" + pedido.IdPedido.ToString("d6"));

            ListTextoImprimir.Add(separador);

            ListTextoImprimir.Add("TOTAL PEDIDO: " + pedido.ValorTotalPedido.ToString("c"));

            //ORIGEM
            ListTextoImprimir.Add(separadorVazio);
            ListTextoImprimir.Add("ORIGEM: " + pedido.InfoDispositivo);

            // Here the online-card notice follows the stub's origin line.
            if (pedido.NomeFormaPagamento.ToUpper().StartsWith("ONLINE - CARTÃO"))
            {
                ListTextoImprimir.Add(separadorVazio);
                ListTextoImprimir.Add("PAGO ONLINE - NÃO RECEBER DO CLIENTE");
            }
            ListTextoImprimir.Add(separador);
            // The returned array includes the stub, so the customer copy and the stub print as one
            // continuous text.
            return ListTextoImprimir.ToArray();
        }

        /// <summary>
        /// Customer receipt that prints one block per unit: an item with Qtde 3 becomes three
        /// identical blocks, each priced as "01 Un". Flavor names are listed one per line instead
        /// of inline. The payment and address sections match ImprimirPadrao1.
        /// </summary>
        public static string[] ImprimirPadrao3()
        {

            List<string> ListTextoImprimir = new List<string>();

            //CABEÇALHO DA LOJA

            ListTextoImprimir.Add(configImpressora.LinhaNota1.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota2))
                ListTextoImprimir.Add(configImpressora.LinhaNota2.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota3))
                ListTextoImprimir.Add(configImpressora.LinhaNota3.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota4))
                ListTextoImprimir.Add(configImpressora.LinhaNota4.ToUpper());

            ListTextoImprimir.Add(separador);

            //DADOS DO PEDIDO

            ListTextoImprimir.Add(pedido.DataPedido.ToString() + "  N.PEDIDO:" + pedido.IdPedido.ToString("d6"));
            if (pedido.TotalPedidosRealizados > 0)
                ListTextoImprimir.Add("QTD PEDIDOS REALIZADOS: " + pedido.TotalPedidosRealizados);

            ListTextoImprimir.Add(separador);
            ListTextoImprimir.Add("----------DETALHES DO PEDIDO-------------");
            ListTextoImprimir.Add("-CODIGO--DESCRICAO-----QTD---UN----VL-UN-");

            //CORPO

            foreach (ItemPedidoViewModel i in pedido.ItensPedidoViewModel)
            {
                // Runs once per unit from 1 up to Qtde, so a quantity below 1 prints nothing for
                // that item.
                for (int _qtde = 1; _qtde <= i.Qtde; _qtde++)
                {
                    String pre = "";

                    //COM SABORES
                    if (i.QtdeDeSabores > 0)
                    {
                        // The prefix has no '#' here, since the flavors are printed on lines of
                        // their own below.
                        pre = i.QtdeDeSabores + " sabor(es)";                         
                        // For example, product 15 with 2 flavors gives "015   2 sabor(es)", which
                        // fits on one line.
                        string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + pre, 41, ' ', "       ", "");
                        for (int ii = 0; ii < produtoPedido.Length; ii++)
                        {
                            string txt = produtoPedido[ii];
                            ListTextoImprimir.Add(txt.ToUpper());
                        }

                        //SEPARA OS NOMES DOS VARIOS SABORES
                        foreach (string sabores in i.NomeProduto.Replace("<br>", "#").Split('#'))
                        {
                            // NomeProduto is split at each <br>, and each flavor is wrapped on its
                            // own with no indent. For example, "Calabresa<br>Mussarela" prints
                            // CALABRESA and MUSSARELA on two lines. An empty part, from a leading
                            // or doubled <br>, prints an empty line.
                            foreach (string txt in Calcular(sabores, 41, ' ', "", ""))
                            {
                                ListTextoImprimir.Add(txt.ToUpper());
                            }
                        }
                    }
                    else
                    {
                        //SEM SABOR
                        string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + i.NomeProduto.Replace("<br>", " #"), 41, ' ', "       ", "");
                        // Without flavors, the name is inlined as in ImprimirPadrao1, and a
                        // trailing '#' is removed.
                        ListTextoImprimir.AddRange(produtoPedido.Select(linha => linha[linha.Length - 1] == '#' ? linha.Substring(0, linha.Length - 1).ToUpper() : linha.ToUpper()));
                    }



                    // The ingredient lists and the note are repeated in every unit block, not
                    // printed once per item.
                    if (!string.IsNullOrEmpty(i.ListIngredientesAdicionais))
                    {
                        foreach (string txt in i.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL ").Replace("<br>", "&").Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if (!string.IsNullOrEmpty(i.ListIngredientesRetirados))
                    {
                        foreach (string txt in i.ListIngredientesRetirados.Replace("@@", "#RETIRADO ").Replace("<br>", "&").Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if(!string.IsNullOrEmpty(i.ListIngredientesUnicos))
                    {
                        foreach (string txt in ("#ADICIONAL &" + i.ListIngredientesUnicos.Replace("<br>", "&")).Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if (!string.IsNullOrEmpty(i.Obs))
                    {
                        string[] obs = Calcular("#OBS " + i.Obs, 41, ' ', "", "");
                        foreach (string txt in obs)
                        {
                            ListTextoImprimir.Add(txt.ToUpper());
                        }
                    }

                    // Each unit block shows only the unit price Valor; ValorItem is not printed in
                    // this layout.
                    ListTextoImprimir.Add("01 Un    " + i.Valor.ToString("c"));

                    ListTextoImprimir.Add(separadorVazio);
                }
            }

            // Two spacers before the rule set the item section apart from the payment summary.
            ListTextoImprimir.Add(separadorVazio);
            ListTextoImprimir.Add(separadorVazio);

            ListTextoImprimir.Add(separador);
           
            // FORMA DE PAGAMENTO
            ListTextoImprimir.Add("FORMA DE PAGAMENTO: " + pedido.NomeFormaPagamento.ToUpper());

            // TAXA DE ENTREGAS
            ListTextoImprimir.Add("TAXA DE ENTREGA: " + pedido.TaxaEntrega.ToString("c"));

            // DESCONTO SE HOUVER
            if (pedido.Desconto > 0)
                ListTextoImprimir.Add("DESCONTO: " + pedido.Desconto.ToString("c"));

            // TOTAL DO PEDIDO
            ListTextoImprimir.Add(separadorVazio);
            ListTextoImprimir.Add("TOTAL PEDIDO: " + pedido.ValorTotalPedido.ToString("c"));

            ListTextoImprimir.Add(separadorVazio);
            if (pedido.ValorPrePago > 0)
                ListTextoImprimir.Add("VALOR PAGO COM CRÉDITO: " + pedido.ValorPrePago.ToString("c"));


            // Same change rule as the other layouts.
            if (pedido.Troco != null && pedido.Troco >= pedido.ValorTotalPedido - pedido.ValorPrePago)
            {
                ListTextoImprimir.Add(string.Format("TROCO PARA: {0}", pedido.Troco.Value.ToString("c")));

                ListTextoImprimir.Add(string.Format("VALOR DO TROCO: {0}", pedido.ValorTrocoPedido.Value.ToString("c")));

            }

            ListTextoImprimir.Add(separador);

            //CASO O PEDIDO SEJA PARA RETIRAR
            if (pedido.RetirarPedido)
            {
                // The pickup block here includes the same doubled rule as in ImprimirPadrao1.
                ListTextoImprimir.Add(separador);
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                ListTextoImprimir.Add("-----CLIENTE VAI RETIRAR O PEDIDO--------");
                ListTextoImprimir.Add("--------------NÃO ENTREGAR---------------");
            }
            else
            {
                //DADOS DA ENTREGA
                ListTextoImprimir.Add("---------ENDEREÇO DE ENTREGA-------------");
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                foreach (string txt in Calcular("RUA: " + pedido.Rua, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                foreach (string txt in Calcular("Nº: " + pedido.Numero + " BAIRRO: " + pedido.Bairro, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }
                if (!string.IsNullOrEmpty(pedido.Cep))
                    ListTextoImprimir.Add("CEP: " + pedido.Cep);
                foreach (string txt in Calcular("COMPLEMENTO: " + pedido.Complemento, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                // The CEP handling matches ImprimirPadrao1.
                foreach (string txt in Calcular((pedido.Cep != null ? "CEP: " + pedido.Cep + " " : "") + "CIDADE: " + pedido.Cidade, 41, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                if (!string.IsNullOrEmpty(pedido.PontoDeReferencia))
                {
                    foreach (string txt in Calcular("PONTO DE REF: " + pedido.PontoDeReferencia, 41, ' ', "", ""))
                    {
                        ListTextoImprimir.Add(txt.ToUpper());
                    }
                }
            }


            ListTextoImprimir.Add(separadorVazio);
            //ORIGEM
            ListTextoImprimir.Add("ORIGEM: " + pedido.InfoDispositivo);

            // The online-card notice comes last, before the closing rule.
            if (pedido.NomeFormaPagamento.ToUpper().StartsWith("ONLINE - CARTÃO"))
            {
                ListTextoImprimir.Add(separadorVazio);
                ListTextoImprimir.Add("PAGO ONLINE - NÃO RECEBER DO CLIENTE");
            }
            ListTextoImprimir.Add(separador);

            // Returns the per-unit receipt lines.
            return ListTextoImprimir.ToArray();
        }

        /// <summary>
        /// Same per-unit layout as ImprimirPadrao3, except that every Calcular call wraps at tLinha
        /// columns instead of 41. Rules, captions, banners, ingredient lines and price lines are
        /// not wrapped, so they keep their full length.
        /// </summary>
        public static string[] ImprimirPadrao4()
        {

            // Wrap width for this layout. Changing it affects only the Calcular calls, not the
            // fixed lines.
            int tLinha = 35;
            List<string> ListTextoImprimir = new List<string>();

            //CABEÇALHO DA LOJA

            ListTextoImprimir.Add(configImpressora.LinhaNota1.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota2))
                ListTextoImprimir.Add(configImpressora.LinhaNota2.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota3))
                ListTextoImprimir.Add(configImpressora.LinhaNota3.ToUpper());
            if (!string.IsNullOrEmpty(configImpressora.LinhaNota4))
                ListTextoImprimir.Add(configImpressora.LinhaNota4.ToUpper());

            ListTextoImprimir.Add(separador);

            //DADOS DO PEDIDO

            ListTextoImprimir.Add(pedido.DataPedido.ToString() + "  N.PEDIDO:" + pedido.IdPedido.ToString("d6"));
            if (pedido.TotalPedidosRealizados > 0)
                ListTextoImprimir.Add("QTD PEDIDOS REALIZADOS: " + pedido.TotalPedidosRealizados);

            ListTextoImprimir.Add(separador);
            ListTextoImprimir.Add("----------DETALHES DO PEDIDO-------------");
            ListTextoImprimir.Add("-CODIGO--DESCRICAO-----QTD---UN----VL-UN-");

            //CORPO

            foreach (ItemPedidoViewModel i in pedido.ItensPedidoViewModel)
            {
                for (int _qtde = 1; _qtde <= i.Qtde; _qtde++)
                {
                    String pre = "";

                    //COM SABORES
                    if (i.QtdeDeSabores > 0)
                    {
                        pre = i.QtdeDeSabores + " sabor(es)";
                        // Continuation lines of the code line still get the seven-space indent,
                        // and that indent counts toward the 35 columns.
                        string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + pre, tLinha, ' ', "       ", "");
                        for (int ii = 0; ii < produtoPedido.Length; ii++)
                        {
                            string txt = produtoPedido[ii];
                            ListTextoImprimir.Add(txt.ToUpper());
                        }

                        //SEPARA OS NOMES DOS VARIOS SABORES
                        foreach (string sabores in i.NomeProduto.Replace("<br>", "#").Split('#'))
                        {
                            // Each flavor name is wrapped to 35 columns with no indent.
                            foreach (string txt in Calcular(sabores, tLinha, ' ', "", ""))
                            {
                                ListTextoImprimir.Add(txt.ToUpper());
                            }
                        }
                    }
                    else
                    {
                        //SEM SABOR
                        string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + i.NomeProduto.Replace("<br>", " #"), tLinha, ' ', "       ", "");
                        // The '#' handling is the same as in the other layouts; only the width
                        // differs.
                        ListTextoImprimir.AddRange(produtoPedido.Select(linha => linha[linha.Length - 1] == '#' ? linha.Substring(0, linha.Length - 1).ToUpper() : linha.ToUpper()));
                    }

                    if (!string.IsNullOrEmpty(i.ListIngredientesAdicionais))
                    {
                        foreach (string txt in i.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL ").Replace("<br>", "&").Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if (!string.IsNullOrEmpty(i.ListIngredientesRetirados))
                    {
                        foreach (string txt in i.ListIngredientesRetirados.Replace("@@", "#RETIRADO ").Replace("<br>", "&").Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if(!string.IsNullOrEmpty(i.ListIngredientesUnicos))
                    {
                        foreach (string txt in ("#ADICIONAL &" + i.ListIngredientesUnicos.Replace("<br>", "&")).Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if (!string.IsNullOrEmpty(i.Obs))
                    {
                        // The note is also wrapped to tLinha.
                        string[] obs = Calcular("#OBS " + i.Obs, tLinha, ' ', "", "");
                        foreach (string txt in obs)
                        {
                            ListTextoImprimir.Add(txt.ToUpper());
                        }
                    }

                    // Same per-unit price line as ImprimirPadrao3.
                    ListTextoImprimir.Add("01 Un    " + i.Valor.ToString("c"));

                    ListTextoImprimir.Add(separadorVazio);
                }
            }

            // FORMA DE PAGAMENTO
            ListTextoImprimir.Add(separador);

            // The payment method line is not wrapped, so a long name can exceed tLinha.
            ListTextoImprimir.Add("FORMA DE PAGAMENTO: " + pedido.NomeFormaPagamento.ToUpper());
           
            // TAXA DE ENTREGAS
            ListTextoImprimir.Add("TAXA DE ENTREGA: " + pedido.TaxaEntrega.ToString("c"));

            // DESCONTO SE HOUVER
            if (pedido.Desconto > 0)
                ListTextoImprimir.Add("DESCONTO: " + pedido.Desconto.ToString("c"));

            // TOTAL DO PEDIDO
            ListTextoImprimir.Add(separadorVazio);
            ListTextoImprimir.Add("TOTAL PEDIDO: " + pedido.ValorTotalPedido.ToString("c"));

            ListTextoImprimir.Add(separadorVazio);
            if (pedido.ValorPrePago > 0)
                ListTextoImprimir.Add("VALOR PAGO COM CRÉDITO: " + pedido.ValorPrePago.ToString("c"));


            // Same change rule as the other layouts.
            if (pedido.Troco != null && pedido.Troco >= pedido.ValorTotalPedido - pedido.ValorPrePago)
            {
                ListTextoImprimir.Add(string.Format("TROCO PARA: {0}", pedido.Troco.Value.ToString("c")));

                ListTextoImprimir.Add(string.Format("VALOR DO TROCO: {0}", pedido.ValorTrocoPedido.Value.ToString("c")));

            }

            ListTextoImprimir.Add(separador);

            //CASO O PEDIDO SEJA PARA RETIRAR
            if (pedido.RetirarPedido)
            {
                ListTextoImprimir.Add(separador);
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                ListTextoImprimir.Add("-----CLIENTE VAI RETIRAR O PEDIDO--------");
                ListTextoImprimir.Add("--------------NÃO ENTREGAR---------------");
            }
            else
            {
                //DADOS DA ENTREGA
                ListTextoImprimir.Add("---------ENDEREÇO DE ENTREGA-------------");
                ListTextoImprimir.Add("NOME: " + pedido.NomeCliente?.ToUpper());
                // All address parts use the narrower tLinha width.
                foreach (string txt in Calcular("RUA: " + pedido.Rua, tLinha, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                foreach (string txt in Calcular("Nº: " + pedido.Numero + " BAIRRO: " + pedido.Bairro, tLinha, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }
                if (!string.IsNullOrEmpty(pedido.Cep))
                    ListTextoImprimir.Add("CEP: " + pedido.Cep);
                foreach (string txt in Calcular("COMPLEMENTO: " + pedido.Complemento, tLinha, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                // The CEP appears on the city line here too, whenever it is not null.
                foreach (string txt in Calcular((pedido.Cep != null ? "CEP: " + pedido.Cep + " " : "") + "CIDADE: " + pedido.Cidade, tLinha, ' ', "", ""))
                {
                    ListTextoImprimir.Add(txt.ToUpper());
                }

                ListTextoImprimir.Add("TEL: " + pedido.Telefone);
                if (!string.IsNullOrEmpty(pedido.PontoDeReferencia))
                {
                    foreach (string txt in Calcular("PONTO DE REF: " + pedido.PontoDeReferencia, tLinha, ' ', "", ""))
                    {
                        ListTextoImprimir.Add(txt.ToUpper());
                    }
                }
            }

            ListTextoImprimir.Add(separadorVazio);
            //ORIGEM
            ListTextoImprimir.Add("ORIGEM: " + pedido.InfoDispositivo);

            // The online-card notice is the same as in the other layouts.
            if (pedido.NomeFormaPagamento.ToUpper().StartsWith("ONLINE - CARTÃO"))
            {
                ListTextoImprimir.Add(separadorVazio);
                ListTextoImprimir.Add("PAGO ONLINE - NÃO RECEBER DO CLIENTE");
            }
            ListTextoImprimir.Add(separador);

            // Returns the narrow-layout lines.
            return ListTextoImprimir.ToArray();
        }



        /// <summary>
        /// Kitchen ticket. It prints a fixed title instead of the store header, then the order
        /// line, then one block per unit with flavors, ingredients and notes but no prices. It ends
        /// with the customer name. It reads only the pedido field, although the entry points still
        /// assign configImpressora before calling it.
        /// </summary>
        public static string[] ImprimirCozinha()
        {

            List<string> ListTextoImprimir = new List<string>();

            //CABEÇALHO DA LOJA

            ListTextoImprimir.Add("IMPRESSÃO INTERNA - COZINHA");

            // Apart from the title, the header is the same order line that the customer layouts
            // print.
            ListTextoImprimir.Add(separador);

            //DADOS DO PEDIDO

            ListTextoImprimir.Add(pedido.DataPedido.ToString() + "  N.PEDIDO:" + pedido.IdPedido.ToString("d6"));

            ListTextoImprimir.Add(separador);
            ListTextoImprimir.Add("----------DETALHES DO PEDIDO-------------");
            // The caption shows a quantity column instead of prices.
            ListTextoImprimir.Add("-CODIGO--DESCRICAO------------------QTDE-");

            //CORPO

            foreach (ItemPedidoViewModel i in pedido.ItensPedidoViewModel)
            {
                // One block per unit, as in ImprimirPadrao3.
                for (int _qtde = 1; _qtde <= i.Qtde; _qtde++)
                {
                    String pre = "";

                    //COM SABORES
                    if (i.QtdeDeSabores > 0)
                    {
                        pre = i.QtdeDeSabores + " sabor(es)";
                        // The flavor count line is built as in ImprimirPadrao3, at 41 columns.
                        string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + pre, 41, ' ', "       ", "");
                        for (int ii = 0; ii < produtoPedido.Length; ii++)
                        {
                            string txt = produtoPedido[ii];
                            ListTextoImprimir.Add(txt.ToUpper());
                        }

                        //SEPARA OS NOMES DOS VARIOS SABORES
                        foreach (string sabores in i.NomeProduto.Replace("<br>", "#").Split('#'))
                        {
                            // Each flavor is printed on its own wrapped line.
                            foreach (string txt in Calcular(sabores, 41, ' ', "", ""))
                            {
                                ListTextoImprimir.Add(txt.ToUpper());
                            }
                        }
                    }
                    else
                    {
                        //SEM SABOR
                        string[] produtoPedido = Calcular((i.IdProduto.ToString("d3")) + "   " + i.NomeProduto.Replace("<br>", " #"), 41, ' ', "       ", "");
                        // Items without flavors are inlined, and a trailing '#' is removed.
                        ListTextoImprimir.AddRange(produtoPedido.Select(linha => linha[linha.Length - 1] == '#' ? linha.Substring(0, linha.Length - 1).ToUpper() : linha.ToUpper()));
                    }
                    // The ingredient lists use the same expansions as the customer layouts.
                    if (!string.IsNullOrEmpty(i.ListIngredientesAdicionais))
                    {
                        foreach (string txt in i.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL ").Replace("<br>", "&").Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if (!string.IsNullOrEmpty(i.ListIngredientesRetirados))
                    {
                        foreach (string txt in i.ListIngredientesRetirados.Replace("@@", "#RETIRADO ").Replace("<br>", "&").Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if(!string.IsNullOrEmpty(i.ListIngredientesUnicos))
                    {
                        foreach (string txt in ("#ADICIONAL &" + i.ListIngredientesUnicos.Replace("<br>", "&")).Trim().Split('&'))
                        {
                            if (txt != "")
                                ListTextoImprimir.Add(txt.Trim());
                        }
                    }

                    if (!string.IsNullOrEmpty(i.Obs))
                    {
                        // The note is wrapped at 41 columns and upper-cased.
                        string[] obs = Calcular("#OBS " + i.Obs, 41, ' ', "", "");
                        foreach (string txt in obs)
                        {
                            ListTextoImprimir.Add(txt.ToUpper());
                        }
                    }

                    // The quantity is always 01 because the loop emits one block per unit; an item
                    // with Qtde 2 gives two blocks.
                    ListTextoImprimir.Add("QUANTIDADE: 01");

                    ListTextoImprimir.Add(separadorVazio);
                }
            }

            ListTextoImprimir.Add(separador);

            //DADOS DO CLIENTE

            ListTextoImprimir.Add("CLIENTE: " + pedido.NomeCliente?.ToUpper());


            // There are no payment, total or address lines; the customer name is the only customer
            // data on this ticket.
            ListTextoImprimir.Add(separador);

            ListTextoImprimir.Add(separadorVazio);

            // Returns the kitchen ticket lines.
            return ListTextoImprimir.ToArray();
        }

        /// <summary>
        /// Wraps texto into lines of about tamanhoLinha characters, breaking only at the split
        /// character, and returns the lines in order. Continuation lines start with espacador1.
        /// Every line except the last keeps the space added after its last word, so it can be one
        /// character longer than tamanhoLinha. A single word longer than the width is not cut.
        /// </summary>
        public static string[] Calcular(string texto, int tamanhoLinha, char split, string espacador1, string espacador2)
        {
            // Newlines become spaces before measuring, so embedded breaks never reach the output;
            // carriage returns are left as they are.
            texto = texto.Replace("\n", " ");
            List<string> parts = new List<string>();

            // Text that already fits is returned as one line, untouched, with no indent and no
            // trimming. espacador1 appears only on wrapped text.
            if (texto.Length <= tamanhoLinha)
            {
                parts.Add(texto.Substring(0, texto.Length));
            }
            else
            {
                // Consecutive split characters produce empty items, which are rejoined with single
                // separators. This keeps runs of spaces intact, such as the three after a product
                // code on the first line.
                string[] itens = texto.Split(split);
                string AuxiliarPrinter = "";

                for (int i = 0; i <= (itens.Length - 1); i++)
                {
                    // The test measures the current line, including its trailing space and any
                    // indent, plus the next word, but not the space that would follow it. For
                    // example, with width 10 and espacador1 of two spaces, "AAAA BBBB CCCC" builds
                    // "AAAA BBBB "; adding CCCC would make 14, so that line is stored and "  CCCC"
                    // becomes the last line.
                    if (((AuxiliarPrinter) + (itens[i])).Length > tamanhoLinha)
                    {
                        // The finished line is stored with its trailing space.
                        parts.Add(AuxiliarPrinter);
                        // The word that did not fit starts the next line, prefixed by espacador1.
                        AuxiliarPrinter = espacador1 + itens[i] + " ";
                        if (itens.Length - 1 == i)
                        {
                            // If it was the last word, it is emitted at once. Trim removes the
                            // indent just added when espacador1 is spaces, and espacador1 is then
                            // put back, so the line ends with one indent and no trailing space.
                            parts.Add(espacador1 + AuxiliarPrinter.Trim());
                        }
                    }
                    else
                    {
                        // The word fits, so it is appended to the current line.
                        AuxiliarPrinter += (itens[i]);
                        if (itens.Length - 1 == i)
                        {
                            // After the last word, the line is trimmed and prefixed with
                            // espacador1, which removes its trailing space.
                            parts.Add(espacador1 + AuxiliarPrinter.Trim());
                        }
                        else
                        {
                            // The separator goes back between words, and it counts in the next
                            // width test.
                            AuxiliarPrinter += " ";
                        }
                    }
                }
            }


            // Returns the wrapped lines in the order they were produced.
            return parts.ToArray();
        }
    }
}
