/*
 * No values are given, so Vermelho is 0 and the default.
 */
namespace EntitiesViewModel.Entities
{
  public enum CorAlerta
  {
    Vermelho,
    Verde,
    Amarelo,
    Azul,
    Laranja
  }
}
