namespace LocalSyviNex.Enums
{
    /// <summary>
    /// Printer type saved with a printer config, numbered as Classes.TipoImpressao lists them:
    /// Text is the counter's plain text receipt (Balcão, 2).
    /// </summary>
    public enum TipoImpressao
    {
        Text = 2
    }
}
