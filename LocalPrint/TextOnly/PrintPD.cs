/*
 * Prints a list of formatted text lines (LinhaImpressao) as one continuous page on the configured
 * printer. The constructor reads the left margin and paper width from the application settings.
 * Imprimir sets up a custom-size PrintDocument, and Pd_PrintPage draws each line in Consolas with
 * its own size, weight and optional StringFormat, stacking the lines downward.
 */
namespace LocalPrint.TextOnly
{
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Drawing;
  using System.Drawing.Printing;

  using EntitiesViewModel.Entities;
  using LocalPrint.Models;

  public class PrintPD
  {
    private List<LinhaImpressao> _linhas;
    private ConfigSistemaLocalViewModel _config;

    /// <summary>
    /// Paper width is in hundredths of an inch (180 = 1.8 in); the constructor overwrites both of
    /// these defaults.
    /// </summary>
    private int papersize = 180;
    private int margemEsquerda = 1;

    public PrintPD(List<LinhaImpressao> linhas, ConfigSistemaLocalViewModel config)
    {
      this._linhas = linhas;
      this._config = config;

      // Both app settings must exist and hold integers, otherwise int.Parse throws and no PrintPD
      // is built.
      this.margemEsquerda = int.Parse(ConfigurationManager.AppSettings["MargemEsquerda"]);
      this.papersize = int.Parse(ConfigurationManager.AppSettings["LarguraPapel"]);
    }

    public void Imprimir()
    {
      // The int.MaxValue page height lets a single page hold every line, since the handler never
      // sets HasMorePages.
      PrintDocument pd = new PrintDocument()
      {
        DefaultPageSettings =
        {
          PrinterSettings = { PrinterName = _config.ImpressoraPadrao },
          Landscape = false,
          PaperSize = new PaperSize("Custom", this.papersize, int.MaxValue),
          Margins = new Margins(1, 1, 1, 1),
        },
        OriginAtMargins = true
      };
      pd.PrintPage += this.Pd_PrintPage;
      // The copy count comes from QtdeDeImpressao, with 1 used when that value is 0 or less.
      pd.PrinterSettings.Copies = (short)(_config.QtdeDeImpressao > 0 ? _config.QtdeDeImpressao : 1);
      pd.Print();
      pd.Dispose();
    }

    private void Pd_PrintPage(object sender, PrintPageEventArgs e)
    {
      // Imprimir sets OriginAtMargins, so the margin-bounds width is used; the printable-area
      // branches take effect only when that flag is false.
      float width = (float)Math.Floor(
        ((PrintDocument)sender).OriginAtMargins ? e.MarginBounds.Width :
        e.PageSettings.Landscape ? e.PageSettings.PrintableArea.Height :
        e.PageSettings.PrintableArea.Width);

      float height = (float)Math.Floor(
        ((PrintDocument)sender).OriginAtMargins ? e.MarginBounds.Height :
        e.PageSettings.Landscape ? e.PageSettings.PrintableArea.Width :
        e.PageSettings.PrintableArea.Height);

      string texto = string.Empty;
      int yPosicao = 0;

      Font f = new Font("Consolas", 12f, FontStyle.Regular);

      foreach (LinhaImpressao linhaImpressao in this._linhas)
      {
        texto = linhaImpressao.Texto;

        Font fLocal = new Font(
          "Consolas",
          (float)linhaImpressao.TamanhoFonte,
          (linhaImpressao.Negrito ? FontStyle.Bold : FontStyle.Regular));

        SizeF tamanhoTexto = e.Graphics.MeasureString(
          texto,
          fLocal,
          (int)width);

        // A line with a StringFormat gets the full page width as its layout box, so the format's
        // alignment applies across the whole line rather than just the measured text width.
        if (linhaImpressao.stringFormat != null)
        {
          tamanhoTexto.Width = width;
        }

        e.Graphics.DrawString(
          s: texto,
          font: fLocal,
          brush: Brushes.Black,
          layoutRectangle: new RectangleF(new PointF(this.margemEsquerda, yPosicao), tamanhoTexto),
          format: linhaImpressao.stringFormat);
        fLocal.Dispose();

        // Each line advances by its measured height, truncated, plus 2 units. Example: a measured
        // height of 18.7 moves the next line down by 20.
        yPosicao += (int)tamanhoTexto.Height + 2;
      }

      // A closing block of dots is drawn below the last line in 12-point Consolas.
      SizeF tr = e.Graphics.MeasureString(".\n\n", f, (int)width);
      e.Graphics.DrawString(
        ".\n.\n",
        f,
        Brushes.Black,
        new RectangleF(
          new PointF(
            this.margemEsquerda,
            yPosicao),
          tr));
      f.Dispose();
    }
  }
}
