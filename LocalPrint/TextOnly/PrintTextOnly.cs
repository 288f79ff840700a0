/*
 * Prints a plain string on a receipt printer in a monospaced font. The constructor turns a numeric
 * paper code into a column count and, for codes 16 to 18, also sets a fixed font and size.
 * Imprimir sizes the paper from those values and starts the job. The page handler then wraps the
 * text at the column count and draws it in one piece.
 */
namespace LocalPrint.TextOnly
{
  using System;
  using System.Drawing;
  using System.Drawing.Printing;
  using System.Text;

  public class PrintTextOnly
  {
    private FontFamily _fonte;
    private float _tamanhoFonte;
    private string _texto;
    private int _larguraPapelColunas;
    private string _nomeImpressora;

    public PrintTextOnly(float tamanhoFonte, int codigoRelacionadoALarguraDoPapel, string nomeImpressora)
    {
      this._fonte = FontFamily.GenericMonospace;
      this._tamanhoFonte = tamanhoFonte;
      this._nomeImpressora = nomeImpressora;

      // Codes 12 and 13 give 32 columns, codes 16 to 18 give 32 columns at 7.35-point Consolas,
      // and any other code gives 42 columns at the given size.
      if (codigoRelacionadoALarguraDoPapel == 12 || codigoRelacionadoALarguraDoPapel == 13)
      {
        this._larguraPapelColunas = 32;
      }
      else if (codigoRelacionadoALarguraDoPapel == 16 || codigoRelacionadoALarguraDoPapel == 17 || codigoRelacionadoALarguraDoPapel == 18)
      {
        this._larguraPapelColunas = 32;
        this._tamanhoFonte = 7.35f;
        this._fonte = new FontFamily("Consolas");
      }
      else
      {
        this._larguraPapelColunas = 42;
      }
    }

    public void Imprimir(string texto)
    {
      // Any exception during setup or printing is caught and dropped, so callers receive no error.
      try
      {
        this._texto = texto;
        using (PrintDocument pd = new PrintDocument())
        {
          //// Definir bobina papel: as wide, in hundredths of an inch, as the columns in the
          //// font (a monospaced character is about 0.6 of the font size wide).
          PaperSize psize = new PaperSize("Cupom", (int)Math.Ceiling(this._larguraPapelColunas * this._tamanhoFonte * 0.6f / 72 * 100), int.MaxValue);
          // Example: codes 16 to 18 give 32 × 7.35 × 0.6 / 72 × 100 = 196 hundredths of an inch;
          // 42 columns at 10 points give 350.
          pd.DefaultPageSettings.PaperSize = psize;
          Margins margenes = new Margins(1, 1, 1, 1);
          pd.DefaultPageSettings.Margins = margenes;
          pd.PrinterSettings.PrinterName = this._nomeImpressora;
          // Using the current ticks gives each job a different spool name.
          pd.DocumentName = DateTime.Now.Ticks.ToString();
          // An unknown printer name skips printing without any error.
          if (pd.PrinterSettings.IsValid)
          {
            pd.PrintPage += this.EventoAoImprimir;
            pd.Print();
          }
        }
      }
      catch (Exception)
      {
      }
    }

    private void EventoAoImprimir(object sender, PrintPageEventArgs e)
    {
      Font f = new Font(this._fonte, this._tamanhoFonte);
      // Wrapping happens inside the handler, which stores the wrapped text back in _texto;
      // HasMorePages is never set, so all the text goes on one page.
      this._texto = this.QuebrarTexto(this._texto, this._larguraPapelColunas);

      e.Graphics.DrawString(
        this._texto,
        f,
        Brushes.Black,
        e.MarginBounds.Left,
        e.MarginBounds.Top);
      f.Dispose();
    }

    private string QuebrarTexto(string texto, int comprimentoMaximoDoTexto)
    {
      StringBuilder sb = new StringBuilder();

      int posicaoDentroDoTexto = 0;
      char charAnterior = '\0';

      if (!string.IsNullOrEmpty(texto))
      {
        foreach (char charAtual in texto.ToCharArray())
        {
          // Only a "\r\n" pair resets the column count; a lone "\n" does not. The line feed is
          // counted below, so the new line starts at 0.
          if (charAnterior == '\r' && charAtual == '\n')
          {
            posicaoDentroDoTexto = -1;
          }

          charAnterior = charAtual;
          posicaoDentroDoTexto++;

          sb.Append(charAtual);

          // A line break is inserted after the character that fills the last column. Example: a
          // width of 3 turns "abcd" into "abc", a new line, then "d".
          if (posicaoDentroDoTexto >= comprimentoMaximoDoTexto)
          {
            sb.Append(Environment.NewLine);
            posicaoDentroDoTexto = 0;
          }
        }
      }

      return sb.ToString();
    }
  }
}
