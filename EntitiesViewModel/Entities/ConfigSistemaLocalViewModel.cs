/*
 * Print settings data holder: four note lines, default printer name, model, font size, bold flag,
 * print type and its name, copy count, device info, the Ativo and Default flags, and the owning
 * IdEmpresa.
 */
namespace EntitiesViewModel.Entities
{
   public class ConfigSistemaLocalViewModel
   {
      public int IdConfigSistemaLocal { get; set; }
      public string LinhaNota1 { get; set; }
      public string LinhaNota2 { get; set; }
      public string LinhaNota3 { get; set; }
      public string LinhaNota4 { get; set; }
      public string ImpressoraPadrao { get; set; }
      public int ModeloImpressao { get; set; }
      public int TamanhoFontPrint { get; set; }
      public bool Negrito { get; set; }
      public int TipoImpressao { get; set; }
      public bool Ativo { get; set; }
      public bool Default { get; set; }
      public int QtdeDeImpressao { get; set; }
      public int IdEmpresa { get; set; }
      public string NomeTipoImpressao { get; set; }
      public string DeviceInfo { get; set; }
   }
}
