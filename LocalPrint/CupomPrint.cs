/*
 * Prints an order receipt in one of two ways. Print models 19 and 20 build formatted text lines
 * and hand them to PrintPD. Every other model fills an embedded RDLC LocalReport from the order,
 * renders its pages as EMF images into memory streams and draws them one by one on the configured
 * printer. The public entry points store the configuration in a field first, because Export and
 * Print read the device info, printer name and copy count from it. m_streams and
 * m_currentPageIndex carry the rendered pages from Export to the PrintPage handler, so Export must
 * run before Print or PrintPrintDocument.
 */
namespace LocalPrint
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Drawing.Printing;
  using System.IO;
  using System.Text;
  using EntitiesViewModel.Entities;
  using LocalPrint.Models;
  using LocalPrint.TextOnly;
  using Microsoft.Reporting.WinForms;

  public class CupomPrint
  {
    /// <summary>
    /// Index of the next stream to draw; it is reset to 0 before each print job and advanced once
    /// per printed page.
    /// </summary>
    private int m_currentPageIndex;
    /// <summary>
    /// Rendered pages in page order, one memory stream each; Export replaces it with a fresh list
    /// every time it runs.
    /// </summary>
    private IList<Stream> m_streams;

    private ConfigSistemaLocalViewModel configuracao;

    public void Imprimir(PedidoViewModel pedidoView, ConfigSistemaLocalViewModel config, bool agruparItens, string nomeReport)
    {
      configuracao = config;
      // Models 19 and 20 bypass the report and print text lines; model 20 passes true as the last
      // formatter argument, while model 19 passes false.
      if (config.ModeloImpressao == 19 || config.ModeloImpressao == 20)
      {
        // TipoImpressao 1 selects the kitchen layout; any other value selects the counter layout
        // on this path.
        if (config.TipoImpressao == 1)
        {
          PrintPD print = new PrintPD(new TextOnly.TextOnly(40).FormatarModeloCozinhaLinhaLinha(pedidoView, config, config.ModeloImpressao == 20), config);
          print.Imprimir();
        }
        else
        {
          PrintPD print = new PrintPD(new TextOnly.TextOnly(40).FormatarModeloBalcaoLinhaLinha(pedidoView, config, config.ModeloImpressao == 20), config);
          print.Imprimir();
        }
      }
      else
      {
        var cupom = UtilPrint.ConvertPedidoPrintCupomViewModel(pedidoView, config, agruparItens);
        LocalReport report = new LocalReport();
        report.DataSources.Clear();

        // Only types 1 and 2 set a report resource, so with any other type the resource stays
        // unset. Example: nomeReport "X.rdlc" with type 1 gives "LocalPrint.CozinhaX.rdlc", and
        // with type 2 gives "LocalPrint.X.rdlc".
        if (config.TipoImpressao == 1)
        {
          report.ReportEmbeddedResource = "LocalPrint.Cozinha" + nomeReport;
        }

        if (config.TipoImpressao == 2)
        {
          report.ReportEmbeddedResource = "LocalPrint." + nomeReport;
        }

        // The data source names must match the dataset names declared in the embedded report; the
        // header dataset is a one-element list holding the receipt.
        report.DataSources.Add(new ReportDataSource
        {
          Name = "PrintCupomViewModelDataSet",
          Value = new List<PrintCupomViewModel>
                    {
                        cupom
                    }
        });
        report.DataSources.Add(new ReportDataSource { Name = "ItemCupomViewModelDataSet", Value = cupom.ItemCupomViewModels });
        report.DataSources.Add(new ReportDataSource { Name = "PagamentoItemDescreverSet", Value = cupom.PagamentoItemDescrever });

        report.Refresh();

        // Each copy re-renders and prints the report, so a QtdeDeImpressao of 0 or less prints
        // nothing on this path.
        for (int i = 0; i < configuracao.QtdeDeImpressao; i++)
        {
          this.Export(report);
          this.Print();
        }
      }
    }

    // Routine to provide to the report renderer, in order to
    // save an image for each page of the report.
    private Stream CreateStream(string name, string fileNameExtension, Encoding encoding, string mimeType, bool willSeek)
    {
      // The renderer calls this once per page, so m_streams ends up holding one stream per page,
      // in order.
      Stream stream = new MemoryStream();
      this.m_streams.Add(stream);
      return stream;
    }

    // Export the given report as an EMF (Enhanced Metafile) file.
    private void Export(LocalReport report)
    {
      //// Default Deviceinfo settings for a receipt roll.
      string deviceInfo = @"<DeviceInfo>
                <OutputFormat>EMF</OutputFormat>
                <PageWidth>3.14in</PageWidth>
                <PageHeight>14in</PageHeight>
                <MarginTop>0.05in</MarginTop>
                <MarginLeft>0.05in</MarginLeft>
                <MarginRight>0.0in</MarginRight>
                <MarginBottom>0.0in</MarginBottom>
            </DeviceInfo>";

      // A non-empty DeviceInfo from the configuration replaces the whole default XML, not
      // individual settings within it.
      if (!string.IsNullOrEmpty(configuracao.DeviceInfo))
      {
        deviceInfo = configuracao.DeviceInfo;
      }

      // A fresh page list keeps pages from a previous export from being printed again.
      this.m_streams = new List<Stream>();
      Warning[] warnings;

      ////Render the report
      report.Render("Image", deviceInfo, this.CreateStream, out warnings);

      // Writing leaves each stream positioned at its end, so rewinding lets Metafile read each
      // page from the start.
      foreach (Stream stream in this.m_streams)
      {
        stream.Position = 0;
      }
    }

    private void PrintPage(object sender, PrintPageEventArgs ev)
    {
      // Draws the page at m_currentPageIndex; the page's Metafile is disposed once it has been
      // drawn.
      Metafile pageImage = new Metafile(this.m_streams[this.m_currentPageIndex]);
      // Shifting by the hard margins moves the drawing origin from the printable area back to the
      // physical page edge, so the image spans the full page bounds.
      Rectangle adjustedRect = new Rectangle(
                ev.PageBounds.Left - (int)ev.PageSettings.HardMarginX,
                ev.PageBounds.Top - (int)ev.PageSettings.HardMarginY,
                ev.PageBounds.Width,
                ev.PageBounds.Height);

      //// Draw a white background for the report
      ev.Graphics.FillRectangle(Brushes.White, adjustedRect);

      //// Draw the report content
      ev.Graphics.DrawImage(pageImage, adjustedRect);
      pageImage.Dispose();

      //// Prepare for the next page. Make sure we haven't hit the end.
      this.m_currentPageIndex++;
      // The job keeps requesting pages until every rendered stream has been drawn.
      ev.HasMorePages = this.m_currentPageIndex < this.m_streams.Count;
    }

    private void Print()
    {
      // Throws when Export has not produced any page.
      if (this.m_streams == null || this.m_streams.Count == 0)
      {
        throw new Exception("Error: no stream to print.");
      }

      PrintDocument printDoc = new PrintDocument();
      // StandardPrintController prints without showing a progress dialog.
      StandardPrintController printCtrl = new StandardPrintController();
      printDoc.PrintController = printCtrl;

      // With no default printer configured, the method returns without printing or throwing.
      if (string.IsNullOrEmpty(configuracao.ImpressoraPadrao))
      {
        return;
      }

      printDoc.PrinterSettings.PrinterName = configuracao.ImpressoraPadrao;

      printDoc.DocumentName = "Cupom";

      // IsValid is false when the named printer is not installed.
      if (!printDoc.PrinterSettings.IsValid)
      {
        throw new Exception("Erro: ocorreu um erro ao selecionar a impressora.");
      }

      printDoc.PrintPage += new PrintPageEventHandler(this.PrintPage);
      // The page index restarts at 0 so that every copy begins at the first page.
      this.m_currentPageIndex = 0;
      printDoc.Print();
    }

    /// <summary>
    /// Uses the same setup as Print but hands back the ready PrintDocument unprinted; it returns
    /// null when no printer is configured.
    /// </summary>
    private PrintDocument PrintPrintDocument()
    {
      if (this.m_streams == null || this.m_streams.Count == 0)
      {
        throw new Exception("Error: no stream to print.");
      }

      PrintDocument printDoc = new PrintDocument();
      StandardPrintController printCtrl = new StandardPrintController();
      printDoc.PrintController = printCtrl;

      if (string.IsNullOrEmpty(configuracao.ImpressoraPadrao))
      {
        return null;
      }

      printDoc.PrinterSettings.PrinterName = configuracao.ImpressoraPadrao;

      printDoc.DocumentName = "Cupom";

      if (!printDoc.PrinterSettings.IsValid)
      {
        throw new Exception("Erro: ocorreu um erro ao selecionar a impressora.");
      }

      printDoc.PrintPage += new PrintPageEventHandler(this.PrintPage);
      this.m_currentPageIndex = 0;
      return printDoc;
    }

    /// <summary>
    /// Fills the fixed Report1.rdlc with only the header and items datasets (no payment dataset),
    /// renders it once and returns the document for the caller to print; the copy count is not
    /// applied here.
    /// </summary>
    public PrintDocument ImprimirPrintDoc(PedidoViewModel pedido, ConfigSistemaLocalViewModel configImpressora, bool agruparItens)
    {
      configuracao = configImpressora;
      var cupom = UtilPrint.ConvertPedidoPrintCupomViewModel(pedido, configImpressora, agruparItens);
      LocalReport report = new LocalReport();
      report.DataSources.Clear();
      report.ReportEmbeddedResource = "LocalPrint.Report1.rdlc";
      report.DataSources.Add(new ReportDataSource
      {
        Name = "PrintCupomViewModelDataSet",
        Value = new List<PrintCupomViewModel>
                    {
                        cupom
                    }
      });
      report.DataSources.Add(new ReportDataSource { Name = "ItemCupomViewModelDataSet", Value = cupom.ItemCupomViewModels });

      report.Refresh();

      this.Export(report);
      return this.PrintPrintDocument();
    }
  }
}
