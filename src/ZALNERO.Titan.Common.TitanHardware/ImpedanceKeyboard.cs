/*
 * Satisfies the menu-button interface for this hardware with no working members: the count getter
 * and every method throw NotSupportedException.
 */
using System;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware
{
  internal class ImpedanceKeyboard : IMenuButtons
  {
    /// <summary>
    /// Even reading the count throws, so callers cannot probe this object for zero items.
    /// </summary>
    public int MenuItemCount
    {
      get { throw new NotSupportedException(); }
    }

    public void SetMenuButtonContent(int index, string text, bool enabled)
    {
      throw new NotSupportedException();
    }

    public void SetMenuButtonsContent(string[] texts)
    {
      throw new NotSupportedException();
    }

    public string GetMenuButtonContent(int index)
    {
      throw new NotSupportedException();
    }

    public void EnableMenuButton(int index)
    {
      throw new NotSupportedException();
    }

    public void DisableMenuButton(int index)
    {
      throw new NotSupportedException();
    }

    public void MenuButtonActivated(int index, bool isActiv)
    {
      throw new NotSupportedException();
    }
  }
}
