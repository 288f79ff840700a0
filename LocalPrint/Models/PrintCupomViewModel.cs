/*
 * Carries a whole order for printing a receipt: its order, status, customer, address and money
 * fields plus its item list. Three computed properties turn these into receipt text: a list of
 * labelled amounts, the same amounts as one newline-separated string, and an address or pickup
 * block. The two payment views share the same order and conditions, so a change to one usually
 * needs the same change in the other. Amounts use the "C" format, so currency symbols and
 * separators follow the current culture.
 */
using System;
using System.Collections.Generic;

namespace LocalPrint.Models
{
    public class PrintCupomViewModel
    {
        public string Linhas { get; set; }
        public int IdPedido { get; set; }
        public DateTime DataPedido { get; set; }

        public string Obs { get; set; }
        /// <summary>
        /// When this is non-null, both payment views add the change-for amount and the
        /// ValorTrocoPedido line. When it is null, both views leave these lines out.
        /// </summary>
        public decimal? Troco { get; set; }

        public decimal TaxaEntrega { get; set; }

        public decimal Desconto { get; set; }

        public decimal ValorPrePago { get; set; }

        public string NomeFormaPagamento { get; set; }

        public string ObsLogPedido { get; set; }

        public int? IdCupom { get; set; }

        public string InfoDispositivo { get; set; }


        public int IdStatusPagamento { get; set; }

        public int IdStatusPedido { get; set; }

        public int IdCliente { get; set; }

        public int IdEndereco { get; set; }

        public int IdEmpresa { get; set; }

        public string NomeEmpresa { get; set; }

        public decimal ValorTotalPedido { get; set; }

        /// <summary>
        /// This can be null even when Troco is set. The list view then shows a Valor of 0 with null
        /// text, and the string view shows nothing after the label.
        /// </summary>
        public decimal? ValorTrocoPedido { get; set; }

        public decimal ValorItensPedido { get; set; }

        public string NomeStatusPagamento { get; set; }

        public string NomeStatusPedido { get; set; }

        public string NomeCliente { get; set; }

        public string Rua { get; set; }

        public string Numero { get; set; }

        public string Bairro { get; set; }

        public string Cidade { get; set; }

        public string Uf { get; set; }

        public string Cep { get; set; }

        public string Telefone { get; set; }

        public string Complemento { get; set; }

        public string PontoDeReferencia { get; set; }

        public bool RetirarPedido { get; set; }

        public long TotalPedidosRealizados { get; set; }

        public List<ItemCupomViewModel> ItemCupomViewModels { get; set; }

        /// <summary>
        /// Builds a new list on every read. Item value, delivery fee, payment method and total are
        /// always present. Discount and prepaid amount appear only when above zero, and the two
        /// change lines appear only when Troco is non-null. Example: items 30, fee 5, total 35,
        /// with no discount, prepaid amount or Troco, gives four entries: items, fee, method and
        /// total.
        /// </summary>
        public List<PagamentoViewModel> PagamentoItemDescrever
        {
            get
            {
                List<PagamentoViewModel> ListaValoresDescrever = new List<PagamentoViewModel>();
                //TOTAL SEM TAXA
                ListaValoresDescrever.Add(new PagamentoViewModel
                {
                    Descricao = "VALOR ITENS: ",
                    Valor = this.ValorItensPedido,
                    ValorMonetario = this.ValorItensPedido.ToString("C")
                });
                
                //DESCONTO
                if (this.Desconto>0)
                {
                    ListaValoresDescrever.Add(new PagamentoViewModel
                    {
                        Descricao = "DESCONTO: ",
                        Valor = this.Desconto,
                        ValorMonetario = this.Desconto.ToString("C")
                    });
                }

                //VALOR PRE PAGO
                if (this.ValorPrePago > 0)
                {
                    ListaValoresDescrever.Add(new PagamentoViewModel
                    {
                        Descricao = "VALOR PRÉ PRAGO: ",
                        Valor = this.ValorPrePago,
                        ValorMonetario = this.ValorPrePago.ToString("C")
                    });
                }

                //TAXA ENTREGA
                ListaValoresDescrever.Add(new PagamentoViewModel
                {
                    Descricao = "TAXA ENTREGA: ",
                    Valor = this.TaxaEntrega,
                    ValorMonetario = this.TaxaEntrega.ToString("C")
                });
                //TROCO
                if (this.Troco!=null)
                {
                    ListaValoresDescrever.Add(new PagamentoViewModel
                    {
                        Descricao = "TROCO P/: ",
                        Valor = this.Troco??0,
                        ValorMonetario = this.Troco?.ToString("C")
                    });

                    ListaValoresDescrever.Add(new PagamentoViewModel
                    {
                        Descricao = "VALOR DO TROCO: ",
                        Valor = this.ValorTrocoPedido??0,
                        ValorMonetario = this.ValorTrocoPedido?.ToString("C")
                    });
                }


                // This entry puts the payment method name in ValorMonetario and leaves Valor at
                // its default of 0.
                ListaValoresDescrever.Add(new PagamentoViewModel
                {
                    Descricao = "PAGAR COM: ",
                    ValorMonetario = this.NomeFormaPagamento
                });

                ListaValoresDescrever.Add(new PagamentoViewModel
                {
                    Descricao = "TOTAL DO PEDIDO: ",
                    Valor = this.ValorTotalPedido,
                    ValorMonetario = this.ValorTotalPedido.ToString("C")
                });


                return ListaValoresDescrever;

            }
        }


        /// <summary>
        /// Joins the same labels as PagamentoItemDescrever, with "\n" before each line after the
        /// first, so the result has no leading or trailing newline.
        /// </summary>
        public string DescricaoPagamento
        {
            get
            {
                //TOTAL SEM TAXA
                string Descricao = "";

                Descricao = "VALOR ITENS: " + this.ValorItensPedido.ToString("C");

                //DESCONTO
                if (this.Desconto > 0)
                {
                    Descricao = Descricao + "\nDESCONTO: " + this.Desconto.ToString("C");
                }

                //VALOR PRE PAGO
                if (this.ValorPrePago > 0)
                {
                    Descricao = Descricao + "\nVALOR PRÉ PRAGO: " + this.ValorPrePago.ToString("C");
                }

                //TAXA ENTREGA
                Descricao = Descricao + "\nTAXA ENTREGA: " + this.TaxaEntrega.ToString("C");
                 
                //TROCO
                if (this.Troco != null)
                {
                    // A null ValorTrocoPedido concatenates as an empty string, so the label is
                    // printed with no value.
                    Descricao = Descricao + "\nTROCO P/: " + this.Troco?.ToString("C")+ "\nVALOR DO TROCO: " + this.ValorTrocoPedido?.ToString("C");                   
                }

                Descricao = Descricao + "\nPAGAR COM: " + this.NomeFormaPagamento;

                Descricao = Descricao + "\nTOTAL DO PEDIDO: " + this.ValorTotalPedido.ToString("C");


                return Descricao;

            }
        }


        /// <summary>
        /// Pickup orders print a banner wrapped in newlines, then the phone. The banner's trailing
        /// newline and the phone's leading one leave a blank line between them. Delivery orders
        /// print customer name, street, neighbourhood, phone, number, reference, complement and
        /// city-UF, one per line. Null fields concatenate as empty, so their labels still print.
        /// </summary>
        public string DescricaoEndereco
        {
            get
            {
                string Descricao = "";
                if (this.RetirarPedido)
                {
                    Descricao = "\nCLIENTE VAI RETIRAR NO RESTAURANTE\n";
                    Descricao = Descricao + "\nTELEFONE: " + this.Telefone;

                }
                else
                {
                    Descricao = Descricao + "CLIENTE: " + this.NomeCliente;
                    Descricao = Descricao + "\nRUA: " + this.Rua;
                    Descricao = Descricao + "\nBAIRRO: " + this.Bairro;
                    Descricao = Descricao + "\nTELEFONE: " + this.Telefone;
                    Descricao = Descricao + "\nNº: " + this.Numero;
                    Descricao = Descricao + "\nREF.: " + this.PontoDeReferencia;
                    Descricao = Descricao + "\nCOMP.: " + this.Complemento;
                    Descricao = Descricao + "\nCIDADE: " + this.Cidade + "-" + this.Uf;
                }

                return Descricao;

            }
        }

        /// <summary>
        /// Defaults to a placeholder with no forecast. Nothing in this class replaces it.
        /// </summary>
        public string Previsao { get; set; } = "Previsão: --";
    }
}
