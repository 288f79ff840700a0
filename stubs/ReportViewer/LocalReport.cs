// Stand-in for Microsoft.Reporting.WinForms (the ReportViewer control's local report processor),
// which no registry here serves. It holds only the members that LocalPrint.CupomPrint calls and
// renders nothing: Render checks, as the real processor does, that the report definition named by
// ReportEmbeddedResource is embedded in the calling assembly and that every data set it names has
// a bound data source, then hands one blank EMF page (header and end-of-file records) to the
// stream callback.
namespace Microsoft.Reporting.WinForms
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Text;
  using System.Xml.Linq;

  public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

  public class ReportDataSource
  {
    public string Name { get; set; }
    public object Value { get; set; }
  }

  public class Warning
  {
    public string Message { get; set; }
  }

  public class LocalReport
  {
    public string ReportEmbeddedResource { get; set; }

    public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

    public void Refresh()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
    {
      Assembly chamador = Assembly.GetCallingAssembly();
      using (Stream definicao = chamador.GetManifestResourceStream(ReportEmbeddedResource ?? string.Empty))
      {
        if (definicao == null)
        {
          throw new InvalidOperationException($"The report definition '{ReportEmbeddedResource}' is not embedded in {chamador.GetName().Name}.");
        }

        foreach (XElement dataSet in XDocument.Load(definicao).Descendants().Where(e => e.Name.LocalName == "DataSet"))
        {
          string nome = (string)dataSet.Attribute("Name");
          if (!DataSources.Any(d => d.Name == nome))
          {
            throw new InvalidOperationException($"A data source instance has not been supplied for the data source '{nome}'.");
          }
        }
      }

      warnings = new Warning[0];
      Stream pagina = createStream(ReportEmbeddedResource, "emf", null, "image/x-emf", true);
      BinaryWriter escritor = new BinaryWriter(pagina);
      // EMR_HEADER: type, size, bounds (pixels), frame (0.01 mm, 3.14 x 14 in), signature,
      // version, total bytes, records, handles, reserved, description, palette, device size
      // (pixels) and device size (mm).
      foreach (int valor in new[] { 1, 88, 0, 0, 301, 1343, 0, 0, 7975, 35560, 0x464D4520, 0x10000, 108, 2, 1, 0, 0, 0, 1024, 768, 271, 203 })
      {
        escritor.Write(valor);
      }
      // EMR_EOF: type, size, palette entries, palette offset, size again.
      foreach (int valor in new[] { 14, 20, 0, 16, 20 })
      {
        escritor.Write(valor);
      }
      escritor.Flush();
    }
  }
}
