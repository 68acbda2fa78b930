/// <summary>Receives the result of a menu's modal dialog (the button that closed it).</summary>
public delegate void MenuDiaLogCallBack(int result);
