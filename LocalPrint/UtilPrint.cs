/*
 * Converts an order (PedidoViewModel) and the local configuration into the PrintCupomViewModel
 * that the receipt reports bind to. Header text is built from the configured note lines, and
 * customer and address fields are upper-cased. Each order item becomes one or more
 * ItemCupomViewModel entries, depending on whether items are grouped. Product names are cleaned of
 * markup markers by removerBRInicioFim.
 */
namespace LocalPrint
{
  using System;
  using System.Collections.Generic;
  using System.Drawing.Printing;
  using EntitiesViewModel.Entities;
  using LocalPrint.Models;

  public class UtilPrint
  {
    public static PrintCupomViewModel ConvertPedidoPrintCupomViewModel(PedidoViewModel pedido, ConfigSistemaLocalViewModel configuracao, bool agruparItens)
    {
      PrintCupomViewModel printCupomViewModel = new PrintCupomViewModel();
      string newLinha = string.Empty;

      // Non-empty note lines are joined with "\n". Example: LinhaNota1 "A", LinhaNota2 empty and
      // LinhaNota3 "C" give "A\nC"; if LinhaNota1 is empty, the result begins with "\n".
      if (!string.IsNullOrEmpty(configuracao.LinhaNota1))
      {
        newLinha += configuracao.LinhaNota1;
      }

      if (!string.IsNullOrEmpty(configuracao.LinhaNota2))
      {
        newLinha += "\n" + configuracao.LinhaNota2;
      }

      if (!string.IsNullOrEmpty(configuracao.LinhaNota3))
      {
        newLinha += "\n" + configuracao.LinhaNota3;
      }

      if (!string.IsNullOrEmpty(configuracao.LinhaNota4))
      {
        newLinha += "\n" + configuracao.LinhaNota4;
      }

      printCupomViewModel.Linhas = newLinha;
      printCupomViewModel.NomeCliente = pedido.NomeCliente?.ToUpper();
      // The CPF/CNPJ goes on a second line of the name field; with no name it still prints,
      // because concatenating onto null yields the appended text alone.
      if (!string.IsNullOrEmpty(pedido.Cpfcnpj))
      {
        printCupomViewModel.NomeCliente += "\nCPF/CNPJ: " + pedido.Cpfcnpj;
      }

      // A scheduled date prints that date with the scheduled hour text; otherwise the Previsao
      // text is used.
      if (pedido.DataAgendamentoPedido.HasValue)
      {
        printCupomViewModel.Previsao = $"Previsão: entregar pedido em {pedido.DataAgendamentoPedido.Value.ToShortDateString()} entre {pedido.HoraAgendamentoPedido}";
      }
      else
      {
        printCupomViewModel.Previsao = $"Previsão: entregar até {pedido.Previsao}";
      }

      printCupomViewModel.DataPedido = pedido.DataPedido;
      printCupomViewModel.IdPedido = pedido.IdPedido;
      printCupomViewModel.Bairro = pedido.Bairro?.ToUpper();
      printCupomViewModel.Cep = pedido.Cep;
      printCupomViewModel.Cidade = pedido.Cidade?.ToUpper();
      printCupomViewModel.Complemento = pedido.Complemento?.ToUpper();
      printCupomViewModel.Desconto = pedido.Desconto;
      printCupomViewModel.NomeFormaPagamento = pedido.NomeFormaPagamento?.ToUpper();
      printCupomViewModel.Numero = pedido.Numero?.ToUpper();
      printCupomViewModel.PontoDeReferencia = pedido.PontoDeReferencia?.ToUpper();
      printCupomViewModel.RetirarPedido = pedido.RetirarPedido;
      printCupomViewModel.TaxaEntrega = pedido.TaxaEntrega;
      printCupomViewModel.Troco = pedido.Troco;
      printCupomViewModel.Telefone = pedido.Telefone;
      printCupomViewModel.TotalPedidosRealizados = pedido.TotalPedidosRealizados;

      // The number is appended to the street whenever it is not null, so an empty number still
      // adds " Nº".
      if (pedido.Numero != null)
      {
        printCupomViewModel.Rua = pedido.Rua?.ToUpper() + " Nº" + pedido.Numero?.ToUpper();
      }
      else
      {
        printCupomViewModel.Rua = pedido.Rua?.ToUpper();
      }

      printCupomViewModel.Uf = pedido.Uf?.ToUpper();
      printCupomViewModel.ValorTrocoPedido = pedido.ValorTrocoPedido;
      printCupomViewModel.ValorPrePago = pedido.ValorPrePago;
      printCupomViewModel.ValorItensPedido = pedido.ValorItensPedido;
      printCupomViewModel.ValorTotalPedido = pedido.ValorTotalPedido;
      printCupomViewModel.InfoDispositivo = pedido.InfoDispositivo;

      List<ItemCupomViewModel> listaItensCupom = new List<ItemCupomViewModel>();
      foreach (var item in pedido.ItensPedidoViewModel)
      {
        var itemCupom = new ItemCupomViewModel();
        itemCupom.NomeProduto = removerBRInicioFim(item.NomeProduto);
        itemCupom.Qtde = item.Qtde;
        itemCupom.Valor = item.Valor;
        itemCupom.ValorItem = item.ValorItem;
        itemCupom.ListIngredientesRetirados = item.ListIngredientesRetirados;
        itemCupom.ListIngredientesAdicionais = item.ListIngredientesAdicionais;
        itemCupom.ListIngredientesUnicos = item.ListIngredientesUnicos;
        itemCupom.Obs = item.Obs;


        // Ungrouped, an item with Qtde 3 is added three times, each with quantity 1 and ValorItem
        // set to the unit Valor, and all three entries are the same object. A Qtde of 0 adds
        // nothing.
        if (!agruparItens)
        {
          for (int i = 0; i < item.Qtde; i++)
          {
            itemCupom.Qtde = 1;
            itemCupom.ValorItem = item.Valor;
            listaItensCupom.Add(itemCupom);
          }
        }
        else
        {
          // Grouped, a single entry keeps the original quantity and line value.
          listaItensCupom.Add(itemCupom);
        }

      }

      printCupomViewModel.ItemCupomViewModels = listaItensCupom;
      return printCupomViewModel;
    }

    /// <summary>
    /// Strips the "@@" markers together with any adjacent "&lt;br&gt;", removes one leading and one
    /// trailing "&lt;br&gt;", then turns each remaining "&lt;br&gt;" into "\n"; texto must not be
    /// null. Example: "&lt;br&gt;X&lt;br&gt;Y&lt;br&gt;" becomes "X\nY".
    /// </summary>
    public static string removerBRInicioFim(string texto)
    {
      texto = texto.Replace("<br>@@", "");
      texto = texto.Replace("@@<br>", "");
      texto = texto.Replace("@@", "");
      if (texto.EndsWith("<br>"))
      {
        texto = texto.Remove(texto.Length - 4, 4);
      }

      if (texto.StartsWith("<br>"))
      {
        texto = texto.Remove(0, 4);
      }

      return texto.Replace("<br>", "\n");
    }
  }
}
