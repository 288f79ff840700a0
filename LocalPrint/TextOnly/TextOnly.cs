/*
 * Turns an order into printable ticket output in one of two forms: a single string of fixed-width
 * text rows, or a list of LinhaImpressao entries that each carry their own bold flag, font size
 * and alignment. The constructor fixes the column count once from a paper-width code. Every text
 * helper then pads, wraps or centers to that count, and rows are appended with no line breaks,
 * each taking a whole multiple of that width. ObterStringParaImpressao picks a kitchen or counter
 * text template from the configured print model code. Each template clears the shared
 * StringBuilder, appends header, item, payment and address blocks in a fixed order, and returns
 * the buffer's contents. The two LinhaLinha methods build the same sections as separate entries,
 * and they can repeat each item once per unit.
 */
using EntitiesViewModel.Entities;
using LocalPrint.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace LocalPrint.TextOnly
{
    /// <summary>
    /// Holds one column width and one reusable StringBuilder. Every text template writes into the
    /// same _sb, so calls on one instance must not overlap, and each result has to be taken before
    /// the next template runs.
    /// </summary>
    public class TextOnly
    {
        /// <summary>
        /// Selects the ticket family in ObterStringParaImpressao: COZINHA routes to the kitchen
        /// template, BALCAO routes to one of the counter templates.
        /// </summary>
        public enum ModeloDeImpressao
        {
            COZINHA = 1,
            BALCAO = 2
        }

        /// <summary>
        /// Padding side used by the helpers: DIREITA pads on the right so text sits at the left,
        /// and ESQUERDA pads on the left so text sits at the right.
        /// </summary>
        public enum Orientacao
        {
            DIREITA = 1,
            ESQUERDA = 2
        }

        /// <summary>
        /// How a width argument is read: PERCENTUAL treats it as a share of _qtdColunas, rounded
        /// down by integer division, and NUMERICO as an absolute character count.
        /// </summary>
        public enum Distanciamento
        {
            PERCENTUAL = 1,
            NUMERICO = 2
        }


        /// <summary>
        /// Maps a paper-width code to a column count. Codes 12, 13, 16, 17 and 18 give 32 columns,
        /// and 14 and 15 give 42.
        /// </summary>
        public TextOnly(int codigoRelacionadoALarguraDoPapel)
        {
            switch (codigoRelacionadoALarguraDoPapel)
            {
                case 12:
                case 13:
                    _qtdColunas = 32;
                    break;
                case 14:
                case 15:
                    _qtdColunas = 42;
                    break;
                case 16:
                case 17:
                case 18:
                    _qtdColunas = 32;
                    break;
                // Any other code, including 0 or a negative number, gets the 42-column layout.
                default:
                    _qtdColunas = 42;
                    break;
            }
        }

        /// <summary>
        /// Characters per printed row, fixed at construction. Every percentage, pad and wrap below
        /// is computed from it, so the same order prints differently on a 32- and a 42-column
        /// instance.
        /// </summary>
        private int _qtdColunas;
        /// <summary>
        /// Shared output buffer for the text templates. It is created on first use and cleared at
        /// the start of each template, so it holds only the most recent ticket.
        /// </summary>
        private StringBuilder _sb;

        #region [ Métodos Auxiliares ]

        /// <summary>
        /// Reuses the existing buffer when there is one. Clearing it is what keeps the previous
        /// ticket's rows out of the new one.
        /// </summary>
        private void InstanciarStringBuilder()
        {
            if (_sb == null)
                _sb = new StringBuilder();
            else
                _sb.Clear();
        }

        /// <summary>
        /// Builds a separator of exactly _qtdColunas dashes, one full row, for example 32 dashes on
        /// the narrow layout.
        /// </summary>
        private string ObterTracejado()
        {
            var tracejado = string.Empty;
            for (var i = 1; i <= _qtdColunas; i++)
                tracejado += "-";
            return tracejado;
        }

        /// <summary>
        /// Centers text within one row. It pads on the left to half the row plus half the trimmed
        /// text length, then pads on the right to the full row. Example at 32 columns: "PAGAMENTO"
        /// has 9 characters, so 16 + 4 = 20 gives 11 leading spaces, and PreencherEspaco then adds
        /// 12 trailing ones.
        /// </summary>
        private string CentralizarTexto(string texto)
        {
            var retorno = texto ?? string.Empty;
            // Null or empty text skips centering and becomes one blank row of spaces.
            if (!string.IsNullOrEmpty(texto))
            {
                var tamanhoTexto = texto.Trim().Length;
                var maximoEsquerda = _qtdColunas / 2;
                var maximoDireita = tamanhoTexto / 2;
                // Text of about a full row or more is not indented. At 32 columns, any text of 32
                // or more characters has half-length 16 or more, so it is only padded out by
                // PreencherEspaco and spills into further rows.
                if (maximoEsquerda > maximoDireita)
                    retorno = retorno.PadLeft(maximoEsquerda + maximoDireita);
            }
            // The final pad guarantees the centered text occupies whole rows, so the next appended
            // block starts at a row boundary.
            return PreencherEspaco(retorno, Orientacao.DIREITA);
        }

        /// <summary>
        /// Left-aligns text in a field. Example at 32 columns: "DESCRICAO" with 75 becomes a
        /// 24-character field. PadRight never truncates, so text longer than the field keeps its
        /// full length and pushes later columns right.
        /// </summary>
        private string DefinirTamanhoDireita(string texto, int valor, Distanciamento tipo = Distanciamento.PERCENTUAL)
        {
            if (tipo.Equals(Distanciamento.PERCENTUAL))
                return texto.PadRight((_qtdColunas * valor) / 100);
            else
                return texto.PadRight(valor);
        }

        /// <summary>
        /// Right-aligns text in a field of the same size rules. Example: "TOTAL" with 25 at 32
        /// columns gets 3 leading spaces to fill 8 characters.
        /// </summary>
        private string DefinirTamanhoEsquerda(string texto, int valor, Distanciamento tipo = Distanciamento.PERCENTUAL)
        {
            if (tipo.Equals(Distanciamento.PERCENTUAL))
                return texto.PadLeft((_qtdColunas * valor) / 100);
            else
                return texto.PadLeft(valor);
        }

        /// <summary>
        /// Lazily splits text into chunks of one column's share of the row, each chunk trimmed and
        /// padded to exactly that share. Callers lay these chunks side by side to build multi-row
        /// table cells. Because this is an iterator, each Count() and ElementAt(i) by callers
        /// re-runs the splitting from the start. Null or empty text yields no chunks.
        /// </summary>
        private IEnumerable<string> FormatarTexto(string texto, int percentual, Orientacao orientacao = Orientacao.DIREITA)
        {
            if (!string.IsNullOrEmpty(texto))
            {
                // Chunk width in characters. 75% of 32 is 24, 25% of 32 is 8, and 24% of 32 is 7
                // because 7.68 rounds down.
                var tam = (percentual * _qtdColunas) / 100;
                // A share that rounds to 0, such as 2% of 32, would make the loops below step by
                // 0. Instead the whole text becomes one chunk one character wider than the text.
                if (tam == 0)
                    tam = texto.Length + 1;

                // When the text contains "1/2", "1/3" or "1/4", each occurrence of one of those
                // fractions is made to begin a new chunk, so it starts a new row in the caller's
                // table.
                if (texto.Contains("1/2")
                    || texto.Contains("1/3")
                    || texto.Contains("1/4"))
                {
                    // Only one fraction is split on, checked in the order 1/4, then 1/3, then 1/2.
                    // A text with both 1/4 and 1/2 breaks only before each 1/4.
                    if (texto.Contains("1/4"))
                    {
                        texto = texto.Replace("1/4", "@1/4");
                        // Marking with '@' and splitting means any '@' already in the text also
                        // breaks a chunk. Example: "PIZZA 1/2 CALABRESA 1/2 QUEIJO" splits into
                        // "PIZZA ", "1/2 CALABRESA " and "1/2 QUEIJO", and each part is chunked
                        // and padded on its own.
                        var partes = texto.Split('@');
                        foreach (var parte in partes)
                        {
                            // An empty part, such as the one before a text that starts with the
                            // fraction, skips this loop and yields nothing.
                            for (int i = 0; i < parte.Length; i += tam)
                            {
                                var pedaco = parte.Substring(i, Math.Min(tam, parte.Length - i)).Trim();

                                // Substring never returns more than tam characters, so a trimmed
                                // chunk is at most tam long. Shorter chunks are padded on the side
                                // given by orientacao, which makes every chunk exactly tam
                                // characters wide.
                                yield return tam > pedaco.Length ? orientacao.Equals(Orientacao.DIREITA) ? pedaco.PadRight(tam) : pedaco.PadLeft(tam) : pedaco;
                            }
                        }
                    }
                    else if (texto.Contains("1/3"))
                    {
                        texto = texto.Replace("1/3", "@1/3");
                        var partes = texto.Split('@');
                        foreach (var parte in partes)
                        {
                            for (int i = 0; i < parte.Length; i += tam)
                            {
                                var pedaco = parte.Substring(i, Math.Min(tam, parte.Length - i)).Trim();

                                yield return tam > pedaco.Length ? orientacao.Equals(Orientacao.DIREITA) ? pedaco.PadRight(tam) : pedaco.PadLeft(tam) : pedaco;
                            }
                        }
                    }
                    else if (texto.Contains("1/2"))
                    {
                        texto = texto.Replace("1/2", "@1/2");
                        var partes = texto.Split('@');
                        foreach (var parte in partes)
                        {
                            for (int i = 0; i < parte.Length; i += tam)
                            {
                                var pedaco = parte.Substring(i, Math.Min(tam, parte.Length - i)).Trim();

                                yield return tam > pedaco.Length ? orientacao.Equals(Orientacao.DIREITA) ? pedaco.PadRight(tam) : pedaco.PadLeft(tam) : pedaco;
                            }
                        }
                    }

                }
                else
                {
                    // Plain text is cut into consecutive tam-character slices, so a text of length
                    // L yields L/tam chunks rounded up. Example: 30 characters at tam 24 give a
                    // 24-character chunk and a 6-character one padded to 24.
                    for (int i = 0; i < texto.Length; i += tam)
                    {
                        var pedaco = texto.Substring(i, Math.Min(tam, texto.Length - i)).Trim();

                        yield return tam > pedaco.Length ? orientacao.Equals(Orientacao.DIREITA) ? pedaco.PadRight(tam) : pedaco.PadLeft(tam) : pedaco;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps text into full rows. Each _qtdColunas-character slice is trimmed and, if shorter
        /// than a row, padded on the right. Null or empty text yields an empty string, which adds
        /// nothing and leaves no blank row unless pularLinha is set.
        /// </summary>
        private string FormatarTexto(string texto, bool pularLinha = false)
        {
            var retorno = string.Empty;
            if (!string.IsNullOrEmpty(texto))
            {
                // Example at 42 columns: a 50-character line gives a 42-character slice plus an
                // 8-character slice padded to 42, for 84 characters in all. Slices cut at fixed
                // positions, so a word can be split across rows.
                for (int i = 0; i < texto.Length; i += _qtdColunas)
                {
                    var pedaco = texto.Substring(i, Math.Min(_qtdColunas, texto.Length - i)).Trim();
                    retorno += pedaco.Length < _qtdColunas ? PreencherEspaco(pedaco, Orientacao.DIREITA) : pedaco;
                }
            }
            // Optional trailing blank row after the wrapped text.
            if (pularLinha)
                retorno += PularLinha();
            return retorno;
        }

        /// <summary>
        /// Returns blank space as wide as the given share of the row. Callers use it in place of a
        /// missing product chunk so that a value or quantity on the same row stays in its column.
        /// At 75% of 32 it is 24 spaces. A share that rounds to 0 still returns the single space
        /// itself.
        /// </summary>
        private string AplicarEspacamentoVazio(int percentual)
        {
            return " ".PadLeft((percentual * _qtdColunas) / 100);
        }

        /// <summary>
        /// Pads text to one full row, or to the next whole number of rows when the text is longer.
        /// The overflow padding is always added on the right, whatever orientacao says.
        /// </summary>
        private string PreencherEspaco(string texto, Orientacao orientacao = Orientacao.DIREITA)
        {
            var retorno = orientacao.Equals(Orientacao.DIREITA) ? texto.PadRight(_qtdColunas, ' ') : texto.PadLeft(_qtdColunas, ' ');
            if (retorno.Length > _qtdColunas)
            {
                // For example, with 32 columns and a length of 40, the remainder is 8, so 24 spaces
                // are appended, which brings the length to 64.
                var repasse = retorno.Length % _qtdColunas;
                // A length already at an exact multiple, for example 64 at 32 columns, has
                // remainder 0 and is left untouched.
                if (repasse > 0)
                    retorno = retorno.PadRight(retorno.Length + _qtdColunas - repasse, ' ');
            }
            return retorno;
        }

        /// <summary>
        /// A blank row: the empty string padded to _qtdColunas spaces.
        /// </summary>
        private string PularLinha()
        {
            return PreencherEspaco(string.Empty);
        }

        /// <summary>
        /// Returns the largest of the given counts, starting from 0, so an empty list or
        /// all-negative input gives 0. Callers use it to know how many rows a product cell and its
        /// paired value cell need.
        /// </summary>
        private int DefinirMaiorNumero(params int[] list)
        {
            int maior = 0;
            for (int i = 0; i < list.Length; i++)
                maior = Math.Max(list[i], maior);
            return maior;
        }

        #endregion

        #region [ Métodos de Formatação ]

        /// <summary>
        /// Chooses a text template from the requested family and config.ModeloImpressao, then
        /// returns that template's string. config is read before any null check, so it must not be
        /// null. The column width comes from the constructor, not from config.
        /// </summary>
        public string ObterStringParaImpressao(PedidoViewModel pedido, ConfigSistemaLocalViewModel config, ModeloDeImpressao modeloImpressao = ModeloDeImpressao.BALCAO)
        {
            string retorno = null;
            switch (modeloImpressao)
            {
                case ModeloDeImpressao.COZINHA:
                    // Kitchen tickets merge items by product only for codes 13 and 15. Every other
                    // code lists order rows one by one.
                    retorno = FormatarModeloCozinha(pedido, config.ModeloImpressao == 13 || config.ModeloImpressao == 15);
                    break;
                case ModeloDeImpressao.BALCAO:
                        // Counter codes: 12, 14 and 16 list items one by one, and 13, 15 and 17
                        // merge them by product. Code 18 uses FormatarModeloBalcaoTextOnly and
                        // code 21 uses FormatarModelo5BalcaoRV1.
                        switch (config.ModeloImpressao)
                        {
                            case 12:
                            case 14:
                            case 16:
                                retorno = FormatarModeloBalcaoRV1(pedido, config, false);
                                break;
                            case 13:
                            case 15:
                            case 17:
                                retorno = FormatarModeloBalcaoRV1(pedido, config, true);
                                break;
                            case 18:
                                retorno = FormatarModeloBalcaoTextOnly(pedido, config);
                                break;
                            case 21:
                                retorno = FormatarModelo5BalcaoRV1(pedido, config);
                                break;
                            // Any other code uses the counter layout with agruparItens left at its
                            // false default.
                            default:
                                retorno = FormatarModeloBalcaoRV1(pedido, config);
                                break;
                        }
                    break;
            }
            // Still null when modeloImpressao is neither defined enum value, for example an
            // integer 3 cast to the enum.
            return retorno;
        }

        /// <summary>
        /// Builds the kitchen text ticket. It writes a centered title, the order number, date and
        /// delivery forecast, then an item table with a quantity column, each item's ingredient
        /// changes and note, and finally the customer name. Prices and addresses are not printed. A
        /// null pedido skips every append and returns the buffer as it stands.
        /// </summary>
        private string FormatarModeloCozinha(PedidoViewModel pedido, bool agruparItens)
        {
            if (pedido != null)
            {
                // Column shares of the item table. At 32 columns the product gets 24 characters
                // and the quantity 7, leaving one column that PreencherEspaco fills. At 42 columns
                // the shares are 31 and 10.
                int percentualProduto = 75;
                int percentualQtd = 24;

                // Must run before any append, since _sb still holds the previous ticket until it
                // is cleared.
                InstanciarStringBuilder();
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("IMPRESSÃO INTERNA - COZINHA"));
                _sb.Append(ObterTracejado());
                // "D6" zero-pads the number to at least six digits, so 42 prints as "000042".
                _sb.Append(PreencherEspaco("PEDIDO: " + pedido.IdPedido.ToString("D6"), Orientacao.DIREITA));
                _sb.Append(PreencherEspaco("DATA: " + pedido.DataPedido.ToString(), Orientacao.DIREITA));
                // A scheduled order prints its scheduled date and HoraAgendamentoPedido. Otherwise
                // the free Previsao text is printed. Either line spills into more rows when longer
                // than one row.
                if(pedido.DataAgendamentoPedido.HasValue)
                    _sb.Append(PreencherEspaco("Previsão: entregar pedido em "+ pedido.DataAgendamentoPedido.Value.ToShortDateString() + " entre " + pedido.HoraAgendamentoPedido, Orientacao.DIREITA));
                else
                    _sb.Append(PreencherEspaco("Previsão: entregar até " + pedido.Previsao, Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("DETALHES DO PEDIDO"));
                _sb.Append(ObterTracejado());
                // Heading row built with the same shares as the item rows, so the headings line
                // up. At 32 columns "DESCRICAO" fills 24 characters and "QTD" is right-aligned in
                // 7.
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("DESCRICAO", percentualProduto) + DefinirTamanhoEsquerda("QTD", percentualQtd), Orientacao.DIREITA));
                _sb.Append(PularLinha());
                if (agruparItens)
                {
                    // Rows with the same IdProduto form one group. The product name, ingredient
                    // lists and note come from the group's first row, while quantities are summed
                    // over the group.
                    var itens = pedido.ItensPedidoViewModel.GroupBy(x => x.IdProduto);
                    foreach (var item in itens)
                    {
                        var produtos = FormatarTexto(item.First().NomeProduto.Replace("<br>", " "), percentualProduto);
                        // When the summed QtdeDeSabores is 0, the quantity text is the summed
                        // Qtde, so rows with Qtde 1 and 2 give "3". Otherwise it is that sum
                        // followed by "sabor" or "sabores". The text is chunked right-aligned
                        // within the quantity share, so "2 sabores" at 7 columns wraps into "2
                        // sabor" and a right-aligned "es".
                        var qtdes = FormatarTexto(item.Sum(x => x.QtdeDeSabores) == 0 ? item.Sum(x => x.Qtde).ToString() : $"{item.Sum(x => x.QtdeDeSabores)} {(item.Sum(x => x.QtdeDeSabores) > 1 ? "sabores" : "sabor")}", percentualQtd, Orientacao.ESQUERDA);
                        // Rows needed for this item: the longer of the two chunk lists.
                        int maior = DefinirMaiorNumero(produtos.Count(), qtdes.Count());
                        var linha = string.Empty;
                        // Each printed row pairs the i-th product chunk with the i-th quantity
                        // chunk. When products run out first, blank space of the product width
                        // keeps the quantity in its column. When quantities run out, the row
                        // simply ends and PreencherEspaco pads it.
                        for (int i = 0; i < maior; i++)
                        {
                            if (i < produtos.Count())
                                linha += produtos.ElementAt(i);
                            else
                                linha += AplicarEspacamentoVazio(percentualProduto);
                            if (i < qtdes.Count())
                                linha += DefinirTamanhoDireita(qtdes.ElementAt(i), percentualQtd);
                            _sb.Append(PreencherEspaco(linha));
                            linha = string.Empty;
                        }
                        // Ingredient blocks print in the order added, removed, unique.
                        // FirstOrDefault cannot return null here because GroupBy never produces an
                        // empty group.
                        if (!string.IsNullOrEmpty(item.FirstOrDefault().ListIngredientesAdicionais))
                        {
                            // Without a "@@" marker in the list, a heading row is printed first.
                            // With markers, each "@@" becomes an inline label instead and no
                            // heading is added. FormatarTextoIngrediente then breaks the list into
                            // rows at each "<br>".
                            if (!item.FirstOrDefault().ListIngredientesAdicionais.Contains("@@"))
                                _sb.Append(FormatarTexto("#ADICIONAL"));
                            _sb.Append(FormatarTextoIngrediente(item.FirstOrDefault().ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ")));
                        }
                        if (!string.IsNullOrEmpty(item.FirstOrDefault().ListIngredientesRetirados))
                        {
                            if (!item.FirstOrDefault().ListIngredientesRetirados.Contains("@@"))
                                _sb.Append(FormatarTexto("#RETIRADOS"));
                            _sb.Append(FormatarTextoIngrediente(item.FirstOrDefault().ListIngredientesRetirados.Replace("@@", "#RETIRADO: ")));
                        }
                        if (!string.IsNullOrEmpty(item.FirstOrDefault().ListIngredientesUnicos))
                        {
                            if (!item.FirstOrDefault().ListIngredientesUnicos.Contains("@@"))
                                _sb.Append(FormatarTexto("#INGREDIENTE UNICO"));
                            _sb.Append(FormatarTextoIngrediente(item.FirstOrDefault().ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ")));
                        }
                        // The note is upper-cased, wrapped over as many rows as needed, and framed
                        // by a blank row before and after.
                        if (!string.IsNullOrEmpty(item.FirstOrDefault().Obs))
                        {
                            _sb.Append(PularLinha());
                            _sb.Append(FormatarTexto("#OBS: " + item.FirstOrDefault().Obs.ToUpper()));
                            _sb.Append(PularLinha());
                        }
                    }
                }
                else
                {
                    // The ungrouped branch prints each order row with its own Qtde or
                    // QtdeDeSabores, using the same table logic as the grouped branch.
                    foreach (var item in pedido.ItensPedidoViewModel)
                    {
                        var produtos = FormatarTexto(item.NomeProduto.Replace("<br>", " "), percentualProduto);
                        var qtdes = FormatarTexto(item.QtdeDeSabores == 0 ? item.Qtde.ToString() : $"{item.QtdeDeSabores} {(item.QtdeDeSabores > 1 ? "sabores" : "sabor")}", percentualQtd, Orientacao.ESQUERDA);
                        int maior = DefinirMaiorNumero(produtos.Count(), qtdes.Count());
                        var linha = string.Empty;
                        for (int i = 0; i < maior; i++)
                        {
                            if (i < produtos.Count())
                                linha += produtos.ElementAt(i);
                            else
                                linha += AplicarEspacamentoVazio(percentualProduto);
                            if (i < qtdes.Count())
                                linha += DefinirTamanhoDireita(qtdes.ElementAt(i), percentualQtd);
                            _sb.Append(PreencherEspaco(linha));
                            linha = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                        {
                            if (!item.ListIngredientesAdicionais.Contains("@@"))
                                _sb.Append(FormatarTexto("#ADICIONAL"));
                            _sb.Append(FormatarTextoIngrediente(item.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ")));
                        }
                        if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                        {
                            if (!item.ListIngredientesRetirados.Contains("@@"))
                                _sb.Append(FormatarTexto("#RETIRADOS"));
                            _sb.Append(FormatarTextoIngrediente(item.ListIngredientesRetirados.Replace("@@", "#RETIRADO: ")));
                        }
                        if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                        {
                            if (!item.ListIngredientesUnicos.Contains("@@"))
                                _sb.Append(FormatarTexto("#INGREDIENTE UNICO"));
                            _sb.Append(FormatarTextoIngrediente(item.ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ")));
                        }
                        if (!string.IsNullOrEmpty(item.Obs))
                        {
                            _sb.Append(PularLinha());
                            _sb.Append(FormatarTexto("#OBS: " + item.Obs.ToUpper()));
                            _sb.Append(PularLinha());
                        }
                    }
                }
                // Footer with the upper-cased customer name. A null name prints only the label,
                // because ?. yields null and string concatenation treats null as empty.
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco("CLIENTE: " + pedido.NomeCliente?.ToUpper(), Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
            }
            // The whole ticket as one string of back-to-back fixed-width rows.
            return _sb.ToString();
        }

        /// <summary>
        /// Builds the counter text ticket. It writes optional note lines, the order header and
        /// forecast, a table of "quantity::product" with the item total, a payment block, the
        /// pickup or delivery block, device info and closing banners. Items are listed one by one
        /// or, with agruparItens, merged per IdProduto. This template prints no ingredient changes
        /// or notes. When pedido or configuracao is null nothing is written, and the result is the
        /// buffer's existing text, or null if no template has created the buffer yet.
        /// </summary>
        private string FormatarModeloBalcaoRV1(PedidoViewModel pedido, ConfigSistemaLocalViewModel configuracao, bool agruparItens = false)
        {
            if (pedido != null && configuracao != null)
            {
                int percentualProduto = 75;
                int percentualTotal = 25;

                InstanciarStringBuilder();

                #region [ LINHAS CUSTOMIZAVEIS]

                // Up to four configured note lines, each wrapped to full rows. Empty ones are
                // skipped and leave no blank row.
                if (!string.IsNullOrEmpty(configuracao.LinhaNota1))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota1));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota2))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota2));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota3))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota3));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota4))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota4));
                #endregion
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco("PEDIDO: " + pedido.IdPedido.ToString("D6"), Orientacao.DIREITA));
                _sb.Append(PreencherEspaco("DATA: " + pedido.DataPedido.ToString(), Orientacao.DIREITA));
                // The customer line goes through FormatarTexto, so a long name is cut into
                // row-sized slices, each trimmed and padded.
                _sb.Append(FormatarTexto("CLIENTE: " + pedido.NomeCliente?.ToUpper()));
                if (pedido.DataAgendamentoPedido.HasValue)
                    _sb.Append(PreencherEspaco("Previsão: entregar pedido em " + pedido.DataAgendamentoPedido.Value.ToShortDateString() + " entre " + pedido.HoraAgendamentoPedido, Orientacao.DIREITA));
                else
                    _sb.Append(PreencherEspaco("Previsão: entregar até " + pedido.Previsao, Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("DETALHES DO PEDIDO"));
                _sb.Append(ObterTracejado());
                // At 32 columns "DESCRICAO" takes 24 characters and "TOTAL" is right-aligned in 8,
                // exactly one row. At 42 columns, 31 plus 10 leaves one column for PreencherEspaco
                // to fill.
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("DESCRICAO", percentualProduto) + DefinirTamanhoEsquerda("TOTAL", percentualTotal), Orientacao.DIREITA));
                _sb.Append(PularLinha());
                if (agruparItens)
                {
                    var itens = pedido.ItensPedidoViewModel.GroupBy(x => x.IdProduto);
                    foreach (var item in itens)
                    {
                        // The product cell text is "Qtde::Name", for example "3::PIZZA GRANDE" for
                        // a group whose Qtde values add up to 3. Both "<br>" and newline
                        // characters become spaces, so no line break lands inside a fixed-width
                        // row.
                        var produtos = FormatarTexto($"{item.Sum(x => x.Qtde)}::{item.First().NomeProduto.Replace("<br>", " ").Replace("\n", " ")}", percentualProduto);
                        // The group's summed ValorItem, converted with ToString and right-aligned
                        // within 25% of the row, which is 8 characters at 32 columns. A longer
                        // amount wraps onto a second row.
                        var valores = FormatarTexto(item.Sum(x => x.ValorItem).ToString(), percentualTotal, Orientacao.ESQUERDA);
                        int maior = DefinirMaiorNumero(produtos.Count(), valores.Count());
                        var linha = string.Empty;
                        for (int i = 0; i < maior; i++)
                        {
                            if (i < produtos.Count())
                                linha += produtos.ElementAt(i);
                            else
                                linha += AplicarEspacamentoVazio(percentualProduto);
                            // The value chunk already arrives padded to this width, so this pad
                            // leaves it unchanged.
                            if (i < valores.Count())
                                linha += DefinirTamanhoDireita(valores.ElementAt(i), percentualTotal);
                            _sb.Append(PreencherEspaco(linha));
                            linha = string.Empty;
                        }
                    }
                }
                else
                {
                    foreach (var item in pedido.ItensPedidoViewModel)
                    {
                        // Ungrouped rows use each item's own Qtde and ValorItem.
                        var produtos = FormatarTexto($"{item.Qtde}::{item.NomeProduto.Replace("<br>", " ").Replace("\n", " ")}", percentualProduto);
                        var valores = FormatarTexto(item.ValorItem.ToString(), percentualTotal, Orientacao.ESQUERDA);
                        int maior = DefinirMaiorNumero(produtos.Count(), valores.Count());
                        var linha = string.Empty;
                        for (int i = 0; i < maior; i++)
                        {
                            if (i < produtos.Count())
                                linha += produtos.ElementAt(i);
                            else
                                linha += AplicarEspacamentoVazio(percentualProduto);
                            // As in the grouped branch, the chunk already has this width, so the
                            // result is the same whichever side is padded.
                            if (i < valores.Count())
                                linha += DefinirTamanhoEsquerda(valores.ElementAt(i), percentualTotal);
                            _sb.Append(PreencherEspaco(linha));
                            linha = string.Empty;
                        }
                    }
                }
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("PAGAMENTO"));
                _sb.Append(ObterTracejado());
                // Payment rows split the line in half: the label is left-aligned in 50% and the
                // amount right-aligned in the other 50%. At 32 columns "VALOR ITENS:" fills 16
                // characters and the amount sits at the right edge of the remaining 16.
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR ITENS:", 50) + DefinirTamanhoEsquerda(pedido.ValorItensPedido.ToString(), 50), Orientacao.DIREITA));
                // Discount and prepaid rows appear only for amounts above zero. The delivery fee
                // row always prints, even at zero.
                if (pedido.Desconto > 0)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("DESCONTO:", 50) + DefinirTamanhoEsquerda(pedido.Desconto.ToString(), 50), Orientacao.DIREITA));
                if (pedido.ValorPrePago > 0)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR PRÉ PRAGO:", 50) + DefinirTamanhoEsquerda(pedido.ValorPrePago.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TAXA ENTREGA:", 50) + DefinirTamanhoEsquerda(pedido.TaxaEntrega.ToString(), 50), Orientacao.DIREITA));
                // Change rows print whenever the value is not null, including a value of zero.
                if (pedido.Troco != null)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TROCO P/:", 50) + DefinirTamanhoEsquerda(pedido.Troco.ToString(), 50), Orientacao.DIREITA));
                if (pedido.ValorTrocoPedido != null)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR DO TROCO:", 50) + DefinirTamanhoEsquerda(pedido.ValorTrocoPedido.ToString(), 50), Orientacao.DIREITA));
                // The payment method is wrapped to full rows, so a long method name continues on
                // the next row.
                _sb.Append(FormatarTexto("PAGAR COM: " + pedido.NomeFormaPagamento));
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TOTAL DO PEDIDO:", 50) + DefinirTamanhoEsquerda(pedido.ValorTotalPedido.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("ENDERECO DE ENTREGA"));
                _sb.Append(ObterTracejado());
                // Pickup orders show only a pickup notice and the phone. Delivery orders list
                // name, street, district, phone, number, reference, complement and city, each on
                // its own wrapped row even when the value is empty.
                if (pedido.RetirarPedido)
                {
                    _sb.Append(FormatarTexto("CLIENTE VAI RETIRAR NO RESTAURANTE"));
                    _sb.Append(FormatarTexto("TELEFONE: " + pedido.Telefone));
                }
                else
                {
                    _sb.Append(FormatarTexto("CLIENTE: " + pedido.NomeCliente));
                    _sb.Append(FormatarTexto("RUA: " + pedido.Rua));
                    _sb.Append(FormatarTexto("BAIRRO: " + pedido.Bairro));
                    _sb.Append(FormatarTexto("TELEFONE: " + pedido.Telefone));
                    _sb.Append(FormatarTexto("NUMERO: " + pedido.Numero));
                    _sb.Append(FormatarTexto("REF.: " + pedido.PontoDeReferencia));
                    _sb.Append(FormatarTexto("COMPL.: " + pedido.Complemento));
                    _sb.Append(FormatarTexto("CIDADE: " + pedido.Cidade));
                }
                // The CEP row prints for both pickup and delivery, but only when the value is not
                // empty.
                if (!string.IsNullOrEmpty(pedido.Cep))
                    _sb.Append(FormatarTexto("CEP: " + pedido.Cep));
                _sb.Append(PularLinha());
                // A null or empty InfoDispositivo produces one blank row.
                _sb.Append(CentralizarTexto(pedido.InfoDispositivo));
                // Pickup orders also get a framed banner after the device line.
                if (pedido.RetirarPedido)
                {
                    _sb.Append(ObterTracejado());
                    _sb.Append(CentralizarTexto("RETIRAR PEDIDO"));
                    _sb.Append(ObterTracejado());
                }
                // NomeFormaPagamento is upper-cased before the check, so the match ignores case
                // and "Cartão online" matches too. The property must not be null at this point.
                if (pedido.NomeFormaPagamento.ToUpper().Contains("ONLINE"))
                {
                    _sb.Append(CentralizarTexto("PAGO ONLINE - NÃO RECEBER DO CLIENTE"));
                    _sb.Append(ObterTracejado());

                }
            }
            // Uses ?. so that when no template has ever created the buffer, the method returns
            // null instead of throwing.
            return _sb?.ToString();
        }

        /// <summary>
        /// Counter text ticket used for code 21. It matches the ungrouped FormatarModeloBalcaoRV1,
        /// except that each item row is followed by its ingredient changes and note, and every item
        /// ends with a blank row.
        /// </summary>
        private string FormatarModelo5BalcaoRV1(PedidoViewModel pedido, ConfigSistemaLocalViewModel configuracao)
        {
            if (pedido != null && configuracao != null)
            {
                int percentualProduto = 75;
                int percentualTotal = 25;

                InstanciarStringBuilder();

                #region [ Cabeçalho ]

                if (!string.IsNullOrEmpty(configuracao.LinhaNota1))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota1));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota2))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota2));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota3))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota3));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota4))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota4));
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco("PEDIDO: " + pedido.IdPedido.ToString("D6"), Orientacao.DIREITA));
                _sb.Append(PreencherEspaco("DATA: " + pedido.DataPedido.ToString(), Orientacao.DIREITA));
                _sb.Append(FormatarTexto("CLIENTE: " + pedido.NomeCliente?.ToUpper()));
                if (pedido.DataAgendamentoPedido.HasValue)
                    _sb.Append(PreencherEspaco("Previsão: entregar pedido em " + pedido.DataAgendamentoPedido.Value.ToShortDateString() + " entre " + pedido.HoraAgendamentoPedido, Orientacao.DIREITA));
                else
                    _sb.Append(PreencherEspaco("Previsão: entregar até " + pedido.Previsao, Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("DETALHES DO PEDIDO"));
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("DESCRICAO", percentualProduto) + DefinirTamanhoEsquerda("TOTAL", percentualTotal), Orientacao.DIREITA));
                _sb.Append(PularLinha());

                #endregion

                // Items are never merged in this template. Each order row keeps its own Qtde and
                // ValorItem.
                foreach (var item in pedido.ItensPedidoViewModel)
                {
                    var produtos = FormatarTexto($"{item.Qtde}::{item.NomeProduto.Replace("<br>", " ").Replace("\n", " ")}", percentualProduto);
                    var valores = FormatarTexto(item.ValorItem.ToString(), percentualTotal, Orientacao.ESQUERDA);
                    int maior = DefinirMaiorNumero(produtos.Count(), valores.Count());
                    var linha = string.Empty;
                    for (int i = 0; i < maior; i++)
                    {
                        if (i < produtos.Count())
                            linha += produtos.ElementAt(i);
                        else
                            linha += AplicarEspacamentoVazio(percentualProduto);
                        if (i < valores.Count())
                            linha += DefinirTamanhoEsquerda(valores.ElementAt(i), percentualTotal);
                        _sb.Append(PreencherEspaco(linha));
                        linha = string.Empty;
                    }
                    // Same block order and "@@" handling as the kitchen ticket: added, removed,
                    // then unique ingredients.
                    if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                    {
                        if (!item.ListIngredientesAdicionais.Contains("@@"))
                            _sb.Append(FormatarTexto("#ADICIONAL"));
                        _sb.Append(FormatarTextoIngrediente(item.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ")));
                    }
                    if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                    {
                        if (!item.ListIngredientesRetirados.Contains("@@"))
                            _sb.Append(FormatarTexto("#RETIRADOS"));
                        _sb.Append(FormatarTextoIngrediente(item.ListIngredientesRetirados.Replace("@@", "#RETIRADO: ")));
                    }
                    if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                    {
                        if (!item.ListIngredientesUnicos.Contains("@@"))
                            _sb.Append(FormatarTexto("#INGREDIENTE UNICO"));
                        _sb.Append(FormatarTextoIngrediente(item.ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ")));
                    }
                    // Here the note gets a blank row only before it. The blank row after comes
                    // from the per-item separator below.
                    if (!string.IsNullOrEmpty(item.Obs))
                    {
                        _sb.Append(PularLinha());
                        _sb.Append(FormatarTexto("#OBS: " + item.Obs.ToUpper()));
                    }
                    // Appended for every item, with or without a note, so consecutive items are
                    // separated by one blank row.
                    _sb.Append(PularLinha());
                }
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("PAGAMENTO"));
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR ITENS:", 50) + DefinirTamanhoEsquerda(pedido.ValorItensPedido.ToString(), 50), Orientacao.DIREITA));
                if (pedido.Desconto > 0)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("DESCONTO:", 50) + DefinirTamanhoEsquerda(pedido.Desconto.ToString(), 50), Orientacao.DIREITA));
                if (pedido.ValorPrePago > 0)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR PRÉ PRAGO:", 50) + DefinirTamanhoEsquerda(pedido.ValorPrePago.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TAXA ENTREGA:", 50) + DefinirTamanhoEsquerda(pedido.TaxaEntrega.ToString(), 50), Orientacao.DIREITA));
                if (pedido.Troco != null)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TROCO P/:", 50) + DefinirTamanhoEsquerda(pedido.Troco.ToString(), 50), Orientacao.DIREITA));
                if (pedido.ValorTrocoPedido != null)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR DO TROCO:", 50) + DefinirTamanhoEsquerda(pedido.ValorTrocoPedido.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(FormatarTexto("PAGAR COM: " + pedido.NomeFormaPagamento));
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TOTAL DO PEDIDO:", 50) + DefinirTamanhoEsquerda(pedido.ValorTotalPedido.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("ENDERECO DE ENTREGA"));
                _sb.Append(ObterTracejado());
                if (pedido.RetirarPedido)
                {
                    _sb.Append(FormatarTexto("CLIENTE VAI RETIRAR NO RESTAURANTE"));
                    _sb.Append(FormatarTexto("TELEFONE: " + pedido.Telefone));
                }
                else
                {
                    _sb.Append(FormatarTexto("CLIENTE: " + pedido.NomeCliente));
                    _sb.Append(FormatarTexto("RUA: " + pedido.Rua));
                    _sb.Append(FormatarTexto("BAIRRO: " + pedido.Bairro));
                    _sb.Append(FormatarTexto("TELEFONE: " + pedido.Telefone));
                    _sb.Append(FormatarTexto("NUMERO: " + pedido.Numero));
                    _sb.Append(FormatarTexto("REF.: " + pedido.PontoDeReferencia));
                    _sb.Append(FormatarTexto("COMPL.: " + pedido.Complemento));
                    _sb.Append(FormatarTexto("CIDADE: " + pedido.Cidade));
                }
                if (!string.IsNullOrEmpty(pedido.Cep))
                    _sb.Append(FormatarTexto("CEP: " + pedido.Cep));
                _sb.Append(PularLinha());
                _sb.Append(CentralizarTexto(pedido.InfoDispositivo));
                if (pedido.RetirarPedido)
                {
                    _sb.Append(ObterTracejado());
                    _sb.Append(CentralizarTexto("RETIRAR PEDIDO"));
                    _sb.Append(ObterTracejado());
                }
                if (pedido.NomeFormaPagamento.ToUpper().Contains("ONLINE"))
                {
                    _sb.Append(CentralizarTexto("PAGO ONLINE - NÃO RECEBER DO CLIENTE"));
                    _sb.Append(ObterTracejado());

                }
            }
            return _sb?.ToString();
        }

        /// <summary>
        /// Counter text ticket used for code 18. It has the same sections as
        /// FormatarModelo5BalcaoRV1, with ingredient changes and notes per item, but blank rows
        /// appear only around notes, not after every item.
        /// </summary>
        private string FormatarModeloBalcaoTextOnly(PedidoViewModel pedido, ConfigSistemaLocalViewModel configuracao)
        {
            if (pedido != null && configuracao != null)
            {
                int percentualProduto = 75;
                int percentualTotal = 25;

                InstanciarStringBuilder();

                #region [ Cabeçalho ]

                if (!string.IsNullOrEmpty(configuracao.LinhaNota1))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota1));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota2))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota2));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota3))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota3));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota4))
                    _sb.Append(FormatarTexto(configuracao.LinhaNota4));
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco("PEDIDO: " + pedido.IdPedido.ToString("D6"), Orientacao.DIREITA));
                _sb.Append(PreencherEspaco("DATA: " + pedido.DataPedido.ToString(), Orientacao.DIREITA));
                _sb.Append(FormatarTexto("CLIENTE: " + pedido.NomeCliente?.ToUpper()));
                if (pedido.DataAgendamentoPedido.HasValue)
                    _sb.Append(PreencherEspaco("Previsão: entregar pedido em " + pedido.DataAgendamentoPedido.Value.ToShortDateString() + " entre " + pedido.HoraAgendamentoPedido, Orientacao.DIREITA));
                else
                    _sb.Append(PreencherEspaco("Previsão: entregar até " + pedido.Previsao, Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("DETALHES DO PEDIDO"));
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("DESCRICAO", percentualProduto) + DefinirTamanhoEsquerda("TOTAL", percentualTotal), Orientacao.DIREITA));
                _sb.Append(PularLinha());

                #endregion

                foreach (var item in pedido.ItensPedidoViewModel)
                {
                    // Only "<br>" is replaced in the name here, so a newline character inside
                    // NomeProduto stays in the chunk text.
                    var produtos = FormatarTexto($"{item.Qtde}::{item.NomeProduto.Replace("<br>", " ")}", percentualProduto);
                    var valores = FormatarTexto(item.ValorItem.ToString(), percentualTotal, Orientacao.ESQUERDA);
                    int maior = DefinirMaiorNumero(produtos.Count(), valores.Count());
                    var linha = string.Empty;
                    for (int i = 0; i < maior; i++)
                    {
                        if (i < produtos.Count())
                            linha += produtos.ElementAt(i);
                        else
                            linha += AplicarEspacamentoVazio(percentualProduto);
                        // Gives the same result as the left pad used by the other counter
                        // templates, since the value chunk is already padded to this width.
                        if (i < valores.Count())
                            linha += DefinirTamanhoDireita(valores.ElementAt(i), percentualTotal);
                        _sb.Append(PreencherEspaco(linha));
                        linha = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                    {
                        if (!item.ListIngredientesAdicionais.Contains("@@"))
                            _sb.Append(FormatarTexto("#ADICIONAL"));
                        _sb.Append(FormatarTextoIngrediente(item.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ")));
                    }
                    if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                    {
                        if (!item.ListIngredientesRetirados.Contains("@@"))
                            _sb.Append(FormatarTexto("#RETIRADOS"));
                        _sb.Append(FormatarTextoIngrediente(item.ListIngredientesRetirados.Replace("@@", "#RETIRADO: ")));
                    }
                    if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                    {
                        if (!item.ListIngredientesUnicos.Contains("@@"))
                            _sb.Append(FormatarTexto("#INGREDIENTE UNICO"));
                        _sb.Append(FormatarTextoIngrediente(item.ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ")));
                    }
                    // The note is framed by a blank row before and after. Items without a note
                    // follow each other with no gap.
                    if (!string.IsNullOrEmpty(item.Obs))
                    {
                        _sb.Append(PularLinha());
                        _sb.Append(FormatarTexto("#OBS: " + item.Obs.ToUpper()));
                        _sb.Append(PularLinha());
                    }
                }
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("PAGAMENTO"));
                _sb.Append(ObterTracejado());
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR ITENS:", 50) + DefinirTamanhoEsquerda(pedido.ValorItensPedido.ToString(), 50), Orientacao.DIREITA));
                if (pedido.Desconto > 0)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("DESCONTO:", 50) + DefinirTamanhoEsquerda(pedido.Desconto.ToString(), 50), Orientacao.DIREITA));
                if (pedido.ValorPrePago > 0)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR PRÉ PRAGO:", 50) + DefinirTamanhoEsquerda(pedido.ValorPrePago.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TAXA ENTREGA:", 50) + DefinirTamanhoEsquerda(pedido.TaxaEntrega.ToString(), 50), Orientacao.DIREITA));
                if (pedido.Troco != null)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TROCO P/:", 50) + DefinirTamanhoEsquerda(pedido.Troco.ToString(), 50), Orientacao.DIREITA));
                if (pedido.ValorTrocoPedido != null)
                    _sb.Append(PreencherEspaco(DefinirTamanhoDireita("VALOR DO TROCO:", 50) + DefinirTamanhoEsquerda(pedido.ValorTrocoPedido.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(FormatarTexto("PAGAR COM: " + pedido.NomeFormaPagamento));
                _sb.Append(PreencherEspaco(DefinirTamanhoDireita("TOTAL DO PEDIDO:", 50) + DefinirTamanhoEsquerda(pedido.ValorTotalPedido.ToString(), 50), Orientacao.DIREITA));
                _sb.Append(ObterTracejado());
                _sb.Append(CentralizarTexto("ENDERECO DE ENTREGA"));
                _sb.Append(ObterTracejado());
                if (pedido.RetirarPedido)
                {
                    _sb.Append(FormatarTexto("CLIENTE VAI RETIRAR NO RESTAURANTE"));
                    _sb.Append(FormatarTexto("TELEFONE: " + pedido.Telefone));
                }
                else
                {
                    _sb.Append(FormatarTexto("CLIENTE: " + pedido.NomeCliente));
                    _sb.Append(FormatarTexto("RUA: " + pedido.Rua));
                    _sb.Append(FormatarTexto("BAIRRO: " + pedido.Bairro));
                    _sb.Append(FormatarTexto("TELEFONE: " + pedido.Telefone));
                    _sb.Append(FormatarTexto("NUMERO: " + pedido.Numero));
                    _sb.Append(FormatarTexto("REF.: " + pedido.PontoDeReferencia));
                    _sb.Append(FormatarTexto("COMPL.: " + pedido.Complemento));
                    _sb.Append(FormatarTexto("CIDADE: " + pedido.Cidade));
                }
                if (!string.IsNullOrEmpty(pedido.Cep))
                    _sb.Append(FormatarTexto("CEP: " + pedido.Cep));
                _sb.Append(PularLinha());
                _sb.Append(CentralizarTexto(pedido.InfoDispositivo));
                if (pedido.RetirarPedido)
                {
                    _sb.Append(ObterTracejado());
                    _sb.Append(CentralizarTexto("RETIRAR PEDIDO"));
                    _sb.Append(ObterTracejado());
                }
                if (pedido.NomeFormaPagamento.ToUpper().Contains("ONLINE"))
                {
                    _sb.Append(CentralizarTexto("PAGO ONLINE - NÃO RECEBER DO CLIENTE"));
                    _sb.Append(ObterTracejado());

                }
            }
            return _sb?.ToString();
        }

        /// <summary>
        /// Builds the kitchen ticket as LinhaImpressao entries instead of padded text. Each entry
        /// carries its own bold flag, font size and, for headings, centered alignment, and no
        /// column width, wrapping or padding applies. configuracao is read before pedido is
        /// checked, so it must be non-null. A null pedido gives an empty list.
        /// </summary>
        public List<LinhaImpressao> FormatarModeloCozinhaLinhaLinha(PedidoViewModel pedido, ConfigSistemaLocalViewModel configuracao, bool desagruparItens)
        {
            int fontSize = configuracao.TamanhoFontPrint;
            bool negrito = configuracao.Negrito;
            List<LinhaImpressao> linhas = new List<LinhaImpressao>();
            if (pedido != null)
            {

                // Centered headings replace the dashed separators of the text ticket.
                linhas.Add(new LinhaImpressao("IMPRESSÃO INTERNA - COZINHA", negrito, fontSize, new StringFormat { Alignment = StringAlignment.Center }));

                linhas.Add(new LinhaImpressao("PEDIDO: " + pedido.IdPedido.ToString("D6"), negrito, fontSize));
                linhas.Add(new LinhaImpressao("DATA: " + pedido.DataPedido.ToString(), negrito, fontSize));
                if (pedido.DataAgendamentoPedido.HasValue)
                    linhas.Add(new LinhaImpressao("Previsão: entregar pedido em " + pedido.DataAgendamentoPedido.Value.ToShortDateString() + " entre " + pedido.HoraAgendamentoPedido, negrito, fontSize));
                else
                    linhas.Add(new LinhaImpressao("Previsão: entregar até " + pedido.Previsao, negrito, fontSize));
                linhas.Add(new LinhaImpressao("DETALHES DO PEDIDO", negrito, fontSize, new StringFormat { Alignment = StringAlignment.Center }));

                // With desagruparItens each unit prints separately: an item with Qtde 3 produces
                // three "1 :: ..." entries, each followed by its own ingredient and note entries.
                // A Qtde of 0 or less prints nothing for that item.
                if (desagruparItens)
                {
                    foreach (var item in pedido.ItensPedidoViewModel)
                    {
                        for (int i = 0; i < item.Qtde; i++)
                        {
                            // Per-unit entries show item.Valor, while the grouped entries below
                            // show item.ValorItem.
                            LinhaImpressao linhaItem = new LinhaImpressao($"1 :: {item.NomeProduto.Replace("<br>", " ")} R$ {item.Valor}");
                            linhaItem.Negrito = true;
                            // Item entries are always bold. When the configuration asks for bold
                            // they are also 10% larger, so a font size of 10 becomes 11.
                            linhaItem.TamanhoFonte = negrito ? fontSize * 1.1 : fontSize;
                            linhas.Add(linhaItem);

                            // In these lists the ingredient order is unique, added, removed,
                            // unlike the text templates, which print added, removed, unique.
                            if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                            {
                                if (!item.ListIngredientesUnicos.Contains("@@"))
                                {
                                    LinhaImpressao subItem = new LinhaImpressao("#INGREDIENTE UNICO");
                                    subItem.Negrito = negrito;
                                    subItem.TamanhoFonte = fontSize;
                                    linhas.Add(subItem);
                                }
                                // The "<br>" separators become newline characters inside one entry
                                // instead of producing separate entries.
                                LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ").Replace("<br>", "\n"));
                                _subItem.Negrito = negrito;
                                _subItem.TamanhoFonte = fontSize;
                                linhas.Add(_subItem);
                            }
                            if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                            {
                                if (!item.ListIngredientesAdicionais.Contains("@@"))
                                {
                                    LinhaImpressao subItem = new LinhaImpressao("#ADICIONAL");
                                    subItem.Negrito = negrito;
                                    subItem.TamanhoFonte = fontSize;
                                    linhas.Add(subItem);
                                }
                                LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ").Replace("<br>", "\n"));
                                _subItem.Negrito = negrito;
                                _subItem.TamanhoFonte = fontSize;
                                linhas.Add(_subItem);

                            }
                            if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                            {
                                if (!item.ListIngredientesRetirados.Contains("@@"))
                                {
                                    LinhaImpressao subItem = new LinhaImpressao("#RETIRADOS");
                                    subItem.Negrito = negrito;
                                    subItem.TamanhoFonte = fontSize;
                                    linhas.Add(subItem);
                                }
                                LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesRetirados.Replace("@@", "#RETIRADO: ").Replace("<br>", "\n"));
                                _subItem.Negrito = negrito;
                                _subItem.TamanhoFonte = fontSize;
                                linhas.Add(_subItem);
                            }
                            if (!string.IsNullOrEmpty(item.Obs))
                            {
                                // Notes are always bold, at the base font size.
                                linhas.Add(new LinhaImpressao("#OBS: " + item.Obs.ToUpper(), true, fontSize));
                            }
                        }
                    }
                }
                else
                {
                    foreach (var item in pedido.ItensPedidoViewModel)
                    {
                        // One entry per order row with its Qtde and ValorItem. Rows with the same
                        // product are not merged here.
                        LinhaImpressao linhaItem = new LinhaImpressao($"{item.Qtde} :: {item.NomeProduto.Replace("<br>", " ")} R$ {item.ValorItem}");
                        linhaItem.Negrito = true;
                        linhaItem.TamanhoFonte = negrito ? fontSize * 1.1 : fontSize;
                        linhas.Add(linhaItem);

                        if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                        {
                            if (!item.ListIngredientesUnicos.Contains("@@"))
                            {
                                LinhaImpressao subItem = new LinhaImpressao("#INGREDIENTE UNICO");
                                subItem.Negrito = negrito;
                                subItem.TamanhoFonte = fontSize;
                                linhas.Add(subItem);
                            }
                            LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ").Replace("<br>", "\n"));
                            _subItem.Negrito = negrito;
                            _subItem.TamanhoFonte = fontSize;
                            linhas.Add(_subItem);
                        }
                        if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                        {
                            if (!item.ListIngredientesAdicionais.Contains("@@"))
                            {
                                LinhaImpressao subItem = new LinhaImpressao("#ADICIONAL");
                                subItem.Negrito = negrito;
                                subItem.TamanhoFonte = fontSize;
                                linhas.Add(subItem);
                            }
                            LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ").Replace("<br>", "\n"));
                            _subItem.Negrito = negrito;
                            _subItem.TamanhoFonte = fontSize;
                            linhas.Add(_subItem);

                        }
                        if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                        {
                            if (!item.ListIngredientesRetirados.Contains("@@"))
                            {
                                LinhaImpressao subItem = new LinhaImpressao("#RETIRADOS");
                                subItem.Negrito = negrito;
                                subItem.TamanhoFonte = fontSize;
                                linhas.Add(subItem);
                            }
                            LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesRetirados.Replace("@@", "#RETIRADO: ").Replace("<br>", "\n"));
                            _subItem.Negrito = negrito;
                            _subItem.TamanhoFonte = fontSize;
                            linhas.Add(_subItem);
                        }
                        if (!string.IsNullOrEmpty(item.Obs))
                        {
                            linhas.Add(new LinhaImpressao("#OBS: " + item.Obs.ToUpper(), true, fontSize));
                        }
                    }
                }
                // The customer name closes the ticket, followed by a spacer entry holding a single
                // newline and a centered dashed line.
                linhas.Add(new LinhaImpressao("CLIENTE: " + pedido.NomeCliente?.ToUpper(), negrito, fontSize));
                linhas.Add(new LinhaImpressao("\n"));
                var linhaFinal = new LinhaImpressao("----------");
                linhaFinal.stringFormat = new StringFormat() { Alignment = StringAlignment.Center };
                linhas.Add(linhaFinal);
            }
            return linhas;
        }

        /// <summary>
        /// Builds the counter ticket as LinhaImpressao entries: centered note lines, order header
        /// and forecast, items with ingredient and note entries, a payment block, the address block
        /// and closing banners. Sizes step between the base size, 1.1 times it for emphasis, and
        /// 0.8 times it for device info. configuracao must be non-null, since its font settings are
        /// read before the null check.
        /// </summary>
        public List<LinhaImpressao> FormatarModeloBalcaoLinhaLinha(PedidoViewModel pedido, ConfigSistemaLocalViewModel configuracao, bool desagruparItens)
        {
            int fontSize = configuracao.TamanhoFontPrint;
            bool negrito = configuracao.Negrito;

            List<LinhaImpressao> linhas = new List<LinhaImpressao>();
            if (pedido != null && configuracao != null)
            {
                #region [ Cabeçalho ]

                // Each non-empty note line is centered and uses the configured bold flag and size.
                // Empty note lines add no entry.
                if (!string.IsNullOrEmpty(configuracao.LinhaNota1))
                    linhas.Add(new LinhaImpressao(configuracao.LinhaNota1, negrito, fontSize, new StringFormat { Alignment = StringAlignment.Center }));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota2))
                    linhas.Add(new LinhaImpressao(configuracao.LinhaNota2, negrito, fontSize, new StringFormat { Alignment = StringAlignment.Center }));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota3))
                    linhas.Add(new LinhaImpressao(configuracao.LinhaNota3, negrito, fontSize, new StringFormat { Alignment = StringAlignment.Center }));
                if (!string.IsNullOrEmpty(configuracao.LinhaNota4))
                    linhas.Add(new LinhaImpressao(configuracao.LinhaNota4, negrito, fontSize, new StringFormat { Alignment = StringAlignment.Center }));
                linhas.Add(new LinhaImpressao("PEDIDO: " + pedido.IdPedido.ToString("D6"), negrito, fontSize));
                linhas.Add(new LinhaImpressao("DATA: " + pedido.DataPedido.ToString(), negrito, fontSize));
                linhas.Add(new LinhaImpressao("CLIENTE: " + pedido.NomeCliente?.ToUpper(), negrito, fontSize));
                // The forecast is enlarged to 1.1 times the base size regardless of the bold
                // setting.
                if (pedido.DataAgendamentoPedido.HasValue)
                    linhas.Add(new LinhaImpressao("Previsão: entregar pedido em " + pedido.DataAgendamentoPedido.Value.ToShortDateString() + " entre " + pedido.HoraAgendamentoPedido, negrito, fontSize * 1.1));
                else
                    linhas.Add(new LinhaImpressao("Previsão: entregar até " + pedido.Previsao, negrito, fontSize * 1.1));
                // Entries holding only "\n" act as spacers between sections.
                linhas.Add(new LinhaImpressao("\n"));
                linhas.Add(new LinhaImpressao("** DETALHES DO PEDIDO **", negrito, fontSize * 1.1, new StringFormat { Alignment = StringAlignment.Center }));

                #endregion

                // Same per-unit expansion as the kitchen list: Qtde copies of a "1 :: ..." entry,
                // each with its own ingredient and note entries.
                if (desagruparItens)
                {
                    foreach (var item in pedido.ItensPedidoViewModel)
                    {
                        for(int i = 0; i< item.Qtde;i++)
                        {
                            LinhaImpressao linhaItem = new LinhaImpressao($"1 :: {item.NomeProduto.Replace("<br>", " ")} R$ {item.Valor}");
                            linhaItem.Negrito = true;
                            linhaItem.TamanhoFonte = negrito ? fontSize * 1.1 : fontSize;
                            linhas.Add(linhaItem);

                            if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                            {
                                if (!item.ListIngredientesUnicos.Contains("@@"))
                                {
                                    LinhaImpressao subItem = new LinhaImpressao("#INGREDIENTE UNICO");
                                    subItem.Negrito = negrito;
                                    subItem.TamanhoFonte = fontSize;
                                    linhas.Add(subItem);
                                }
                                LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ").Replace("<br>", "\n"));
                                _subItem.Negrito = negrito;
                                _subItem.TamanhoFonte = fontSize;
                                linhas.Add(_subItem);
                            }
                            if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                            {
                                if (!item.ListIngredientesAdicionais.Contains("@@"))
                                {
                                    LinhaImpressao subItem = new LinhaImpressao("#ADICIONAL");
                                    subItem.Negrito = negrito;
                                    subItem.TamanhoFonte = fontSize;
                                    linhas.Add(subItem);
                                }
                                LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ").Replace("<br>", "\n"));
                                _subItem.Negrito = negrito;
                                _subItem.TamanhoFonte = fontSize;
                                linhas.Add(_subItem);

                            }
                            if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                            {
                                if (!item.ListIngredientesRetirados.Contains("@@"))
                                {
                                    LinhaImpressao subItem = new LinhaImpressao("#RETIRADOS");
                                    subItem.Negrito = negrito;
                                    subItem.TamanhoFonte = fontSize;
                                    linhas.Add(subItem);
                                }
                                LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesRetirados.Replace("@@", "#RETIRADO: ").Replace("<br>", "\n"));
                                _subItem.Negrito = negrito;
                                _subItem.TamanhoFonte = fontSize;
                                linhas.Add(_subItem);
                            }
                            if (!string.IsNullOrEmpty(item.Obs))
                            {
                                linhas.Add(new LinhaImpressao("#OBS: " + item.Obs.ToUpper(), true, fontSize));
                            }
                        }
                    }
                }
                else
                {
                    foreach (var item in pedido.ItensPedidoViewModel)
                    {
                        LinhaImpressao linhaItem = new LinhaImpressao($"{item.Qtde} :: {item.NomeProduto.Replace("<br>", " ")} R$ {item.ValorItem}");
                        linhaItem.Negrito = true;
                        linhaItem.TamanhoFonte = negrito ? fontSize * 1.1 : fontSize;
                        linhas.Add(linhaItem);

                        if (!string.IsNullOrEmpty(item.ListIngredientesUnicos))
                        {
                            if (!item.ListIngredientesUnicos.Contains("@@"))
                            {
                                LinhaImpressao subItem = new LinhaImpressao("#INGREDIENTE UNICO");
                                subItem.Negrito = negrito;
                                subItem.TamanhoFonte = fontSize;
                                linhas.Add(subItem);
                            }
                            LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesUnicos.Replace("@@", "#ADICIONAL UNICO: ").Replace("<br>", "\n"));
                            _subItem.Negrito = negrito;
                            _subItem.TamanhoFonte = fontSize;
                            linhas.Add(_subItem);
                        }
                        if (!string.IsNullOrEmpty(item.ListIngredientesAdicionais))
                        {
                            if (!item.ListIngredientesAdicionais.Contains("@@"))
                            {
                                LinhaImpressao subItem = new LinhaImpressao("#ADICIONAL");
                                subItem.Negrito = negrito;
                                subItem.TamanhoFonte = fontSize;
                                linhas.Add(subItem);
                            }
                            LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesAdicionais.Replace("@@", "#ADICIONAL: ").Replace("<br>", "\n"));
                            _subItem.Negrito = negrito;
                            _subItem.TamanhoFonte = fontSize;
                            linhas.Add(_subItem);

                        }
                        if (!string.IsNullOrEmpty(item.ListIngredientesRetirados))
                        {
                            if (!item.ListIngredientesRetirados.Contains("@@"))
                            {
                                LinhaImpressao subItem = new LinhaImpressao("#RETIRADOS");
                                subItem.Negrito = negrito;
                                subItem.TamanhoFonte = fontSize;
                                linhas.Add(subItem);
                            }
                            LinhaImpressao _subItem = new LinhaImpressao(item.ListIngredientesRetirados.Replace("@@", "#RETIRADO: ").Replace("<br>", "\n"));
                            _subItem.Negrito = negrito;
                            _subItem.TamanhoFonte = fontSize;
                            linhas.Add(_subItem);
                        }
                        if (!string.IsNullOrEmpty(item.Obs))
                        {
                            linhas.Add(new LinhaImpressao("#OBS: " + item.Obs.ToUpper(), true, fontSize));
                        }
                    }
                }
                linhas.Add(new LinhaImpressao("\n"));
                linhas.Add(new LinhaImpressao("** PAGAMENTO **", true, fontSize * 1.1, new StringFormat { Alignment = StringAlignment.Center }));
                // Payment entries are plain "LABEL: value" strings with no column alignment.
                // Discount and prepaid print only for amounts above zero, and change entries print
                // whenever the value is not null.
                linhas.Add(new LinhaImpressao("VALOR ITENS: " + pedido.ValorItensPedido.ToString(), negrito, fontSize));
                if (pedido.Desconto > 0)
                    linhas.Add(new LinhaImpressao("DESCONTO: " + pedido.Desconto.ToString(), negrito, fontSize));
                if (pedido.ValorPrePago > 0)
                    linhas.Add(new LinhaImpressao("VALOR PRÉ PRAGO: " + pedido.ValorPrePago.ToString(), negrito, fontSize));
                linhas.Add(new LinhaImpressao("TAXA ENTREGA: " + pedido.TaxaEntrega.ToString(), negrito, fontSize));
                // Change, payment method and total grow to 1.1 times the base size only when the
                // configuration asks for bold. The total entry is always bold.
                if (pedido.Troco != null)
                    linhas.Add(new LinhaImpressao("TROCO P/: " + pedido.Troco.ToString(), negrito, negrito ? fontSize * 1.1 : fontSize));
                if (pedido.ValorTrocoPedido != null)
                    linhas.Add(new LinhaImpressao("VALOR DO TROCO: " + pedido.ValorTrocoPedido.ToString(), negrito, negrito ? fontSize * 1.1 : fontSize));
                linhas.Add(new LinhaImpressao("PAGAR COM: " + pedido.NomeFormaPagamento, negrito, negrito ? fontSize * 1.1 : fontSize));
                linhas.Add(new LinhaImpressao("TOTAL DO PEDIDO: " + pedido.ValorTotalPedido.ToString(), true, negrito ? fontSize * 1.1 : fontSize));
                linhas.Add(new LinhaImpressao("\n"));
                linhas.Add(new LinhaImpressao("* ENDERECO DE ENTREGA *", true, negrito ? fontSize * 1.1 : fontSize, new StringFormat { Alignment = StringAlignment.Center }));

                // The pickup notice and phone are always bold.
                if (pedido.RetirarPedido)
                {
                    linhas.Add(new LinhaImpressao("CLIENTE VAI RETIRAR NO RESTAURANTE", true, negrito ? fontSize * 1.1 : fontSize));
                    linhas.Add(new LinhaImpressao("TEL: " + pedido.Telefone, true, negrito ? fontSize * 1.1 : fontSize));
                }
                else
                {
                    // In this list the phone follows the customer name, before the street. In the
                    // text templates it comes after the district.
                    linhas.Add(new LinhaImpressao("CLIENTE: " + pedido.NomeCliente, negrito, fontSize));
                    linhas.Add(new LinhaImpressao("TEL: " + pedido.Telefone, negrito, fontSize));
                    linhas.Add(new LinhaImpressao("RUA: " + pedido.Rua, negrito, fontSize));
                    linhas.Add(new LinhaImpressao("BAIRRO: " + pedido.Bairro, negrito, fontSize));
                    linhas.Add(new LinhaImpressao("NUMERO: " + pedido.Numero, negrito, fontSize));
                    linhas.Add(new LinhaImpressao("REF.: " + pedido.PontoDeReferencia, negrito, fontSize));
                    linhas.Add(new LinhaImpressao("COMPL.: " + pedido.Complemento, negrito, fontSize));
                    linhas.Add(new LinhaImpressao("CIDADE: " + pedido.Cidade, negrito, fontSize));
                }
                if(!string.IsNullOrEmpty(pedido.Cep))
                    linhas.Add(new LinhaImpressao("CEP: " + pedido.Cep, negrito, fontSize));
                // Device info prints at 80% of the base size, so a font size of 10 becomes 8.
                linhas.Add(new LinhaImpressao(pedido.InfoDispositivo, negrito, fontSize * 0.8));
                if (pedido.RetirarPedido)
                {
                    linhas.Add(new LinhaImpressao("RETIRAR PEDIDO", true, negrito ? fontSize * 1.1 : fontSize, new StringFormat { Alignment = StringAlignment.Center }));
                }
                // Same case-insensitive "ONLINE" check as the text templates, so
                // NomeFormaPagamento must not be null here either.
                if (pedido.NomeFormaPagamento.ToUpper().Contains("ONLINE"))
                {
                    linhas.Add(new LinhaImpressao("PAGO ONLINE - NÃO RECEBER DO CLIENTE", true, negrito ? fontSize * 1.1 : fontSize, new StringFormat { Alignment = StringAlignment.Center }));
                }
                linhas.Add(new LinhaImpressao("\n"));
                var linhaFinal = new LinhaImpressao("----------");
                linhaFinal.stringFormat = new StringFormat() { Alignment = StringAlignment.Center };
                linhas.Add(linhaFinal);
            }
            return linhas;
        }

        #endregion

        /// <summary>
        /// Turns an ingredient list into full-width rows by splitting it at each "&lt;br&gt;" and
        /// wrapping each piece through FormatarTexto, so every entry starts a new row. Example:
        /// "CEBOLA&lt;br&gt;TOMATE" at 32 columns gives two rows of 32 characters. Null or empty
        /// input returns an empty string.
        /// </summary>
        private string FormatarTextoIngrediente(string texto, bool pularLinha =false)
        {
            var retorno = string.Empty;
            if (!string.IsNullOrEmpty(texto))
            {
                // Each "<br>" becomes '@' before the split, so any '@' already in the text also
                // starts a new row. An empty piece, such as the one after a trailing "<br>", adds
                // nothing.
                var textoExpos = texto.Replace("<br>", "@").Split('@');
                foreach (var item in textoExpos)
                {
                     retorno += FormatarTexto(item);
                }

            }
            // When pularLinha is true, one blank row follows the list.
            if (pularLinha)
                retorno += PularLinha();
            return retorno;
        }


    }
}
